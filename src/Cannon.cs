/*
 * Scenery cannon that begins firing the first time anything enters its trigger and then repeats
 * for good. Update runs a timer-driven cycle: phase 0 plays sound, animation and smoke; phase 1
 * stops the smoke after 0.3 s; phase 2 waits until 2 s and loops. Start hides the renderer until
 * that first trigger.
 */
using System;

[System.Serializable]
public class Cannon : UnityEngine.MonoBehaviour {
	
	public UnityEngine.Animation fireAnim;
	public UnityEngine.AudioClip boom;
	private UnityEngine.Animation cannonAnimation;
	private UnityEngine.ParticleSystem smokeParticles;
	
	private float timer;
	private int phase = -1;
	
	public virtual void  Start (){
		renderer.enabled = false;
		
		cannonAnimation = transform.parent.parent.Find("cannon_low").GetComponent(typeof(UnityEngine.Animation)) as UnityEngine.Animation;
		smokeParticles = transform.parent.parent.Find("Particle System").GetComponent(typeof(UnityEngine.ParticleSystem)) as UnityEngine.ParticleSystem;
	}
	
	public virtual void  Update (){
		if (phase > -1)
			timer += UnityEngine.Time.deltaTime;
		
		if (phase == 0) {
			phase = 1;
			PlaySound();
		} else if (phase == 1 && !(timer <= 0.3f)) {
			phase = 2;
			StopEmitting();
		} else if (phase == 2 && !(timer <= 2)) {
			phase = 0;
			// Subtracting 2 instead of zeroing keeps the frame's overshoot, so successive shots
			// stay 2 s apart on average.
			timer -= 2;
		}
	}
	
	/// <summary>
	/// Any collider triggers this, not only players, and each entry restarts the cycle from phase
	/// 0.
	/// </summary>
	public virtual void  OnTriggerEnter ( UnityEngine.Collider other  ){
		renderer.enabled = true;
		fireAnim.animation.Play();
		
		phase = 0;
		timer = 0;
	}
	
	public virtual void  PlaySound (){
		audio.Play();
		cannonAnimation.Play();
		smokeParticles.enableEmission = true;
	}
	
	public virtual void  StopEmitting (){
		smokeParticles.enableEmission = false;
	}
}
