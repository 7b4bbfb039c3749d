/*
 * Gives the car a temporary power boost, then puts its drivetrain back. Start caches components
 * and snapshots drivetrain values through SetOriginals. BoostSpeed stops any running boost,
 * restoring that snapshot, then starts Boost, which forces full throttle and overwrites power,
 * torque, RPM limits and final drive every frame until both the distance and time limits pass.
 * GetOriginals then restores the snapshot; OnDisable does the same if a boost is still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedBoost : MonoBehaviour {

    private IRDSDrivetrain drivetrain;
    private IRDSCarControllerAI carAI;
    private IRDSCarControllInput carInput;
    private LoadCarFromFile carLoader;
    private Draterex.TMRCoreView core;
    public bool debug;
    public float defaultDuration;
    public float defaultPower;
    public float defaultRatio;
    public float speed;
    public bool boost;
    private bool start;
    public bool boostEnabled;
    private float origMaxPower, origMaxTorque, origMaxRPM, origPowerRPM, origRevLimit;
    public float origGrip;


    public float checkPower, checkTorque;
    private float[] gearRatios;
    private float driveRatio;
    private bool initialized;
    private float distanceTraveled, startDistance;

    private IRDSWheel[] wheels;
        // Use this for initialization
	void Start () {
        drivetrain = transform.GetComponent<IRDSDrivetrain>();
        carAI = transform.GetComponent<IRDSCarControllerAI>();
        carInput = transform.GetComponent<IRDSCarControllInput>();
        gearRatios = drivetrain.GetGearRatios();
        core = FindObjectOfType<Draterex.TMRCoreView>();

        carLoader = GetComponent<LoadCarFromFile>();
        wheels = carLoader.wheels;
        SetOriginals();

    }
	
	// Update is called once per frame
	void Update () {
        checkPower = drivetrain.GetCurrentPower();
        checkTorque = drivetrain.CalcEngineTorque();
        speed = carAI.GetMaxSpeed();

	}
    private void OnDisable() {
        // A boost cut short here never reaches the restore at the end of its coroutine.
        if (boostEnabled)
            GetOriginals();
        boostEnabled = false;
        StopAllCoroutines();
    }
    public bool BoostSpeed() {
        return BoostSpeed(defaultDuration, defaultPower, defaultRatio);
    }

    public bool BoostSpeed(float duration, float power, float boostRatio) {
        if (!initialized) {
            // Grip is captured once, on the first boost and before StopBoost runs, so the restore
            // inside StopBoost and every later restore use the wheel's real grip.
            origGrip = wheels[0].GetGrip();
            initialized = true;
        }
        StopBoost();

        StartCoroutine(Boost(Time.timeSinceLevelLoad, duration, power, boostRatio));


        // StartCoroutine runs Boost up to its first yield before returning, so boostEnabled is
        // already true here.
        return boostEnabled;
    }

    private IEnumerator Boost(float startTime,float boostDuration, float power, float ratio) {
        boostEnabled = true;
        if (debug) {
            Debug.Log("coroutine started");
        }

        // boostDuration is compared against the change in driveDistance, so it is a distance, not
        // a time.
        startDistance = core.driveDistance;//Need to get distance each boost
        // At a ratio of 1.7 or more, the AI's automatic throttle and brake stay off until
        // GetOriginals turns them back on.
        if (ratio >= 1.7) {
            carAI.autoThrottle = false;
            carAI.autoBrake = false;
        }
        if (boostDuration > 150) {
            //Wheel grip needs to increase so the car doesn't slip and break the rev limiter
            for (int i = 0; i < wheels.Length; i++) {
                wheels[i].SetGrip(origGrip * 1.15f);
            }
        }
        while ((core.driveDistance - startDistance < boostDuration) || (Time.timeSinceLevelLoad - startTime < 1.5f)) {//Keeps boost enabled over the boost distance and for at least 1.5 seconds
            carInput.setThrottleInput(1);
            carInput.setBrakeInput(0);
            // The power argument serves as the RPM ceiling: it sets the rev limiter and max RPM,
            // and power RPM is set to 80% of it, e.g. 9000 gives 7200.
            drivetrain.revLimiterRPM = power;

            // Power, torque and final drive are scaled from the stored originals, not from current
            // values, so rewriting them every frame does not compound; ratio 1.5 turns 300 into
            // 450.
            drivetrain.SetMaxPower(origMaxPower * ratio);
            drivetrain.SetPowerRPM(power * .8f);
            drivetrain.SetMaxRPM(power);
            drivetrain.SetMaxTorque(origMaxTorque * ratio);
            drivetrain.SetFinalDriveRatio(driveRatio * ratio);
            
            yield return null;

        }
        if (debug) {
            Debug.Log(drivetrain.GetFinalDriveRatio());
        }

        if (debug) {
            Debug.Log("Speed boost deactivated");
        }
        GetOriginals();
        boostEnabled = false;
    }

    public void StopBoost() {
        // Stopping the coroutine skips its own restore, so the originals are restored here.
        StopAllCoroutines();
        boostEnabled = false;
        GetOriginals();
    }

    public void SetOriginals() {

        origMaxPower = drivetrain.GetMaxPower();
        origMaxTorque = drivetrain.GetMaxTorque();
        origMaxRPM = drivetrain.GetMaxRPM();
        origPowerRPM = drivetrain.GetPowerRPM();
        origRevLimit = drivetrain.revLimiterRPM;
        driveRatio = drivetrain.GetFinalDriveRatio();
        

    }

    /// <summary>
    /// Also forces automatic throttle and braking on, whatever they were before the boost.
    /// </summary>
    public void GetOriginals() {

        carAI.autoThrottle = true;
        carAI.autoBrake = true;
        for (int i = 0; i < wheels.Length; i++) {
            wheels[i].SetGrip(origGrip);
        }
        drivetrain.SetMaxPower(origMaxPower);
        drivetrain.SetMaxTorque(origMaxTorque);
        drivetrain.SetMaxRPM(origMaxRPM);
        drivetrain.SetPowerRPM(origPowerRPM);
        drivetrain.revLimiterRPM = origRevLimit;
        drivetrain.SetFinalDriveRatio(driveRatio);
        

    }
}
