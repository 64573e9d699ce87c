/*
 * Boost pad. A Player-tagged object entering turns on that ship's isBoosting flag through
 * FreeBoost and plays this object's audio, and leaving turns the flag off. While the flag is on,
 * Ship.ProcessItems drives the ship at speed state 1.
 */
using System;

[System.Serializable]
public class BoostTrigger : UnityEngine.MonoBehaviour {
    private Main sceneManager;
	
	
	// Use this for initialization
	public virtual void Start () {
		sceneManager = UnityEngine.GameObject.Find("/_Manager").GetComponent("Main") as Main;
	}
	
	public virtual void  OnTriggerEnter ( UnityEngine.Collider other  ){
		if (other.tag == "Player")
		{
			Ship player = sceneManager.FindPlayer(other.gameObject);
			player.FreeBoost(true);
			audio.Play();
		}
	}
	
	public virtual void  OnTriggerExit ( UnityEngine.Collider other  ){
		if (other.tag == "Player")
		{
			Ship player = sceneManager.FindPlayer(other.gameObject);
			player.FreeBoost(false);
		}
	}
	
	// Gizmos
	public virtual void  OnDrawGizmos (){
		UnityEngine.Gizmos.matrix = transform.localToWorldMatrix;
 		UnityEngine.Gizmos.color = new UnityEngine.Color(0.6f,0,0,0.4f);
 		UnityEngine.Gizmos.DrawCube(UnityEngine.Vector3.zero,UnityEngine.Vector3.one);
	}
	
	
}
