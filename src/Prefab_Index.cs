/*
 * Holds arrays of ship mesh objects and audio clips assigned in the inspector.
 */
using UnityEngine;


public class Prefab_Index : MonoBehaviour
{
	public GameObject[] shipMesh;
	public AudioClip[] audioClip;
}
