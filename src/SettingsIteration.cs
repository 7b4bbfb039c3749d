/*
 * Runs a grid sweep of AI, drivetrain, tyre and aerodynamic settings, one combination per game
 * load, and appends each run's settings and result to a CSV file as one row. Start works out how
 * many combinations exist from maxIndexList. StartIteration, called with the spawned car, collects
 * its components and hands off to SetValues. SetValues decodes the shared run counter index into
 * one value per swept parameter through GetIterationIndex and AddNumber. While running, Update
 * calls OffTrackTest, which tracks the car against the centre, left and right waypoint lines and
 * ends the run with LapEnd(0) when it judges the car off the track; LapEnd and WriteValues record
 * the row, advance index, then reload the game for the next combination or quit after the last.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingsIteration : MonoBehaviour {

    //Store references to car and waypoints for reference
    private IRDSDrivetrain drivetrain;
    private Rigidbody rb;
    /// <summary>
    /// Assigned by SetValues; OffTrackTest, Update and WriteValues all read the car through this
    /// reference.
    /// </summary>
    public IRDSCarControllerAI carAI;
    public IRDSCheckPoints[] checkpoints;
    private IRDSNavigateTWaypoints waypoints;
    private IRDSCarControllInput input;
    private IRDSWing[] wings;
    private IRDSAerodynamicResistance aero;
    public IRDSStatistics stats;
    //Main input param for offtrack test
    public bool offTrackTest = true;
    /// <summary>
    /// Child i of trackCenter is paired with element i of the navigation component's waypointsLeft
    /// and waypointsRight lists, so all three must share the same indexing.
    /// </summary>
    public Transform trackCenter;
    public Transform trackLeft;
    public Transform trackRight;
    private List<Transform> waypointsLeft;
    private List<Transform> waypointsRight;
    private int temp;

    //Variables
    private Vector3 leftDistance, centerDistance, prevCenterDistance, rightDistance;
    private Transform carCenter, nextLeft, left, prevLeft, nextRight, right, prevRight, nextCenter, center, prevCenter;
    private Vector3 centerVector, prevCenterVector;
    private float carAngle1, carAngle2, prevCarAngle1, prevCarAngle2;
    public GameObject markerPrefab;

    //Indexing with settings iteration
    public int waypointIndex = 1;
    private int nextWaypointIndex, fileNumber = 1;
    private LineRenderer line;
    /// <summary>
    /// Six marker instances that follow the current and next waypoint on each line, so the tracked
    /// positions can be seen in the scene.
    /// </summary>
    private Transform nextCenterMarker, nextLeftMarker, nextRightMarker, centerMarker, leftMarker,rightMarker;

    public enum TestStats {AggressivenessOnBrake, SpeedSteeringFactor, Lookahead_factor, LookAheadConst, CorneringSpeedFactor, OvertakeFactor, OvertakeOffsetIncrementMax, backToLineIncrement, SteeringDriftFactor, MaxDriftAngle, HumanError, FullAccelMaring, SideMargin, offTrackThrottleMulpilier, TireGrip, FinalDriveRatio, MaxRPM, MaxTorque, MaxPower, BrakeTorque, ShiftUp, ShiftDown, WingArea, AeroZ };
    /// <summary>
    /// statsList, maxIndexList, startValueList and endValueList are parallel: entry k of each gives
    /// one swept parameter, its number of values, and its first and last value. A stat's position
    /// in statsList also sets its digit weight in the run counter.
    /// </summary>
    public List<TestStats> statsList = new List<TestStats>();
    public List<int> maxIndexList = new List<int>();
    public List<float> startValueList = new List<float>();
    public List<float> endValueList = new List<float>();

    /// <summary>
    /// Exclusive upper bound of index: the product of maxIndexList plus startIndex. The field has
    /// to start at 1 because Start multiplies into it.
    /// </summary>
    public int maxIndexCombined = 1;

    //Settings dependent on car object
    private LoadCarFromFile carLoader;
    private IRDSWheel[] wheels;
    private List<float> checkpointTimes = new List<float>();
    public int checkpoint;
    private int lastCheckpoint;
    /// <summary>
    /// First run number, letting a sweep begin partway through the combinations.
    /// </summary>
    public int startIndex;
    /// <summary>
    /// Run counter: it goes up by one per written row, and GetIterationIndex decodes it per
    /// parameter.
    /// </summary>
    public int index; //Index of each parameter
    /// <summary>
    /// Last valid waypoint index before wrapping to 0; it must be below the child count of
    /// trackCenter and below the length of both side lists.
    /// </summary>
    public int maxWaypointIndex;
    public float start;
    private int factor;
    /// <summary>
    /// Zero when the run ended off the track.
    /// </summary>
    private float final; //Lap time
    private CsvFileWriter writer, tempWriter;
    private Draterex.TMRCoreView core;
    private float corneringSpeedFactor;
    //Stats index
    private int iterationIndex, currentWaypoint;
    /// <summary>
    /// Set when CorneringSpeedFactor is swept; it makes Update re-apply that value every frame.
    /// </summary>
    private bool powerTest;

    //Debug settings
    private bool initialized;
    private bool offTrack;


    void Start () {
        //Keeps track of progress
        stats = IRDSStatistics.instance;
        //Find component for running another test
        core = GetComponentInParent<Draterex.TMRCoreView>();

        index = startIndex;
        //Finds the total number of iterations and offsets the iteration by the starting iteration value
        for (int i =0; i < maxIndexList.Count; i++) {
            // Example: maxIndexList of 3, 4 and 2 gives 24 combinations; with startIndex 5 the
            // bound becomes 29, so runs 5 to 28 are written.
            maxIndexCombined *= maxIndexList[i];
        }
        maxIndexCombined += startIndex;

        //Marker is used for showing where the way points are and where they are stored
        nextCenterMarker = Instantiate(markerPrefab).transform;
        nextLeftMarker = Instantiate(markerPrefab).transform;
        nextRightMarker = Instantiate(markerPrefab).transform;
        centerMarker = Instantiate(markerPrefab).transform;
        leftMarker = Instantiate(markerPrefab).transform;
        rightMarker = Instantiate(markerPrefab).transform;

    }
    //Starts after car has been spawned
    public void StartIteration(IRDSCarControllerAI ai) {

        // Fetches the spawned car's loader, body, navigation, aero, input and wing components
        // first, because SetValues and WriteValues use them.
        carLoader = ai.GetComponent<LoadCarFromFile>();
        rb = ai.GetComponent<Rigidbody>();
        waypoints = ai.GetComponent<IRDSNavigateTWaypoints>();
        aero = ai.GetComponent<IRDSAerodynamicResistance>();
        input = ai.GetComponent<IRDSCarControllInput>();
        wings = input.GetWings();
        waypointsLeft = waypoints.waypointsLeft;
        waypointsRight = waypoints.waypointsRight;
        wheels = carLoader.wheels;
        drivetrain = carLoader.drivetrain;
        SetValues(ai);
    }

    void Update () {
        if (initialized) {
            // Off-track tracking runs only while runs remain and offTrackTest is set.
            if (index < maxIndexCombined && offTrackTest) {
                OffTrackTest();
            }
            if (powerTest) { //Allows the wings to be tested properly

                // index does not change within a run, so this recomputes the same cornering value
                // SetValues applied and writes it again each frame.
                iterationIndex = GetIterationIndex(TestStats.CorneringSpeedFactor);
                carAI.SetCorneringSpeedFactor(AddNumber(iterationIndex, statsList.IndexOf(TestStats.CorneringSpeedFactor)));
            }
        }
    }

    public void OffTrackTest() {
        // Read on every call, since all distances and angles below are measured from the car's
        // centre.
        carCenter = carAI.GetCenter();

        // Covers the first call and the first call after an off-track reset: the current, next and
        // previous waypoints are seeded around waypointIndex on all three lines.
        if (center == null) {
            center = trackCenter.GetChild(waypointIndex);
            nextCenter = trackCenter.GetChild(waypointIndex + 1);
            prevCenter = trackCenter.GetChild(waypointIndex - 1);

            centerVector = nextCenter.position - center.position;

            left = waypointsLeft[waypointIndex];
            nextLeft = waypointsLeft[waypointIndex + 1];
            prevLeft = waypointsLeft[waypointIndex - 1];

            right = waypointsRight[waypointIndex];
            nextRight = waypointsRight[waypointIndex + 1];
            prevRight = waypointsRight[waypointIndex - 1];
        }
        //Keep waypoint ahead of car by at least the distance between two waypoint
        if (Vector3.Distance(carCenter.position, nextCenter.position) < Vector3.Distance(carCenter.position, center.position) || Vector3.Distance(carCenter.position, nextLeft.position) < Vector3.Distance(carCenter.position, left.position) || Vector3.Distance(carCenter.position, nextRight.position) < Vector3.Distance(carCenter.position, right.position)) {
            //increment waypointIndex
            if (waypointIndex < maxWaypointIndex) {
                // Reached when the car is nearer the next waypoint than the current one on any of
                // the three lines, so the index moves at most one step per frame. At
                // maxWaypointIndex it wraps, e.g. with a maximum of 49 it goes 48, 49, 0.
                waypointIndex++;
            } else {
                waypointIndex = 0;
            }
            nextWaypointIndex = waypointIndex + 1;
            // Next index wraps to 0 only after passing maxWaypointIndex, as the current index does.
            if (nextWaypointIndex > maxWaypointIndex) {
                nextWaypointIndex = 0;
            }
            // The old current waypoint and segment become the previous ones before being replaced,
            // which keeps prev one step behind for the second off-track check.
            prevCenter = center;
            center = trackCenter.GetChild(waypointIndex);
            nextCenter = trackCenter.GetChild(nextWaypointIndex);

            prevCenterVector = centerVector;
            centerVector = nextCenter.position - center.position;

            prevLeft = left;
            left = waypointsLeft[waypointIndex];
            nextLeft = waypointsLeft[nextWaypointIndex];

            prevRight = right;
            right = waypointsRight[waypointIndex];
            nextRight = waypointsRight[nextWaypointIndex];

            // Markers move only when the waypoints advance.
            nextCenterMarker.transform.position = nextCenter.position;
            nextLeftMarker.transform.position = nextLeft.position;
            nextRightMarker.transform.position = nextRight.position;
            centerMarker.transform.position = center.position;
            leftMarker.transform.position = left.position;
            rightMarker.transform.position = right.position;

        }

        //Calc distance between waypoints on either side of track and the car
        leftDistance = left.position - carCenter.position;
        rightDistance = right.position - carCenter.position;

        //Project the postion of the car onto the center waypoint matrix
        centerDistance = center.position + Vector3.Project(carCenter.position - center.position, centerVector);

        //Figure out the angle between the car and the next left/right waypoint and the projection distance of the 
        //center waypoints and the car
        carAngle1 = Vector3.Angle(nextLeft.position - carCenter.position, centerDistance - carCenter.position);
        carAngle2 = Vector3.Angle(nextRight.position - carCenter.position, centerDistance - carCenter.position);


        // The angle at the car between a next side waypoint and the car's projection onto the
        // centre segment is under 90 degrees when that waypoint lies toward the centre line. When
        // both the next left and the next right point do, the car is sideways outside both, which
        // this code treats as possibly off track.
        if (carAngle1 < 90 && carAngle2 < 90) {//possible off track

            // Repeats the test against the previous centre segment, using the current side
            // waypoints; the run ends only if both segments agree.
            prevCenterDistance = prevCenter.position + Vector3.Project(carCenter.position - prevCenter.position, prevCenterVector);

            prevCarAngle1 = Vector3.Angle(left.position - carCenter.position, prevCenterDistance - carCenter.position);
            prevCarAngle2 = Vector3.Angle(right.position - carCenter.position, prevCenterDistance - carCenter.position);

            if (prevCarAngle1 < 90 && prevCarAngle2 < 90) {
                Debug.Log("Car is off the track");
                // Setting waypointIndex back to 1 and center to null makes the next OffTrackTest
                // call reseed the waypoints from scratch.
                waypointIndex = 1;
                center = null;
                // An off-track run is recorded with a lap time of 0.
                LapEnd(0);
            }
        }
    }

    public void AddCheckpoint(float time) { //Add time between checkpoint to list
        Debug.Log(time);
        checkpointTimes.Add(time);
    }

    public void LapEnd(float lapTime) {
        // Stores the lap time for the lap-time column. WriteValues then advances index and reloads
        // or quits, so this call ends the run.
        final = lapTime;

        WriteValues();
    }

    /// <summary>
    /// Applies one value per parameter in statsList. Parameters not listed keep whatever the car
    /// already has, and their current values still appear in the CSV row.
    /// </summary>
    public void SetValues(IRDSCarControllerAI ai) { //Set values and write to csv file
        carAI = ai;
        corneringSpeedFactor = carAI.GetCorneringSpeedFactor();
        if (!initialized) {

            initialized = true;
        }
        if (statsList.Contains(TestStats.AggressivenessOnBrake)) {

            // Every branch follows the same pattern: decode this stat's digit of the current
            // combination, then map it linearly onto its start/end range with AddNumber, using the
            // stat's list position.
            iterationIndex = GetIterationIndex(TestStats.AggressivenessOnBrake);
            carAI.SetAggressivenessOnBrake(AddNumber(iterationIndex, statsList.IndexOf(TestStats.AggressivenessOnBrake)));

        }
        if (statsList.Contains(TestStats.SpeedSteeringFactor)) {

            iterationIndex = GetIterationIndex(TestStats.SpeedSteeringFactor);
            carAI.SetSpeedSteeringFactor(AddNumber(iterationIndex, statsList.IndexOf(TestStats.SpeedSteeringFactor)));
        }
        if (statsList.Contains(TestStats.Lookahead_factor)) {

            iterationIndex = GetIterationIndex(TestStats.Lookahead_factor);
            carAI.SetLookahead_factor(AddNumber(iterationIndex, statsList.IndexOf(TestStats.Lookahead_factor)));

        }
        if (statsList.Contains(TestStats.LookAheadConst)) {

            iterationIndex = GetIterationIndex(TestStats.LookAheadConst);
            carAI.LookAheadConst = AddNumber(iterationIndex, statsList.IndexOf(TestStats.LookAheadConst));
        }
        if (statsList.Contains(TestStats.CorneringSpeedFactor)) {

            iterationIndex = GetIterationIndex(TestStats.CorneringSpeedFactor);
            carAI.SetCorneringSpeedFactor(AddNumber(iterationIndex, statsList.IndexOf(TestStats.CorneringSpeedFactor)));
            // Tells Update to keep re-applying this value.
            powerTest = true;
        }
        if (statsList.Contains(TestStats.OvertakeFactor)) {

            iterationIndex = GetIterationIndex(TestStats.OvertakeFactor);
            carAI.SetOvertakeFactor(AddNumber(iterationIndex, statsList.IndexOf(TestStats.OvertakeFactor)));
        }
        if (statsList.Contains(TestStats.OvertakeOffsetIncrementMax)) {

            iterationIndex = GetIterationIndex(TestStats.OvertakeOffsetIncrementMax);
            carAI.SetOvertakeOffsetIncrementMax(AddNumber(iterationIndex, statsList.IndexOf(TestStats.OvertakeOffsetIncrementMax)));
        }
        if (statsList.Contains(TestStats.backToLineIncrement)) {

            iterationIndex = GetIterationIndex(TestStats.backToLineIncrement);
            carAI.backToLineIncrement = AddNumber(iterationIndex, statsList.IndexOf(TestStats.backToLineIncrement));
        }

        if (statsList.Contains(TestStats.SteeringDriftFactor)) {

            iterationIndex = GetIterationIndex(TestStats.SteeringDriftFactor);
            carAI.SetSteeringDriftFactor(AddNumber(iterationIndex, statsList.IndexOf(TestStats.SteeringDriftFactor)));
        }
        if (statsList.Contains(TestStats.HumanError)) {

            iterationIndex = GetIterationIndex(TestStats.HumanError);
            carAI.SetHumanError(AddNumber(iterationIndex, statsList.IndexOf(TestStats.HumanError)));
        }
        if (statsList.Contains(TestStats.FullAccelMaring)) {

            iterationIndex = GetIterationIndex(TestStats.FullAccelMaring);
            carAI.SetFullAccelMaring(AddNumber(iterationIndex, statsList.IndexOf(TestStats.FullAccelMaring)));
        }
        if (statsList.Contains(TestStats.SideMargin)) {

            iterationIndex = GetIterationIndex(TestStats.SideMargin);
            carAI.SetSideMargin(AddNumber(iterationIndex, statsList.IndexOf(TestStats.SideMargin)));
        }
        if (statsList.Contains(TestStats.offTrackThrottleMulpilier)) {

            iterationIndex = GetIterationIndex(TestStats.offTrackThrottleMulpilier);
            carAI.offTrackThrottleMulpilier = AddNumber(iterationIndex, statsList.IndexOf(TestStats.offTrackThrottleMulpilier));
        }

        if (statsList.Contains(TestStats.MaxPower)) {

            iterationIndex = GetIterationIndex(TestStats.MaxPower);
            print(drivetrain.GetMaxPower());
            drivetrain.SetMaxPower(AddNumber(iterationIndex, statsList.IndexOf(TestStats.MaxPower)));
            print(drivetrain.GetMaxPower());
        }
        if (statsList.Contains(TestStats.MaxRPM)) {

            iterationIndex = GetIterationIndex(TestStats.MaxRPM);
            drivetrain.SetMaxRPM(AddNumber(iterationIndex, statsList.IndexOf(TestStats.MaxRPM)));
            // The rev limiter is kept 5% above the new maximum RPM, e.g. 8000 gives 8400.
            drivetrain.revLimiterRPM = drivetrain.GetMaxRPM() * 1.05f;
        }
        if (statsList.Contains(TestStats.MaxTorque)) {

            iterationIndex = GetIterationIndex(TestStats.MaxTorque);
            print(drivetrain.GetMaxTorque());
            drivetrain.SetMaxTorque(AddNumber(iterationIndex, statsList.IndexOf(TestStats.MaxTorque)));
            print(drivetrain.GetMaxTorque());
        }
        if (statsList.Contains(TestStats.FinalDriveRatio)) {

            iterationIndex = GetIterationIndex(TestStats.FinalDriveRatio);
            drivetrain.SetFinalDriveRatio(AddNumber(iterationIndex, statsList.IndexOf(TestStats.FinalDriveRatio)));
        }
        if (statsList.Contains(TestStats.TireGrip)) {

            iterationIndex = GetIterationIndex(TestStats.TireGrip);
            // Every wheel gets the same grip, which is why WriteValues records only the first
            // wheel's grip.
            for (int i = 0; i < wheels.Length; i++) {
                wheels[i].SetGrip(AddNumber(iterationIndex, statsList.IndexOf(TestStats.TireGrip)));
            }
        }
        if (statsList.Contains(TestStats.BrakeTorque)) {

            iterationIndex = GetIterationIndex(TestStats.BrakeTorque);
            for (int i = 0; i < wheels.Length; i++) {
                wheels[i].SetBrakeFrictionTorque(AddNumber(iterationIndex, statsList.IndexOf(TestStats.BrakeTorque)));
            }
        }
        if (statsList.Contains(TestStats.ShiftUp)) {

            iterationIndex = GetIterationIndex(TestStats.ShiftUp);
            drivetrain.shiftUpRpmPercent = AddNumber(iterationIndex, statsList.IndexOf(TestStats.ShiftUp));

        }
        if (statsList.Contains(TestStats.ShiftDown)) {

            iterationIndex = GetIterationIndex(TestStats.ShiftDown);
            drivetrain.shiftDownRpmPercent = AddNumber(iterationIndex, statsList.IndexOf(TestStats.ShiftDown));
        }
        if (statsList.Contains(TestStats.WingArea)) {

            iterationIndex = GetIterationIndex(TestStats.WingArea);
            wings[0].area = AddNumber(iterationIndex, statsList.IndexOf(TestStats.WingArea));
            // The second wing copies the first wing's area; this needs GetWings to have returned
            // at least two wings.
            wings[1].area = wings[0].area;
        }

        if (statsList.Contains(TestStats.AeroZ)) {

            iterationIndex = GetIterationIndex(TestStats.AeroZ);
            // The swept value goes into z, and the x and y coefficients are set to 0.
            aero.SetCoefficients(new Vector3(0, 0, AddNumber(iterationIndex, statsList.IndexOf(TestStats.AeroZ))));
        }




    }

    //Figures out which stats index 
    private int GetIterationIndex(TestStats testStat) {
        // Treats index as a mixed-radix number whose digit k has base maxIndexList[k]: divide by
        // the bases of all earlier stats, take the remainder by this stat's base, then floor.
        // Example with bases 3 and 4 and index 7: the first stat gets 7 % 3 = 1; the second gets 7
        // / 3 = 2.33, then 2.33 % 4 = 2.33, floored to 2.
        float temp = index;

        if (statsList.IndexOf(testStat) != 0) {

            for (int i = 0; i < statsList.IndexOf(testStat); i++) {
                // Float division keeps the fraction, but flooring after the remainder gives the
                // same digit integer division would, because the bases are whole numbers.
                temp /= maxIndexList[i];
            }



        }
        temp %= maxIndexList[statsList.IndexOf(testStat)];
        return Mathf.FloorToInt(temp);
    }

    public void WriteValues() {
        // The name joins Tests/AISettings_ with the current year, month and day and with each
        // swept stat's name, so runs of the same sweep on the same day share one file.
        string fileName = Application.dataPath + "/Tests/AISettings_" + System.DateTime.Today.Year + "_" + System.DateTime.Today.Month + "_" + System.DateTime.Today.Day; //File name
        for (int i = 0; i < statsList.Count; i++) {
            fileName += "_" + statsList[i];
        }
        fileName += ".csv";

        try {
            // A StreamWriter opened with append set to true adds to an existing file, or creates
            // it if it is absent.
            writer = new CsvFileWriter(new System.IO.StreamWriter(fileName, true).BaseStream);//Appends to file
        } catch (System.IO.FileNotFoundException) {
            writer = new CsvFileWriter(fileName); //Makes new file
        }

        Debug.Log(fileName);
        // The using block disposes the writer, closing the file before the game is reloaded or
        // quits.
        using (CsvFileWriter csvWriter = writer) { //Writes values in a list, making sure the correct values are in the correct position
            List<string> row = new List<string>();
            // Columns come in a fixed order whatever statsList holds, starting with the run number
            // before it is incremented, so every file shares one 24-column layout.
            row.Add(index.ToString());
            row.Add(carAI.GetAggressivenessOnBrake().ToString());
            row.Add(carAI.GetSpeedSteeringFactor().ToString());
            row.Add(carAI.GetLookahead_factor().ToString());
            row.Add(carAI.LookAheadConst.ToString());
            row.Add(carAI.GetCorneringSpeedFactor().ToString());
            row.Add(carAI.GetOvertakeFactor().ToString());
            row.Add(carAI.GetOvertakeOffsetIncrementMax().ToString());
            row.Add(carAI.backToLineIncrement.ToString());
            row.Add(carAI.GetHumanError().ToString());
            row.Add(carAI.GetFullAccelMaring().ToString());
            row.Add(carAI.offTrackThrottleMulpilier.ToString());
            row.Add(drivetrain.GetMaxRPM().ToString());
            row.Add(drivetrain.GetMaxTorque().ToString());
            row.Add(drivetrain.GetMaxPower().ToString());
            row.Add(drivetrain.GetFinalDriveRatio().ToString());
            row.Add(wheels[0].GetGrip().ToString());
            row.Add(drivetrain.shiftUpRpmPercent.ToString());
            row.Add(drivetrain.shiftDownRpmPercent.ToString());
            // Lap time from LapEnd; 0 for an off-track run.
            row.Add(final.ToString());
            row.Add(stats.GetCarPosition(carAI).ToString());
            row.Add(wings[0].area.ToString());
            row.Add(aero.GetCoefficients().z.ToString());
            row.Add(rb.mass.ToString());

            writer.WriteRow(row); //Add values to CSV file
            // The counter advances once per written row.
            index++;
        }
        Debug.Log(index + "/" + maxIndexCombined);

        //After values are written to information is reset so new tests can occur for avoiding restarting the game
        if (index < maxIndexCombined) {

            core.ExecuteReloadGame(); //Reload game so settings can be changed for different tests
        } else {
            // After the last combination the application quits; the Unity editor ignores
            // Application.Quit.
            Application.Quit();
        }


    }

    //Function are used for level manipulation for re-running the game with different values
    public float AddNumber(int iteration, int k) {

        // Steps evenly from start to end across maxIndexList[k] values. Example: start 0.5, end
        // 1.5 and 5 values give a step of 0.25, so iteration 2 yields 1.0. With one value the
        // divisor is clamped to 1 and the iteration is 0, giving the start value.
        return startValueList[k] + ((endValueList[k] - startValueList[k]) / (Mathf.Clamp(maxIndexList[k] - 1, 1, 100000))) * iteration;
    }

    public float MultiplyNumber(int iteration, float addition, float start) {
        // Adds addition raised to the power iteration to start, e.g. start 1, addition 2 and
        // iteration 3 give 9.
        return start + Mathf.Pow(addition, iteration);
    }








}
