/*
 * Trigger volume that flags a racer's AI to boost. When an object tagged Player enters, the
 * matching Ship is looked up through the scene manager and its boost flag is set. Leaving the
 * volume clears the flag again.
 */
using System;

[System.Serializable]
public class AI_Boost_Trigger : UnityEngine.MonoBehaviour {
	private Main sceneManager;
	
    public virtual void  Start (){
		sceneManager = UnityEngine.GameObject.Find("/_Manager").GetComponent("Main") as Main;
	}
	
	public virtual void  OnTriggerEnter ( UnityEngine.Collider other  ){
		if (other.tag == "Player")
		{
			Ship player = sceneManager.FindPlayer(other.gameObject);
			player.SetShouldBoost(true);
		}
	}
	
	public virtual void  OnTriggerExit ( UnityEngine.Collider other  ){
		if (other.tag == "Player")
		{
			Ship player = sceneManager.FindPlayer(other.gameObject);
			player.SetShouldBoost(false);
		}
	}
}
