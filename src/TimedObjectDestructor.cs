using UnityEngine;


// Destroy a GameObject after a specified time out

public class TimedObjectDestructor : MonoBehaviour
{
	public float timeOut = 1.0f;
	public bool detachChildren = false;
	
	public void Awake ()
	{
		// Countdown starts in Awake, so later changes to timeOut have no effect.
		Invoke ("DestroyNow", timeOut);
	}
	
	public void DestroyNow ()
	{
		if (detachChildren) {
			transform.DetachChildren();
		}		
		DestroyObject (gameObject);
	}
}
