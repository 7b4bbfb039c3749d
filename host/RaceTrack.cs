using System.IO;
using Draterex;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The race itself in the race scene: the iRDS manager (Race/IRDS, one lap), the camera, the
    /// cars under Race/Cars (the player's car "Player" last on the grid, then three rivals ahead of
    /// it, each with its iRDS parts, CarStatSystem, LoadCarFromFile, SpeedBoost, CarSkills,
    /// SkillEffect and the AISettingsChanger of a tuning scene) and the TMRCore view with its SettingsIteration (Race/TMRCore/Iteration).
    /// </summary>
    public static class RaceTrack
    {
        /// <summary>Drivers in grid order, with their engine power: the rivals' differ.</summary>
        public static readonly (string Driver, float Power)[] Cars =
            { ("Rival 1", 200f), ("Rival 2", 215f), ("Rival 3", 230f), ("Player", 250f) };

        /// <summary>Builds the track under the race root; returns the TMRCore view.</summary>
        public static TMRCoreView Build(GameObject root, GameObject core)
        {
            var irds = SceneParts.Child(root, "IRDS");
            var race = irds.AddComponent<IRDSStatistics>();
            race.laps = 1;
            race.lapLength = 500f;
            irds.AddComponent<IRDSPlaceCars>();
            SceneParts.Add<IRDSCarCamera>(root, "Camera");

            var cars = SceneParts.Child(root, "Cars");
            foreach (var (driver, power) in Cars) Car(cars, driver, power);

            var view = core.AddComponent<TMRCoreView>();
            Iteration(core, view);
            return view;
        }

        /// <summary>
        /// The race's buttons, as wired in the editor: the pre-race start button also sets up and
        /// starts the game, the HUD's pause button (its back button) pauses it, the Pause menu's back
        /// button resumes it and its restart button reloads the race; the Results menu's continue
        /// button leaves the race.
        /// </summary>
        public static void Wire(GameObject root, TMRCoreView view)
        {
            var start = root.transform.Find("Consumables/StartButton").GetComponent<UnityEngine.UI.Button>();
            start.onClick.AddListener(view.ExecuteSetupGame);
            start.onClick.AddListener(view.ExecuteStartGame);
            root.transform.Find("HUD/BackButton").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(view.ExecutePauseGame);
            var pause = root.transform.Find("Pause").gameObject;
            pause.transform.Find("BackButton").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(view.ExecuteUnpauseGame);
            SceneParts.Button(pause, "RestartButton").onClick.AddListener(view.ExecuteReloadGame);
            SceneParts.Button(root.transform.Find("Results").gameObject, "ContinueButton").onClick.AddListener(view.ExecuteQuitRace);
        }

        private static void Car(GameObject parent, string driver, float power)
        {
            var car = SceneParts.Child(parent, driver);
            car.AddComponent<Rigidbody>().mass = 1200f;
            car.AddComponent<IRDSCarControllInput>();
            car.AddComponent<IRDSDrivetrain>().maxPower = power;
            car.AddComponent<IRDSAerodynamicResistance>();
            car.AddComponent<IRDSNavigateTWaypoints>();
            for (int i = 0; i < 4; i++) SceneParts.Add<IRDSWheel>(car, "Wheel" + i);
            for (int i = 0; i < 2; i++) SceneParts.Add<IRDSWing>(car, "Wing" + i);

            // The stats of levels 1..5 (time = level - 1).
            var stats = car.AddComponent<CarStatSystem>();
            stats.curveAero = AnimationCurve.Linear(0, 0.35f, 4, 0.25f);
            stats.curveMass = AnimationCurve.Linear(0, 1200f, 4, 1000f);
            stats.curveTorque = AnimationCurve.Linear(0, 350f, 4, 550f);
            stats.curveGrip = AnimationCurve.Linear(0, 1f, 4, 1.4f);

            car.AddComponent<LoadCarFromFile>();
            var boost = car.AddComponent<SpeedBoost>();
            boost.defaultDuration = 100f;
            boost.defaultPower = 9000f;
            boost.defaultRatio = 1.5f;
            var skills = car.AddComponent<CarSkills>();
            skills.overtakeDuration = 100f;
            skills.slowDuration = 100f;
            skills.overtake = 2f;
            SceneParts.Fill(SceneParts.Add<SkillEffect>(car, "Effects"));

            car.AddComponent<IRDSCarControllerAI>().driverName = driver;
            car.AddComponent<AISettingsChanger>();
        }

        /// <summary>
        /// The AI settings sweep that iterationTesting runs: the player's overtake factor from 1 to
        /// 2 in three runs, one lap each, without the off-track test.
        /// </summary>
        private static void Iteration(GameObject core, TMRCoreView view)
        {
            // The project's Tests folder under the data path, which the sweep writes its CSV files to.
            Directory.CreateDirectory(Path.Combine(Application.dataPath, "Tests"));
            var iteration = SceneParts.Child(core, "Iteration").AddComponent<SettingsIteration>();
            iteration.offTrackTest = false;
            var marker = SceneParts.Child(core, "Marker");
            marker.SetActive(false);
            iteration.markerPrefab = marker;
            iteration.statsList.Add(SettingsIteration.TestStats.OvertakeFactor);
            iteration.maxIndexList.Add(3);
            iteration.startValueList.Add(1f);
            iteration.endValueList.Add(2f);
            view.iterator = iteration;
        }
    }
}
