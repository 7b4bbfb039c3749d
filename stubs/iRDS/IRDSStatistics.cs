// Stand-in for iRDS's IRDSStatistics, the race manager (plain, no physics): holds the drivers, runs
// the countdown, then each physics step moves every car along the lap, counts laps and positions and
// fires onRaceStart, onPositionChanged and onRaceEnd.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IRDSStatistics : MonoBehaviour
{
    public static IRDSStatistics instance;

    public int laps = 1;
    public float lapLength = 500f;
    public float gridSpacing = 8f;
    public float countdown = 3f;

    public Action onRaceStart;

    readonly List<IRDSCarControllerAI> drivers = new List<IRDSCarControllerAI>();
    float countdownLeft;
    bool counting, racing;
    int finishers;

    void Awake()
    {
        instance = this;
        foreach (var car in FindObjectsOfType<IRDSCarControllerAI>()) Register(car);
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    internal void Register(IRDSCarControllerAI car)
    {
        if (drivers.Contains(car)) return;
        drivers.Add(car);
        car.PlaceOnGrid(drivers.Count - 1);
    }

    /// <summary>A new list each call: the caller may clear it.</summary>
    public List<IRDSCarControllerAI> GetAllDriversList() => new List<IRDSCarControllerAI>(drivers);

    public IRDSCarControllerAI[] GetAllDrivers() => drivers.ToArray();

    public int GetCarPosition(IRDSCarControllerAI car) => car.racePosition;

    /// <summary>Starts the countdown; the race runs when it ends.</summary>
    public void StartTheRace()
    {
        countdownLeft = countdown;
        counting = true;
    }

    /// <summary>Back to the grid, before the countdown.</summary>
    internal void ResetRace()
    {
        counting = racing = false;
        finishers = 0;
        for (int i = 0; i < drivers.Count; i++) drivers[i].PlaceOnGrid(i);
    }

    void FixedUpdate()
    {
        if (counting)
        {
            countdownLeft -= Time.fixedDeltaTime;
            if (countdownLeft > 0) return;
            counting = false;
            racing = true;
            onRaceStart?.Invoke();
            return;
        }
        if (!racing) return;

        var finished = new List<IRDSCarControllerAI>();
        foreach (var car in drivers)
            if (car.Step(Time.fixedDeltaTime, lapLength, laps))
            {
                car.finishOrder = ++finishers;
                finished.Add(car);
            }

        var order = drivers.OrderByDescending(c => c.GetEndRace())
            .ThenBy(c => c.GetEndRace() ? c.finishOrder : 0)
            .ThenByDescending(c => c.distance).ToList();
        var changed = new List<IRDSCarControllerAI>();
        for (int i = 0; i < order.Count; i++)
        {
            if (order[i].racePosition == i + 1) continue;
            order[i].racePosition = i + 1;
            changed.Add(order[i]);
        }
        foreach (var car in changed) car.onPositionChanged?.Invoke();
        foreach (var car in finished) car.onRaceEnd?.Invoke();
    }
}
