/*
 * Holds serializable sliding settings whose defaults are set in the constructor; nothing here acts
 * on them.
 */
using System;

[System.Serializable]
public class CharacterMotorSliding
{
	public bool enabled;
	public float slidingSpeed;
	public float sidewaysControl;
	public float speedControl;

	public CharacterMotorSliding()
	{
		enabled = true;
		slidingSpeed = 15;
		sidewaysControl = 1;
		speedControl = 0.4f;
	}
}
