// Stand-in for iRDS's IRDSCarControllerAI (plain, no physics): the driver of one car. Each physics
// step of the race it drives its car along the lap at the speed its drivetrain and throttle input
// give, counting laps and times; the AI tuning values are only kept.
using System;
using UnityEngine;

public class IRDSCarControllerAI : MonoBehaviour
{
    public string driverName = "Driver";
    public int racePosition;

    public bool autoThrottle = true;
    public bool autoBrake = true;
    public bool autoSteering = true;
    public bool copMode;
    public IRDSCarControllerAI copCurrentTarget;

    public float LookAheadConst = 5f;
    public float backToLineIncrement = 0.1f;
    public float offTrackThrottleMulpilier = 0.5f;
    public float tireBrakeForce = 1f;
    public float waypointSpacing = 10f;

    public Action onRaceEnd;
    public Action onPositionChanged;

    float corneringSpeedFactor = 1f, aggressivenessOnBrake = 1f, overtakeSpeedDiference = 5f, overtakeFactor = 1f,
        lookaheadFactor = 1f, speedSteeringFactor = 1f, overtakeOffsetIncrementMax = 1f, steeringDriftFactor = 1f,
        humanError, fullAccelMaring = 1f, sideMargin = 1f;

    internal float distance;
    internal int finishOrder;
    float raceTime, lapStart, fastestLap, lapLength = 500f;
    int laps = 1, lapsDone;
    bool endRace;

    void Awake()
    {
        if (IRDSStatistics.instance != null) IRDSStatistics.instance.Register(this);
    }

    public string GetDriverName() => driverName;
    public IRDSCarControllInput GetCarInputs() => GetComponent<IRDSCarControllInput>();
    public Transform GetCenter() => transform;

    public bool GetEndRace() => endRace;
    public float GetCurrentTotalRaceTime() => raceTime;
    public float GetTotalTime() => raceTime;
    public float GetFastestLapTime() => fastestLap;
    /// <summary>The part of the whole race driven, 0..1.</summary>
    public float GetLapCompletionPercentage() => Mathf.Clamp(distance / (laps * lapLength), 0.001f, 1f);
    /// <summary>The distance driven from the start line.</summary>
    public float GetPosition() => Mathf.Max(0f, distance);

    /// <summary>The speed the drivetrain gives at full throttle.</summary>
    public float GetMaxSpeed()
    {
        var drivetrain = GetComponent<IRDSDrivetrain>();
        return drivetrain == null ? 0f : (drivetrain.GetMaxPower() + drivetrain.GetMaxTorque()) / 12f;
    }

    public int GetCurrentWaypoint() => Mathf.FloorToInt(Mathf.Max(0f, distance - lapsDone * lapLength) / waypointSpacing);
    public int GetCurrentWaypointS() => GetCurrentWaypoint();

    public void RespawnAtWaypoint(int waypoint, bool a, bool b)
    {
        distance = lapsDone * lapLength + Mathf.Max(0, waypoint) * waypointSpacing;
        Place();
    }

    public float GetCorneringSpeedFactor() => corneringSpeedFactor;
    public void SetCorneringSpeedFactor(float v) => corneringSpeedFactor = v;
    public float GetAggressivenessOnBrake() => aggressivenessOnBrake;
    public void SetAggressivenessOnBrake(float v) => aggressivenessOnBrake = v;
    public float GetOvertakeSpeedDiference() => overtakeSpeedDiference;
    public void SetOvertakeSpeedDiference(float v) => overtakeSpeedDiference = v;
    public float GetOvertakeFactor() => overtakeFactor;
    public void SetOvertakeFactor(float v) => overtakeFactor = v;
    public float GetLookahead_factor() => lookaheadFactor;
    public void SetLookahead_factor(float v) => lookaheadFactor = v;
    public float GetSpeedSteeringFactor() => speedSteeringFactor;
    public void SetSpeedSteeringFactor(float v) => speedSteeringFactor = v;
    public float GetOvertakeOffsetIncrementMax() => overtakeOffsetIncrementMax;
    public void SetOvertakeOffsetIncrementMax(float v) => overtakeOffsetIncrementMax = v;
    public void SetSteeringDriftFactor(float v) => steeringDriftFactor = v;
    public float GetHumanError() => humanError;
    public void SetHumanError(float v) => humanError = v;
    public float GetFullAccelMaring() => fullAccelMaring;
    public void SetFullAccelMaring(float v) => fullAccelMaring = v;
    public void SetSideMargin(float v) => sideMargin = v;

    /// <summary>Slot 0 is on the start line, each next slot one spacing behind.</summary>
    internal void PlaceOnGrid(int slot)
    {
        var race = IRDSStatistics.instance;
        if (race != null) { laps = race.laps; lapLength = race.lapLength; }
        distance = -slot * (race != null ? race.gridSpacing : 8f);
        raceTime = lapStart = fastestLap = 0f;
        lapsDone = finishOrder = 0;
        endRace = false;
        racePosition = slot + 1;
        Place();
    }

    /// <summary>One physics step of the race; true when the car has just finished.</summary>
    internal bool Step(float dt, float lapLength, int laps)
    {
        if (endRace) return false;
        this.lapLength = lapLength;
        this.laps = laps;

        float throttle = autoThrottle ? 1f : 0f, brake = 0f;
        var input = GetCarInputs();
        if (input != null)
        {
            if (autoThrottle) input.setThrottleInput(1f);
            if (autoBrake) input.setBrakeInput(0f);
            throttle = input.throttleInput;
            brake = input.brakeInput;
        }

        raceTime += dt;
        distance += GetMaxSpeed() * Mathf.Clamp01(throttle) * (1f - Mathf.Clamp01(brake)) * dt;

        int lapsNow = distance < 0 ? 0 : Mathf.FloorToInt(distance / lapLength);
        while (lapsDone < lapsNow && lapsDone < laps)
        {
            float lap = raceTime - lapStart;
            if (fastestLap == 0f || lap < fastestLap) fastestLap = lap;
            lapStart = raceTime;
            lapsDone++;
        }
        Place();

        if (distance < laps * lapLength) return false;
        endRace = true;
        return true;
    }

    // The lap is a circle of lapLength around the start line.
    void Place()
    {
        float radius = lapLength / (2f * Mathf.PI);
        float angle = distance / radius;
        transform.position = new Vector3(radius * Mathf.Sin(angle), transform.position.y, radius * (1f - Mathf.Cos(angle)));
    }
}
