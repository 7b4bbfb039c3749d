/*
 * Lets inspector fields override the AI. Setting changeStats copies the three auto flags to the
 * car once, and while autoThrottle is false the throttle field is fed to the car every frame.
 */
using UnityEngine;

public class SpeedOverride : MonoBehaviour {

    public bool autoThrottle, autoBrake, autoSteer;
    public float throttle, brake, speed;
    public bool debug;
    public bool changeStats;
    public IRDSCarControllerAI carAI;
    public IRDSCarControllInput carInput;
    // Use this for initialization 
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (changeStats) {
            carAI.autoSteering = autoSteer;
            carAI.autoThrottle = autoThrottle;
            carAI.autoBrake = autoBrake;
            changeStats = false;
        }
        if (autoThrottle) {

        } else {
            // Positive throttle turns auto braking off and zeroes brake input; otherwise braking
            // goes back to the AI.
            if (throttle > 0) {
                carAI.autoBrake = false;
                carInput.setBrakeInput(0);
            }else {
                carAI.autoBrake = true;
            }
            carInput.setThrottleInput(throttle);
        }

	}
}
