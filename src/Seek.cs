/*
 * Each frame, moves a CharacterController toward waypoints in targets. It turns to face the last
 * target, from highestTarget onward, whose line from here crosses nothing on layer 8.
 */
using System;
using UnityEngine;

// 
// Homing missiles.
// 

[System.Serializable]
public class Seek : MonoBehaviour
{
	public GameObject[] targets;
	private Vector3 moveDirection;
	private int highestTarget;
	public float speed;

	public Seek()
	{
		speed = 5;
	}

	public void Update()
	{
		var controller = (CharacterController)GetComponent( typeof( CharacterController ) );
		RaycastHit hit = new RaycastHit();
		moveDirection = new Vector3( 0, 0, 0 );

		// The scan starts at highestTarget, so the index never moves back. A later visible target
		// overrides an earlier one in the same pass.
		for( int i = highestTarget; i < targets.Length; i++ )
		{
			Debug.Log( i );
			if( !Physics.Linecast( gameObject.transform.position, targets[ i ].transform.position, out hit, 1 << 8 ) )
			{
				gameObject.transform.LookAt( targets[ i ].transform.position );
				moveDirection = new Vector3( 0, 0, 1 );
				highestTarget = i;
				Debug.DrawLine( gameObject.transform.position, targets[ i ].transform.position, Color.green );
			}
			else
				Debug.DrawLine( gameObject.transform.position, targets[ i ].transform.position, Color.red );
			
		}
		// Local forward is turned into world space. If no target was visible, the vector stays
		// zero and the object does not move.
		moveDirection = transform.TransformDirection( moveDirection );
		controller.Move( moveDirection * Time.deltaTime * speed );
	}
}
