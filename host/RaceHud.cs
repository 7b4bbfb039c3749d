using System.Collections.Generic;
using System.Reflection;
using Draterex;
using ParticlePlayground;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The race scene's HUD and scene objects: the throttle button (Race/Controls); on Race/HUD the
    /// skill buttons, the skill meter and the standings board (a label per racer); the racer
    /// markers (Race/Markers, pool "UI" holding "RacerMarker"); on Race/Results the lap-time list;
    /// the player's car's throttle override and a body collider (layer 13) on every car; an
    /// off-track trigger, a water trigger with splash, the game and tracking cameras, and the
    /// scene-effect objects.
    /// </summary>
    public static class RaceHud
    {
        /// <summary>The layer of the cars' bodies, that the respawn and splash triggers react to.</summary>
        public const int CarLayer = 13;

        public static void Build(GameObject raceRoot)
        {
            Cameras(raceRoot);
            Throttle(raceRoot);
            var hud = SceneParts.FindOrChild(raceRoot, "HUD");
            Skills(hud);
            SkillMeter(hud);
            Standings(hud);
            Markers(raceRoot);
            LapTimes(SceneParts.FindOrChild(raceRoot, "Results"));

            Cars(raceRoot);
            Triggers(raceRoot);
            Scenery(raceRoot);
        }


        /// <summary>
        /// Race/Controls/ThrottleButton, on a canvas of its own so that the player can hold it from
        /// the start (the HUD opens when the countdown ends).
        /// </summary>
        private static void Throttle(GameObject raceRoot)
        {
            var controls = SceneParts.Child(raceRoot, "Controls");
            controls.AddComponent<Canvas>();
            var button = SceneParts.Button(controls, "ThrottleButton");
            var throttle = button.gameObject.AddComponent<ThrottleButton>();
            throttle.throttleButton = button;
            throttle.throttleValue = 1f;
        }

        private static void Skills(GameObject hud)
        {
            var skills = SceneParts.Add<PlayerSkillsUI>(hud, "Skills");
            SceneParts.Button(skills.gameObject, "BoostButton").onClick.AddListener(skills.TryBoost);
            SceneParts.Button(skills.gameObject, "OvertakeButton").onClick.AddListener(skills.TryOvertake);
            SceneParts.Button(skills.gameObject, "SlowButton").onClick.AddListener(skills.TrySlow);
        }

        private static void SkillMeter(GameObject hud)
        {
            var meter = SceneParts.Add<Slider>(hud, "SkillMeter");
            meter.maxValue = 100f;
            meter.gameObject.AddComponent<SkillMeterView>().meter = meter;
        }

        /// <summary>
        /// Four labels (rank and name texts), 40 units apart; the board's model is the racer list
        /// "RacerList" that the race fills. The labels exist before the board wakes.
        /// </summary>
        private static void Standings(GameObject hud)
        {
            var board = SceneParts.Child(hud, "Standings");
            for (int i = 0; i < 4; i++)
            {
                var label = SceneParts.Add<RectTransform>(board, "Racer" + (i + 1));
                label.anchoredPosition = new Vector2(0f, -40f * i);
                SceneParts.Text(label.gameObject, "Rank", (i + 1).ToString());
                SceneParts.Text(label.gameObject, "Name");
            }
            var standings = board.AddComponent<UpdateRacers>();
            standings.Identifier = "RacerList";
            standings.tweenType = LeanTweenType.easeInOutCubic;
        }

        /// <summary>The markers (after the main camera, which they follow), and the pool "UI" whose "RacerMarker" is a name text anchored at the centre.</summary>
        private static void Markers(GameObject raceRoot)
        {
            var prefab = FrameLoop.MakePrefab(new GameObject("RacerMarker"));
            prefab.AddComponent<RectTransform>().sizeDelta = new Vector2(100f, 50f);
            SceneParts.Text(prefab, "Name");

            // Named "UI", the pool's name when it wakes.
            var pool = SceneParts.Add<SpawnPool>(SceneParts.Child(raceRoot, "Pools"), "UI");
            pool.prefabs.Add(prefab.transform);

            // A canvas of its own: the markers come with the race's racers, before the HUD opens.
            var markers = SceneParts.Add<RectTransform>(raceRoot, "Markers").gameObject;
            markers.AddComponent<Canvas>();
            markers.AddComponent<RacerIndicators>();
        }

        /// <summary>Race/Results/LapTimes: a row per result (Place, Name, Time) under Rows.</summary>
        private static void LapTimes(GameObject results)
        {
            var row = FrameLoop.MakePrefab(new GameObject("Row"));
            SceneParts.Text(row, "Place");
            SceneParts.Text(row, "Name");
            SceneParts.Text(row, "Time");

            var view = SceneParts.Add<LapTimeView>(results, "LapTimes");
            view.rowPrefab = row;
            view.rows = SceneParts.Child(view.gameObject, "Rows").transform;
        }

        /// <summary>
        /// Every car gets a body collider on the car layer; the player's car (driver "Player") gets
        /// the throttle override, handing on to its AI and inputs, automatic until the race says
        /// otherwise.
        /// </summary>
        private static void Cars(GameObject raceRoot)
        {
            foreach (var car in raceRoot.GetComponentsInChildren<IRDSCarControllerAI>(true))
            {
                var body = SceneParts.Add<Collider>(car.gameObject, "Body");
                body.transform.localPosition = Vector3.zero;
                body.gameObject.layer = CarLayer;
                if (car.GetDriverName() != "Player") continue;

                var speed = car.gameObject.AddComponent<SpeedOverride>();
                speed.carAI = car;
                speed.carInput = car.GetCarInputs();
                speed.autoThrottle = speed.autoBrake = speed.autoSteer = true;
                car.gameObject.AddComponent<RacerThrottle>();
            }
        }

        /// <summary>
        /// Race/OffTrack beside the lap (a car that gets there is put back after 1 s) and
        /// Race/Water on the lap, a few metres after the start line (a car going through splashes).
        /// </summary>
        private static void Triggers(GameObject raceRoot)
        {
            var offTrack = SceneParts.Child(raceRoot, "OffTrack");
            offTrack.transform.position = new Vector3(0f, 0f, -40f);
            offTrack.AddComponent<TriggerVolume>().size = new Vector3(20f, 20f, 20f);
            offTrack.AddComponent<CarRespawner>().delay = 1f;

            var water = SceneParts.Child(raceRoot, "Water");
            water.transform.position = new Vector3(30f, 0f, 6f);
            water.AddComponent<TriggerVolume>().size = new Vector3(10f, 20f, 10f);
            var splash = water.AddComponent<WaterSplash>();
            splash.splashParticle = SceneParts.Add<PlaygroundParticlesC>(water, "Splash");
            splash.childParticle = SceneParts.Add<PlaygroundParticlesC>(water, "Droplets");
            splash.dropletColor = Color.white;
        }

        /// <summary>The main camera (also the game camera view) and the tracking camera.</summary>
        private static void Cameras(GameObject raceRoot)
        {
            var game = SceneParts.Child(raceRoot, "GameCamera");
            if (Camera.main == null)
            {
                game.tag = "MainCamera";
                game.AddComponent<Camera>();
            }
            game.transform.position = new Vector3(0f, 30f, -60f);
            var view = game.AddComponent<GameCameraView>();
            view._MaxMoveSpeed = 10f;
            view._MaxTurnSpeed = 90f;

            var tracking = SceneParts.Child(raceRoot, "TrackingCamera");
            tracking.transform.position = new Vector3(0f, 10f, -20f);
            tracking.AddComponent<TrackingCameraView>();
        }

        /// <summary>
        /// Race/Scenery: scrolling water texture, a swinging sign whose tilt is limited, the static
        /// batcher over the scenery and the lightmaps.
        /// </summary>
        private static void Scenery(GameObject raceRoot)
        {
            var scenery = SceneParts.Child(raceRoot, "Scenery");

            var river = SceneParts.Child(scenery, "River");
            river.AddComponent<Renderer>();
            river.AddComponent<ScrollTexture>().offsetChangeRate = new Vector2(0.01f, 0f);

            var sign = SceneParts.Add<TransformLimiter>(scenery, "Sign");
            sign.maxXRot = 30f;
            sign.minXRot = 330f;
            sign.maxZRot = 30f;
            sign.minZRot = 330f;

            var lightmaps = SceneParts.Add<SetLightmapsManually>(scenery, "Lightmaps");

            var settings = SceneParts.Child(raceRoot, "SceneSettings");
            settings.AddComponent<StaticBatcher>().batchParents.Add(scenery);
            settings.AddComponent<loadLightmap>().lightmapables = new[] { lightmaps.gameObject };
            settings.AddComponent<TestOnActivate>();
        }

        /// <summary>
        /// What Unity's physics does for a box trigger: each physics step, a collider (not a
        /// trigger) that has come inside the box sends OnTriggerEnter to the trigger's scripts.
        /// </summary>
        public class TriggerVolume : MonoBehaviour
        {
            public Vector3 size = Vector3.one;

            private readonly HashSet<Collider> inside = new HashSet<Collider>();

            private void FixedUpdate()
            {
                var centre = transform.position;
                foreach (var collider in FindObjectsOfType<Collider>())
                {
                    if (collider.isTrigger || !collider.gameObject.activeInHierarchy) continue;
                    var offset = collider.transform.position - centre;
                    bool isIn = Mathf.Abs(offset.x) <= size.x / 2 && Mathf.Abs(offset.y) <= size.y / 2 && Mathf.Abs(offset.z) <= size.z / 2;
                    if (!isIn)
                    {
                        inside.Remove(collider);
                        continue;
                    }
                    if (!inside.Add(collider)) continue;
                    foreach (var script in GetComponents<MonoBehaviour>())
                    {
                        var enter = script.GetType().GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(Collider) }, null);
                        enter?.Invoke(script, new object[] { collider });
                    }
                }
            }
        }
    }
}
