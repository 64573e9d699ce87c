/*
 * Tracks health and points and draws both as GUI labels. Damage lowers health, starts the fire at
 * half health and runs the sinking sequence at zero or below.
 */
using System;
using UnityEngine;

// 
// Checks the player's status and communicates with the ship for specific
// things (sinking, hurt, death).
// 

[System.Serializable]
public class PlayerStatus : MonoBehaviour
{
	public int health;
	private int halfHealth;
	private int points;
	public AudioClip bubbles;
	public ParticleEmitter fire;
	public Animation sinking;
	public Vector2 healthPos;
	public Vector2 pointsPos;
	public GUISkin guiSkin;

	public PlayerStatus()
	{
		health = 3;
		halfHealth = 1;
		healthPos = new Vector2( 0, 0 );
		pointsPos = new Vector2( 0, 15 );
	}

	public void Awake()
	{
		// This runs in Awake, so it uses the health value set in the inspector, with integer
		// division: health 3 gives 1 and health 5 gives 2.
		halfHealth = health / 2;
	}

	public void OnGUI()
	{
		GUI.skin = guiSkin;
		// Point display label.
		GUI.Label( new Rect( pointsPos.x, pointsPos.y, 100, 100 ), "Points: " + points.ToString() );
		// Health display label.
		GUI.Label( new Rect( healthPos.x, healthPos.y, 100, 100 ), "Health: " + health.ToString() );
	}

	public void Update()
	{
		
	}

	public void ApplyDamage( int totalDamage )
	{
		health -= totalDamage;
		// With health 3, the first point of damage leaves 2, so no fire. The second leaves 1,
		// which is at or below halfHealth, so the fire starts.
		if( health <= halfHealth )
			fire.emit = true;
		if( health <= 0 )
			Kill();
	}

	public void Kill()
	{
		print( "You are DEAD!!!" );
		audio.Play();
		sinking.animation.Play();
		// SetDead goes first to every script on this object, then to the object tagged MainCamera.
		gameObject.SendMessage( "SetDead" );
		GameObject.FindWithTag( "MainCamera" ).SendMessage( "SetDead" );
	}

	public void OnTriggerEnter( Collider other )
	{
		// Test statements for pickups.
		if( other.tag == "5_Points" )
		{
			other.SendMessage( "Activate" );
			points += 5;
		}
	}

	public void AddPoints( int plusPoints )
	{
		points += plusPoints;
		// Win runs on every call while points stay at 50 or above, not only when points first
		// cross 50.
		if( points >= 50 )
			Win();
	}

	public void Win()
	{
		print( "YOU WIN" );
	}

	public int GetPoints()
	{
		return points;
	}

	public int GetHealth()
	{
		return health;
	}
}
