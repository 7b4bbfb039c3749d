/*
 * Exposes a car's AI and drivetrain settings as Inspector fields and pushes edits back to the car.
 * Start seeds the fields from the car's IRDSCarControllerAI and IRDSDrivetrain. Each Update acts
 * on the one-shot flags changes and reset, holds nitro on while nitro is set, and copies live
 * values back into the display fields. UpdateWaypoints makes the car take over the path data and
 * some settings of the next car in otherCars, then chase target in cop mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class AISettingsChanger : MonoBehaviour {

	[HideInInspector] public IRDSCarControllInput input;

	IRDSDrivetrain drivetrain;
	IRDSCarControllerAI carAI;
	[HideInInspector] public IRDSNavigateTWaypoints waypoints;
	[HideInInspector] public IRDSMarker waypoint;

	public bool reset;
	public bool changes;

	public float cornerSpeedFactor;
	public float brakeAggroFactor;
	public float overtakeSpeedDifference;
	public float overtakeFactor;
	public float lookaheadFactor;

	/// <summary>
	/// tempWaypoint and lastWaypoint hold the speed-waypoint counters across the
	/// waypoints.Initialize call in UpdateWaypoints.
	/// </summary>
	public int tempWaypoint;
	public int lastWaypoint;
	public int currentWaypoint;
	public int currentWaypointS;
	/// <summary>
	/// Index into otherCars of the car last copied from; UpdateWaypoints advances it before use, so
	/// a first call starting at 0 copies from otherCars[1].
	/// </summary>
	public int aiIndex;
	IRDSNavigateTWaypoints otherWaypoint;

	public GameObject[] otherCars;
	IRDSCarControllerAI otherCarAI;

	public IRDSCarControllerAI target;

	public bool nitro;

	/// <summary>
	/// Records that nitro was switched on, so Update turns useNitro off once after nitro is cleared
	/// and otherwise leaves it untouched.
	/// </summary>
	bool nitroChanged;
	AISettingsChanger aiSettings;

	public float maxTorque;
	public float power;
	public int gear;
	public float brakePower;
	public float currentBrakeAggro;
	public float currentCornerSpeed;

	[HideInInspector] public List<Transform> waypointsList;

	// Use this for initialization
	void Start () {

		drivetrain = transform.GetComponent<IRDSDrivetrain> ();
		carAI = transform.GetComponent<IRDSCarControllerAI> ();

		if (transform.GetComponent<IRDSDrivetrain>())
			drivetrain = transform.GetComponent<IRDSDrivetrain> ();

		if (transform.GetComponent<IRDSCarControllInput>())
			input = transform.GetComponent<IRDSCarControllInput> ();


		// Because the fields start from the live AI values, setting changes without editing
		// anything reapplies the current settings.
		cornerSpeedFactor = carAI.GetCorneringSpeedFactor ();
		brakeAggroFactor = carAI.GetAggressivenessOnBrake ();
		overtakeSpeedDifference = carAI.GetOvertakeSpeedDiference ();
		overtakeFactor = carAI.GetOvertakeFactor ();
		maxTorque = drivetrain.GetMaxTorque ();
		lookaheadFactor = carAI.GetLookahead_factor ();

	}
	
	// Update is called once per frame
	void Update () {

		currentWaypointS = carAI.GetCurrentWaypointS ();
		currentWaypoint = carAI.GetCurrentWaypoint ();

		if (changes) {
			
			// changes is a one-shot trigger: the values are applied once and the flag clears in
			// the same frame.
			ChangeAggressiveness (cornerSpeedFactor, brakeAggroFactor, overtakeSpeedDifference, overtakeFactor, lookaheadFactor);
			changes = false;
		}

		if (reset) {
			reset = false;
			carAI.copMode = false;
		}

		if (nitro) {

			drivetrain.useNitro = true;
			nitroChanged = true;
			// Fuel is reset to 200 on every frame while nitro is set, so it is topped up each
			// frame.
			drivetrain.nitroFuel = 200;

		} else if (nitroChanged) {

			drivetrain.useNitro = false;
			nitroChanged = false;
		}

		// These fields only display live values and are overwritten each frame.
		power = drivetrain.GetCurrentPower ();
		gear = drivetrain.GetGear ();
		brakePower = carAI.tireBrakeForce;
		currentBrakeAggro = carAI.GetAggressivenessOnBrake ();
		currentCornerSpeed = carAI.GetCorneringSpeedFactor ();
	}

	public void ChangeAggressiveness(float corner, float brake, float overtakeSpeed, float overtake, float lookFactor){

		carAI.SetCorneringSpeedFactor(corner);
		carAI.SetAggressivenessOnBrake(brake);
		carAI.SetOvertakeSpeedDiference (overtakeSpeed);
		carAI.SetOvertakeFactor (overtake);
		carAI.SetLookahead_factor (lookFactor);
		// maxTorque is not a parameter; the field's current value is applied, and Start seeded it
		// from the drivetrain.
		drivetrain.SetMaxTorque (maxTorque);

	}

	///<summary>
	///Copies the settings from the next car to follow
	///</summary>
	public void UpdateWaypoints(){

		// The speed-waypoint counters are saved before Initialize and written back after it, so
		// the car keeps its place along the speed waypoints.
		tempWaypoint = waypoints.currentWaypointsForSpeed;
		lastWaypoint = waypoints.lastWaypointsForSpeed;

		waypoints.Initialize ();
		waypoints.currentWaypointsForSpeed = tempWaypoint;
		waypoints.lastWaypointsForSpeed = lastWaypoint;
		aiIndex++;
		// Cycles through the cars: with three cars, index 2 steps to 3 and wraps back to 0.
		if (aiIndex == otherCars.Length)
			aiIndex = 0;
		
		otherCarAI = otherCars[aiIndex].GetComponent<IRDSCarControllerAI> ();
		otherWaypoint = otherCars[aiIndex].GetComponent<IRDSNavigateTWaypoints> ();
		aiSettings = otherCars [aiIndex].GetComponent<AISettingsChanger> ();
	
		waypoints.waypointsRight = otherWaypoint.waypointsRight;
		waypoints.waypointsLeft = otherWaypoint.waypointsLeft;
		waypoints.waypoints = otherWaypoint.waypoints;
		waypoints.SegmentDistanceFromStart = otherWaypoint.SegmentDistanceFromStart;
		waypoints.RelativeWaypointPositionPrevious = otherWaypoint.RelativeWaypointPositionPrevious;
		waypoints.radiusHill = otherWaypoint.radiusHill;
		waypoints.radius = otherWaypoint.radius;
		waypoints.nextTrackPath = otherWaypoint.nextTrackPath;
		waypoints.nextTrack = otherWaypoint.nextTrack;
		waypoints.managerCurrentWaypointRight = otherWaypoint.managerCurrentWaypointRight;
		waypoints.managerCurrentWaypointLeft = otherWaypoint.managerCurrentWaypointLeft;
		waypoints.lapCounterWidth = otherWaypoint.lapCounterWidth;
		waypoints.currentTrack = otherWaypoint.currentTrack;
	
		// Corner and brake values come from the other car's Inspector fields, and the overtake
		// values from its AI. None of them reach this car's AI until changes is next set.
		cornerSpeedFactor = aiSettings.cornerSpeedFactor;
		brakeAggroFactor = aiSettings.brakeAggroFactor;
		overtakeSpeedDifference = otherCarAI.GetOvertakeSpeedDiference();
		overtakeFactor = otherCarAI.GetOvertakeFactor();

		// Cop mode sends the car after target; Update turns cop mode off when reset is set.
		carAI.copCurrentTarget = target;
		carAI.copMode = true;


	}
}
