// Stand-in for iRDS's IRDSPlaceCars (plain): puts the cars back on the grid for a restart.
using UnityEngine;

public class IRDSPlaceCars : MonoBehaviour
{
    public static IRDSPlaceCars instance;

    void Awake() { instance = this; }

    void OnDestroy() { if (instance == this) instance = null; }

    public void RestartRaceAutoPositionCarsOnGrid()
    {
        if (IRDSStatistics.instance != null) IRDSStatistics.instance.ResetRace();
    }
}
