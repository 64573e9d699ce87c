/*
 * When an object tagged Player enters, this trigger resets that ship's AI lap-targeting state
 * through Ship.NextLap, passing triggerBehindFinish as the AI's new primary target.
 */
using System;

[System.Serializable]
public class AI_Lap_Trigger : UnityEngine.MonoBehaviour {
	public bool triggerBehindFinish = true;
	private Main sceneManager;

	public virtual void  Start (){
		sceneManager = UnityEngine.GameObject.Find("/_Manager").GetComponent("Main") as Main;
	}
	
	public virtual void  OnTriggerEnter ( UnityEngine.Collider other  ){
		if (other.tag == "Player")
		{
			Ship player = sceneManager.FindPlayer(other.gameObject);
			player.NextLap(triggerBehindFinish);
		}
	}
}
