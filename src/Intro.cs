/*
 * Runs the on-screen countdown before the race. Start caches the label and hides the intro panel,
 * GotoPhase shows it, and Update advances the count until it switches the game to the race phase
 * and hides the panel.
 */
using System;
using UnityEngine;

[Serializable]
public class Intro
{
	Main				sceneManager;
	GameObject			introGroup;
	
	UILabel				countDownLabel;
	
	float				introTime;
	
	bool showLabel = true;
	
	public virtual void Start (Main newSceneManager)
	{
		sceneManager = newSceneManager;
		countDownLabel = (UILabel) GameObject.Find("/NGUI/Camera/Anchor/Panel/Intro/Countdown").GetComponent(typeof(UILabel));
		introGroup = GameObject.Find("/NGUI/Camera/Anchor/Panel/Intro");
		introGroup.SetActiveRecursively(false);
	}	
	
	public virtual void GotoPhase ()
	{
		introGroup.SetActiveRecursively(true);
		countDownLabel.text = "3";
	}
	
	public virtual void Update ()
	{
		// introTime is never reset here, so it counts from the first Update. The thresholds are
		// tested from highest down, so the first match wins. "Go!" shows from 3 to 4 seconds,
		// during which SetGamePhase is called on every Update.
		introTime += Time.deltaTime;
		
		if (introTime > 4)
		{
			introGroup.SetActiveRecursively(false);
			showLabel = false;
			return;
		}
		else if (introTime > 3)
		{
			countDownLabel.text = "Go!";
			sceneManager.SetGamePhase(GamePhase.Race);	
		}
		else if (introTime > 2)	countDownLabel.text = "1";
		else if (introTime > 1)	countDownLabel.text = "2";
		else if (introTime > 0)	countDownLabel.text = "3";
	}
	
	public virtual bool GetShowLabel ()
	{
		return showLabel;
	}
}
