// Stand-in for iRDS's IRDSDrivetrain (plain, no physics): keeps the engine values; the race stand-in
// takes a car's speed from its power and torque.
using UnityEngine;

public class IRDSDrivetrain : MonoBehaviour
{
    public float maxPower = 250f;
    public float maxTorque = 350f;
    public float maxRPM = 7000f;
    public float powerRPM = 5600f;
    public float finalDriveRatio = 3.5f;
    public float revLimiterRPM = 7200f;
    public float shiftUpRpmPercent = 0.9f;
    public float shiftDownRpmPercent = 0.5f;
    public bool useNitro;
    public float nitroFuel;
    public float[] gearRatios = { -3f, 0f, 3.2f, 2.1f, 1.5f, 1.1f, 0.9f };

    public float GetMaxPower() => maxPower;
    public void SetMaxPower(float v) => maxPower = v;
    public float GetMaxTorque() => maxTorque;
    public void SetMaxTorque(float v) => maxTorque = v;
    public float GetMaxRPM() => maxRPM;
    public void SetMaxRPM(float v) => maxRPM = v;
    public float GetPowerRPM() => powerRPM;
    public void SetPowerRPM(float v) => powerRPM = v;
    public float GetFinalDriveRatio() => finalDriveRatio;
    public void SetFinalDriveRatio(float v) => finalDriveRatio = v;
    public float[] GetGearRatios() => gearRatios;
    /// <summary>
    /// GetGear always returns 2 in this stub, whatever the speed or throttle, while the real iRDS
    /// drivetrain reports the gear it is currently in.
    /// </summary>
    public int GetGear() => 2;

    public float GetCurrentPower() => maxPower * Throttle();
    public float CalcEngineTorque() => maxTorque * Throttle();

    float Throttle()
    {
        var input = GetComponent<IRDSCarControllInput>();
        return input == null ? 0f : input.throttleInput;
    }
}
