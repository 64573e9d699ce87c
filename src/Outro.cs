/*
 * Shows the end-of-race results panel. Start sizes the lap label arrays from race.numberOfLaps,
 * looks up the labels, sound source and prefab index by scene path, and hides the panel. GotoPhase
 * fills one row per lap, then the rank (with a sound chosen by rank) and the total time. It lays
 * the rows out top to bottom using a fixed row spacing.
 */
using System;
using UnityEngine;

[Serializable]
public class Outro
{
	Race				race;
	GameObject			outroGroup;
	UILabel				totalRaceTimeLabel;
	Transform			totalTextTransform;
	UILabel				rankLabel;
	UILabel[]			lapTimeLabel;
	UILabel[]			lapTimeTextLabel;
	AudioSource			audioSource;
	Prefab_Index		prefabIndex;
		
	public virtual void Start (Race newRace)
	{
		race = newRace;
		// numberOfLaps must be known when Start runs, because both the arrays and the label
		// lookups depend on it.
		lapTimeLabel = new UILabel[race.numberOfLaps+1];
		lapTimeTextLabel = new UILabel[race.numberOfLaps+1];
		totalTextTransform = GameObject.Find("/NGUI/Camera/Anchor/Panel/Outro/Total_Text").transform;
		totalRaceTimeLabel = (UILabel) GameObject.Find("/NGUI/Camera/Anchor/Panel/Outro/Total").GetComponent(typeof(UILabel));
		rankLabel	 = (UILabel) GameObject.Find("/NGUI/Camera/Anchor/Panel/Outro/Rank").GetComponent(typeof(UILabel));
		prefabIndex = (Prefab_Index) GameObject.Find("/_Manager").GetComponent(typeof(Prefab_Index));
		audioSource	= (AudioSource) GameObject.Find("/_Manager/Outro Sound").GetComponent(typeof(AudioSource));
		
		for (int i = 0; i < race.numberOfLaps; i++)
		{
			// Scene objects are numbered from 0 ("Lap 0", "Lap 0_Text"), while the captions set in
			// GotoPhase count from 1.
			lapTimeLabel[i] = (UILabel) GameObject.Find("/NGUI/Camera/Anchor/Panel/Outro/Lap " + i).GetComponent(typeof(UILabel));
			lapTimeTextLabel[i] = (UILabel) GameObject.Find("/NGUI/Camera/Anchor/Panel/Outro/Lap " + i + "_Text").GetComponent(typeof(UILabel));
		}
		outroGroup = GameObject.Find("/NGUI/Camera/Anchor/Panel/Outro");
		outroGroup.SetActiveRecursively(false);
	}
	
	public virtual void GotoPhase ()
	{
		outroGroup.SetActiveRecursively(true);
		
		for (int i = 0; i < race.numberOfLaps; i++)
		{
			lapTimeLabel[i].text = race.GetFormattedLapTime("", 0, i);
			Vector3 lapPosition = lapTimeLabel[i].gameObject.transform.localPosition;
			// Each lap row sits 0.169678 below the previous one: row 0 at 0.858581, row 1 at
			// 0.688903, row 2 at 0.519225.
			lapPosition.y = 0.858581f - (0.169678f*i);
			lapTimeLabel[i].gameObject.transform.localPosition = lapPosition;
			lapTimeTextLabel[i].text = "Lap " + (i+1) + ": ";
			Vector3 lapTextPosition = lapTimeTextLabel[i].gameObject.transform.localPosition;
			lapTextPosition.y = 0.858581f - (0.169678f*i);
			lapTimeTextLabel[i].gameObject.transform.localPosition = lapTextPosition;
		}
	
		rankLabel.text = race.leaderString;
		
		// The clip is chosen by exact string match, so any rank text other than "1st" plays clip
		// 5.
		AudioClip rankSound = (race.leaderString == "1st") ? prefabIndex.audioClip[4] : prefabIndex.audioClip[5];
		audioSource.clip = rankSound;
		audioSource.Play();
		
		totalRaceTimeLabel.text = race.GetFormattedRaceTime("");
		Vector3 totalPosition = totalRaceTimeLabel.gameObject.transform.localPosition;
		// The total row goes half a row spacing (0.084839) below the slot after the last lap. With
		// 3 laps this is 0.858581 - 0.509034 - 0.084839 = 0.264708.
		totalPosition.y = 0.858581f - (0.169678f * race.numberOfLaps) - 0.084839f;
		totalRaceTimeLabel.gameObject.transform.localPosition = totalPosition;
		Vector3 totalTextPosition = totalTextTransform.localPosition;
		totalTextPosition.y = 0.858581f - (0.169678f * race.numberOfLaps) - 0.084839f;
		totalTextTransform.localPosition = totalTextPosition;
	}
}
