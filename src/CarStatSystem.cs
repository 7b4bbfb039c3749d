/*
 * Turns upgrade levels into stat values by evaluating one curve per stat at the level minus one,
 * so level 1 reads each curve at 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarStatSystem : MonoBehaviour {

	public bool AICar = true;
	public List<float> statsList;
	public AnimationCurve curveAero;
	public AnimationCurve curveMass;
	public AnimationCurve curveTorque;
	public AnimationCurve curveGrip;

	int i;
	int stats;

	// Use this for initialization
	void Awake () {

		statsList = new List<float> ();

	
	}

	public List<float> GetStats(List<int> statsLevelList){

		// The same list instance is cleared and returned on every call.
		statsList.Clear ();
		//end value of curve = max level possible
		//int[0]=aero, [1]=mass, [2]=torque, [3]=grip
		statsList.Add(curveAero.Evaluate(statsLevelList[0]-1));
		// The output order is aero, grip, mass, torque, which differs from the input order aero,
		// mass, torque, grip.
		statsList.Add(curveGrip.Evaluate(statsLevelList[3]-1));
		statsList.Add(curveMass.Evaluate(statsLevelList[1]-1));
		statsList.Add(curveTorque.Evaluate(statsLevelList[2]-1));

		return statsList;
	}
}
