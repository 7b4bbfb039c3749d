/*
 * When a collider on layer 13 enters the trigger, emits 40 white splash particles and 20 droplets
 * in dropletColor at its position. Each burst uses the velocity ranges set in Start.
 */
using UnityEngine;
using ParticlePlayground;

public class WaterSplash : MonoBehaviour {
	
	public PlaygroundParticlesC splashParticle;
	public PlaygroundParticlesC childParticle;
	
	Vector3 randomVelocityMin;
	Vector3 randomVelocityMax;
	Vector3 childRandomVelocityMin;
	Vector3 childRandomVelocityMax;
	float lastSplash;
	public Color dropletColor;

	void Start () {
		
		 randomVelocityMin = new Vector3(-4f, 2f, -5f);
		 randomVelocityMax = new Vector3(4f, 8, 5);
		 
		 childRandomVelocityMin = new Vector3(-4f, 6f, -5f);
		 childRandomVelocityMax = new Vector3(4f, 8, 5);
	}
	
	
	void OnTriggerEnter (Collider collider) {
		if (collider.gameObject.layer == 13){
			if(Time.realtimeSinceStartup - lastSplash > 2f){
				splashParticle.Emit(40, collider.transform.position, randomVelocityMin, randomVelocityMax, Color.white);
				childParticle.Emit(20, collider.transform.position, childRandomVelocityMin , childRandomVelocityMax, dropletColor);
			}
			// The timestamp is updated on every entry, even suppressed ones, so entries closer
			// than 2 seconds apart keep postponing the next splash.
			lastSplash = Time.realtimeSinceStartup;
		}
	}
}
