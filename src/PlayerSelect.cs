/*
 * Polls keys each frame: Return removes player2 and gives camera1 the whole screen, Backslash does
 * the same for player1 and camera2, and Backspace loads scene 0.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerSelect : MonoBehaviour
{
	public GameObject player2;
	public GameObject camera1;
	public GameObject player1;
	public GameObject camera2;

	public void Update()
	{
		if( Input.GetKeyDown( KeyCode.Return ) )
		{
			UnityEngine.Object.Destroy( player2 );
			// Rect (0, 0, 1, 1) covers the full viewport.
			camera1.camera.rect = new Rect( 0, 0, 1, 1 );
			camera1.camera.fieldOfView = 60;
		}
		if( Input.GetKeyDown( KeyCode.Backslash ) )
		{
			UnityEngine.Object.Destroy( player1 );
			camera2.camera.rect = new Rect( 0, 0, 1, 1 );
			camera2.camera.fieldOfView = 60;
		}
		if( Input.GetKeyDown( KeyCode.Backspace ) )
			Application.LoadLevel( 0 );
	}
}
