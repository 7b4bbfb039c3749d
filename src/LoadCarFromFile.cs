using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts a car's upgrade levels on its iRDS parts. SetCarValues takes the levels in the order 0
/// Aero, 1 Chassis, 2 Engine, 3 Tires, reads their stats from the car's CarStatSystem and sets
/// the aero drag, the body mass, the engine torque and the tire grip.
/// </summary>
public class LoadCarFromFile : MonoBehaviour {

    public IRDSWheel[] wheels;
    public IRDSDrivetrain drivetrain;

    void Awake() {
        wheels = GetComponentsInChildren<IRDSWheel>();
        drivetrain = GetComponent<IRDSDrivetrain>();
    }

    public void SetCarValues(List<int> levels) {
        // CarStatSystem takes [aero, mass, torque, grip], the same order as the levels, and gives
        // [aero, grip, mass, torque].
        var stats = GetComponent<CarStatSystem>().GetStats(levels);

        GetComponent<IRDSAerodynamicResistance>().SetCoefficients(new Vector3(0, 0, stats[0]));
        for (int i = 0; i < wheels.Length; i++)
            wheels[i].SetGrip(stats[1]);
        GetComponent<Rigidbody>().mass = stats[2];
        drivetrain.SetMaxTorque(stats[3]);

        // A boost ends by restoring the values SpeedBoost holds, so it takes these as its own.
        GetComponent<SpeedBoost>().SetOriginals();
    }
}
