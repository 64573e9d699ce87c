using System;
using UnityEngine;

// 
// Camera that shows the view (approximate map) of the race.
// 
// Game objects for the top left corner and bottom right corner need to be placed
// in the editor. 
// 

[System.Serializable]
public class TrackCamera : MonoBehaviour
{
	public Transform nwCorner;
	public Transform seCorner;
	public Camera guiCamera;

	public void Update()
	{
		var nwPoint = guiCamera.WorldToViewportPoint( nwCorner.position );
		var sePoint = guiCamera.WorldToViewportPoint( seCorner.position );
		float w = 0.3f;
		float h = 0.3f;
		// x comes from the NW corner and y from the SE corner, the lower edge in viewport space.
		// NW (0.1,0.9) and SE (0.4,0.6) give a 0.3 square at (0.1,0.6).
		camera.rect = new Rect( nwPoint.x, sePoint.y, w, h );
	}
}
