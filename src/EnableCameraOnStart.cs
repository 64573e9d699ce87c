using System;
using UnityEngine;

// 
// Sets the main camera on the player to be enabled. 
//
// I did this because disabling cameras prevents scripts 
// on those cameras from using OnGUI.
// 

[System.Serializable]
public class EnableCameraOnStart : MonoBehaviour
{
	public void Start()
	{
		// The camera stays disabled in the scene until here. This needs a Camera component on the
		// same object.
		gameObject.camera.enabled = true;
	}
}
