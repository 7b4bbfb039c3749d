// Stand-in for iRDS's IRDSNavigateTWaypoints (plain): keeps the waypoint data that is copied between cars.
using System.Collections.Generic;
using UnityEngine;

public class IRDSNavigateTWaypoints : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();
    public List<Transform> waypointsLeft = new List<Transform>();
    public List<Transform> waypointsRight = new List<Transform>();
    public List<float> SegmentDistanceFromStart = new List<float>();
    public List<Vector3> RelativeWaypointPositionPrevious = new List<Vector3>();
    public List<float> radiusHill = new List<float>();
    public List<float> radius = new List<float>();
    public int nextTrackPath;
    public int nextTrack;
    public int currentTrack;
    public int managerCurrentWaypointRight;
    public int managerCurrentWaypointLeft;
    public float lapCounterWidth;
    public int currentWaypointsForSpeed;
    public int lastWaypointsForSpeed;

    public void Initialize() { }
}
