using UnityEngine;

public class PositionData : MonoBehaviour
{
	
	/// <summary>
	/// Not a Unity message, so Unity never calls this method.
	/// </summary>
	void Main()
	{
	}
}
