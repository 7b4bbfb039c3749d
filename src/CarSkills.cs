/*
 * Runs timed skills on a car: a speed boost, an overtake boost and a slowdown. Each skill drives
 * SpeedBoost and a SkillEffect, and the overtake also changes the AI's overtake factor. Starting
 * any skill first stops every running coroutine and clears all effects, so only one skill runs at
 * a time. The overtake and slowdown end once TMRCoreView.driveDistance has grown by their
 * duration, so that duration is a distance. The speed boost lasts as long as SpeedBoost reports it
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Draterex;

public class CarSkills : MonoBehaviour {

	public bool debug;
	IRDSCarControllerAI carAI;
	TMRCoreView core;

	SpeedBoost speedboost;
	public SkillEffect skillEffect;

	public float overtakeDuration;
	public float slowDuration;
	public float overtakePower = 10000; //for teammate skills
	public float slowdownPower = 7000; //for teammate skills
	/// <summary>
	/// The overtake factor used during the overtake skill; origOvertake, read in Start, is restored
	/// when the skill ends or is replaced.
	/// </summary>
	public float overtake;
	public float origOvertake;
	public float currentOvertake;
	public float ratio = 1.5f; // for users skill
	bool boostEnabled;

	float startDistance;

	void Start () {
		
		carAI = GetComponent<IRDSCarControllerAI> ();
		speedboost = GetComponent<SpeedBoost> ();
		origOvertake = carAI.GetOvertakeFactor ();
		skillEffect = GetComponentInChildren<SkillEffect> ();
		core = FindObjectOfType<TMRCoreView> ();

	}
	
	void Update () {

		currentOvertake = carAI.GetOvertakeFactor ();

	}

	public void Overtake(){

		Overtake (overtakeDuration, overtakePower);


	}

	public void Overtake(float overtakeDuration, float overtakePower){

		// This is logged before the running skill is stopped, so it shows whether a skill was
		// still active.
		if (debug)
			Debug.Log ("Overtake already enabled: " + boostEnabled);


		StopAllCoroutines ();
		StopEffects ();
		StartCoroutine (OvertakeBoost (overtakeDuration, overtakePower));

	}

	public void Boost(){

		StopAllCoroutines ();
		StopEffects ();
		StartCoroutine (SpeedBoost ());
	}

	public void Slow(){

		Slowdown (slowDuration, slowdownPower);


	}

	public void Slowdown(float slowDuration, float slowdownPower){

		if (debug)
			Debug.Log ("Slowdown already enabled: " + boostEnabled);

		StopAllCoroutines ();
		StopEffects ();
		StartCoroutine (SlowdownSkill (slowDuration, slowdownPower));

	}

	IEnumerator SpeedBoost(){

		if (debug)
			Debug.Log ("Speed boost activated");

		boostEnabled = true;
		speedboost.BoostSpeed ();
		skillEffect.StartSpeed ();

		while (speedboost.boostEnabled)
			yield return null;

		boostEnabled = false;
		StopEffects ();

	}

	IEnumerator OvertakeBoost(float boostDuration, float boostPower){

		startDistance = core.driveDistance;

		boostEnabled = true;

		if (debug)
			Debug.Log ("Overtake boost activated");

		speedboost.BoostSpeed (boostDuration, boostPower, ratio);
		carAI.SetOvertakeFactor (overtake);
		skillEffect.StartOvertake ();

		// Example: a skill started at driveDistance 120 with duration 50 yields every frame until
		// the distance reaches 170.
		while (core.driveDistance - startDistance < boostDuration)
			yield return null;

		carAI.SetOvertakeFactor (origOvertake);
		boostEnabled = false;
		StopEffects ();

		if (debug)
			Debug.Log ("Overtake boost deactivated");
		

	}

	IEnumerator SlowdownSkill(float boostDuration, float boostPower){

		startDistance = core.driveDistance;
		boostEnabled = true;

		if (debug)
			Debug.Log ("Slowdown activated");

		// The slowdown passes a fixed 0.9 as the third argument, where the overtake passes ratio.
		speedboost.BoostSpeed (boostDuration, boostPower, 0.9f);
		skillEffect.StartSlowdown ();

		while (core.driveDistance - startDistance < boostDuration)
			yield return null;

		boostEnabled = false;
		StopEffects ();

		if (debug)
			Debug.Log ("Slowdown deactivated");
		
	}

	public void StopEffects(){

		// A skill cut short by another never reaches its own restore of the overtake factor.
		carAI.SetOvertakeFactor (origOvertake);
		skillEffect.EndSpeed ();
		skillEffect.EndOvertake ();
		skillEffect.EndSlowdown ();

	}
}
