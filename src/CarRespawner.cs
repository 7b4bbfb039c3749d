/*
 * Respawns a car some time after it enters this trigger: a collider on layer 13 starts a coroutine
 * that waits delay seconds, then respawns the car's AI three waypoints behind its current one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarRespawner : MonoBehaviour {

	IRDSCarControllerAI carAI;
	public float delay;

	// Use this for initialization
	void Start () {

	}

	void OnTriggerEnter(Collider collider){

		if (collider.gameObject.layer == 13) {

			carAI = collider.GetComponentInParent<IRDSCarControllerAI> ();
			StartCoroutine (RespawnCar(carAI));
		}
			


	}

	IEnumerator RespawnCar(IRDSCarControllerAI carAI){
		Debug.Log ("waiting...");
		yield return new WaitForSeconds (delay);
		Debug.Log ("wait over");
		carAI.RespawnAtWaypoint (carAI.GetCurrentWaypointS()-3, false, false);

	}

}
