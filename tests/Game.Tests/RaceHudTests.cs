/*
 * Drives a simulated game through text commands to check the race scene. Each test builds its own
 * GameWorld and walks it from the garage into the Desert Run pre-race menu with EnterRace. Where a
 * test needs a running race, StartRace also taps start and waits for the core view model to report
 * RaceStarted. Tests then read live scene objects found by hierarchy path, such as car
 * controllers, particle systems, UI texts and rect transforms, along with the TMRCore view model
 * resolved from the world. Cars, cameras and particles advance only with simulated time, so the
 * order of commands and the length of each wait decide what a check sees.
 */
using System.Linq;
using Draterex;
using Host;
using uFrame.Kernel;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using UniRx;
using ParticlePlayground;
using Xunit;

namespace Game.Tests
{
    /// <summary>The race HUD and the race scene's objects: throttle, skills, skill meter, standings, markers, lap times, respawn, cameras and scene effects.</summary>
    public class RaceHudTests
    {
        /// <summary>The race scene of "Desert Run", in its pre-race menu.</summary>
        static GameWorld EnterRace()
        {
            // A new world per call, with waits between the taps so each menu is up before the next
            // tap targets a path inside it.
            var w = new GameWorld();
            w.Do("wait 1");
            w.Do("tap Menu/Garage/RaceButton");
            w.Do("wait 1");
            w.Do("tap Menu/Race Select/Races/Desert Run");
            w.Do("wait 2");
            return w;
        }

        /// <summary>The race, started from the pre-race menu, once the countdown has ended (the HUD is open).</summary>
        static GameWorld StartRace()
        {
            var w = EnterRace();
            var core = Core(w);
            w.Do("tap Race/Consumables/StartButton");
            // RunUntil polls the core's RaceStarted flag with 10 seconds as its limit; the 0.1 s
            // wait after it gives the HUD time to open once the flag is set.
            w.Host.RunUntil(() => core.RaceStarted, 10f);
            w.Do("wait 0.1");
            return w;
        }

        /// <summary>A player command that must reach its object.</summary>
        static void Do(GameWorld w, string command)
        {
            // Unlike the plain w.Do calls in the setup helpers, this checks the output, so a
            // command whose output contains "error:" fails the test instead of passing silently.
            var output = w.Do(command);
            Assert.DoesNotContain("error:", output);
        }

        /// <summary>
        /// The core view model is registered under "TMRCore" and carries the race state read here:
        /// RaceStarted, Racers, Results and the skill meter.
        /// </summary>
        static TMRCoreViewModel Core(GameWorld w) => w.Resolve<TMRCoreViewModel>("TMRCore");

        /// <summary>
        /// Looks an object up by its hierarchy path, then takes its component of type T.
        /// </summary>
        static T Find<T>(string path) where T : Component => PlayerCommands.Find(path).GetComponent<T>();

        /// <summary>
        /// Cars sit under Race/Cars, named by driver, such as "Player" or "Rival 1".
        /// </summary>
        static IRDSCarControllerAI Car(string driver) => Find<IRDSCarControllerAI>("Race/Cars/" + driver);

        /// <summary>How far the car goes in that many seconds.</summary>
        static float Pace(GameWorld w, IRDSCarControllerAI car, float seconds)
        {
            // Distance is the change in GetPosition over the wait, so the car must already be
            // moving when a steady pace is wanted.
            float from = car.GetPosition();
            // Invariant culture writes 0.5 as "0.5", never "0,5", whatever the machine's locale,
            // so the wait command always gets the same text.
            Do(w, "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return car.GetPosition() - from;
        }

        // Jobs

        [Fact]
        public void HoldingTheThrottleButtonDrivesThePlayersCar_ReleasingItStopsIt()
        {
            var w = StartRace();
            var player = Car("Player");
            var speed = player.GetComponent<SpeedOverride>();
            var grid = player.transform.position;
            // Without the throttle the car must stay exactly on its grid spot for a full second
            // after the race has started.
            Do(w, "wait 1");
            Assert.Equal(grid, player.transform.position);

            Do(w, "hold Race/Controls/ThrottleButton");
            // Holding the button sets the car's SpeedOverride throttle to full at once.
            Assert.Equal(1f, speed.throttle);
            // One second of run-up first, so the next one-second pace (40 to 60) is measured at
            // speed.
            Do(w, "wait 1");
            Assert.InRange(Pace(w, player, 1f), 40f, 60f);

            Do(w, "release Race/Controls/ThrottleButton");
            Assert.Equal(0f, speed.throttle);
            // An exact zero over the next second shows that releasing cuts the throttle and the
            // car stops with no roll-on.
            Assert.Equal(0f, Pace(w, player, 1f));
        }

        [Fact]
        public void TappingASkillButton_RunsTheSkillOnThePlayersCar_WithItsParticles_AndCountsIt()
        {
            var w = StartRace();
            var player = Car("Player");
            // SkillEffect on the player's car holds one particle system per skill: speed, slowdown
            // and overtake.
            var effects = player.GetComponentInChildren<SkillEffect>();
            Do(w, "hold Race/Controls/ThrottleButton");
            Do(w, "wait 1");
            // Base pace over half a second at full throttle, taken after a one-second run-up; the
            // skill checks below are ratios of it.
            float pace = Pace(w, player, 0.5f);

            Do(w, "tap Race/HUD/Skills/BoostButton");
            Assert.True(effects.speed.emission.enabled);
            // Boost must raise the half-second distance by more than 30 percent while its
            // particles emit.
            Assert.True(Pace(w, player, 0.5f) > pace * 1.3f);
            Do(w, "wait 3");
            Assert.False(effects.speed.emission.enabled);
            // Three seconds later the effect has ended, and pace is back to base within one
            // decimal place.
            Assert.Equal(pace, Pace(w, player, 0.5f), 1);

            Do(w, "tap Race/HUD/Skills/SlowButton");
            Assert.True(effects.slowdown.emission.enabled);
            // Slow must cut pace below 95 percent of base.
            Assert.True(Pace(w, player, 0.5f) < pace * 0.95f);
            Do(w, "wait 3");
            Assert.False(effects.slowdown.emission.enabled);

            Do(w, "tap Race/HUD/Skills/OvertakeButton");
            Assert.True(effects.overtake.emission.enabled);
            Assert.True(Pace(w, player, 0.5f) > pace * 1.3f);
            // Overtake doubles the car's overtake factor while it runs.
            Assert.Equal(2f, player.GetOvertakeFactor());

            // A boost that cuts the overtake short gives the car back its own overtake factor.
            Do(w, "tap Race/HUD/Skills/BoostButton");
            Assert.Equal(1f, player.GetOvertakeFactor());

            // Reset at the countdown's end, then the four skills.
            Assert.Equal(5, ES2.Load<int>("Stats.txt?tag=skill_used"));
            var core = Core(w);
            // Boost, Slow, Overtake and Boost together spend the whole 100-point meter, leaving 0,
            // and the HUD prints it as "0 of 100".
            Assert.Equal(new[] { 0f, 100f }, new[] { core.SkillMeter, core.SkillMeterMax });
            Assert.Contains("Race/HUD/SkillMeter: 0 of 100", w.Screen("Race/HUD"));
        }

        [Fact]
        public void TheStandingsBoardFollowsThePlaces_AndEachRacerHasAMarkerFollowingItsCar()
        {
            var w = StartRace();
            var core = Core(w);
            // The player's entry in the core's racer list, used to wait for first place.
            var player = core.Racers.Single(r => r.IsPlayer);
            const string board = "Race/HUD/Standings/";
            // The player starts in the label Racer4, fourth place on the grid.
            Assert.Equal("Player", Find<Text>(board + "Racer4/Name").text);
            // Slots step 40 down per place, so fourth place sits at y = -40 × 3 = -120.
            Assert.Equal(new Vector2(0f, -120f), Find<RectTransform>(board + "Racer4").anchoredPosition);

            Do(w, "hold Race/Controls/ThrottleButton");
            Do(w, "tap Race/HUD/Skills/BoostButton");
            // Throttle plus Boost gets the player to first place within 10 s; the half-second wait
            // lets the board catch up with the new place.
            w.Host.RunUntil(() => player.Position == 1, 10f);
            Do(w, "wait 0.5");

            Assert.Equal(player.Position.ToString(), Find<Text>(board + "Racer4/Rank").text);
            // Same rule as above: first place gives -40 × 0 = 0, the top slot.
            Assert.Equal(new Vector2(0f, -40f * (player.Position - 1)), Find<RectTransform>(board + "Racer4").anchoredPosition);

            // Each racer has one Text under Race/Markers, in racer order; the player's is blue and
            // the rivals' white.
            var markers = PlayerCommands.Find("Race/Markers").GetComponentsInChildren<Text>();
            Assert.Equal(new[] { "Rival 1", "Rival 2", "Rival 3", "Player" }, markers.Select(m => m.text));
            Assert.Equal(new[] { Color.white, Color.white, Color.white, Color.blue }, markers.Select(m => m.color));
            // The Text's parent is the marker's own rect, which is what moves with the car.
            var marker = (RectTransform)markers[3].transform.parent;
            var was = marker.anchoredPosition;
            Do(w, "wait 1");
            // One second of driving must move the player's marker on screen.
            Assert.NotEqual(was, marker.anchoredPosition);

            // A car behind the camera, on its right, is marked on the right.
            var camera = Find<RacerIndicators>("Race/Markers").referenceCamera.transform;
            // A racer added to the core's list at run time gets a marker too. The offset is turned
            // by the camera's rotation, so x = 20 is to the camera's right and z = -30 behind it,
            // whichever way the camera faces.
            core.Racers.Add(new RacerViewModel(uFrameKernel.EventAggregator) { Name = "Behind", CarPosition = camera.position + camera.rotation * new Vector3(20f, 0f, -30f) });
            Do(w, "wait 0.1");
            var behind = (RectTransform)PlayerCommands.Find("Race/Markers").GetComponentsInChildren<Text>().Single(m => m.text == "Behind").transform.parent;
            Assert.True(behind.anchoredPosition.x > 0f, "marker at " + behind.anchoredPosition);
        }

        [Fact]
        public void TheResultsMenuListsEachRacersPlaceNameAndTime()
        {
            var w = StartRace();
            Do(w, "hold Race/Controls/ThrottleButton");
            // Waits, for at most 40 s, until all four racers have a result; the extra second gives
            // the results menu time to fill its rows.
            w.Host.RunUntil(() => Core(w).Results.Count == 4, 40f);
            Do(w, "wait 1");

            var rows = Core(w).Results.Select(r =>
                $"{r.Position} {r.DriverName} {Mathf.Floor(r.RaceTime / 60f):00}:{r.RaceTime - Mathf.Floor(r.RaceTime / 60f) * 60f:00.00}");
            // Rows Result1 to Result4 must match the core's results in order, each as its Place,
            // Name and Time texts.
            var shown = Enumerable.Range(1, 4).Select(i => "Race/Results/LapTimes/Rows/Result" + i + "/")
                .Select(row => $"{Find<Text>(row + "Place").text} {Find<Text>(row + "Name").text} {Find<Text>(row + "Time").text}");
            Assert.Equal(rows, shown);
        }

        [Fact]
        public void ACarOffTheTrackIsPutBackBehind_AndACarInTheWaterSplashes()
        {
            var w = StartRace();
            var player = Car("Player");
            Do(w, "hold Race/Controls/ThrottleButton");
            Do(w, "wait 1.5");
            // After 1.5 s of throttle the player's car has been through the water, and the splash
            // and droplet systems have emitted exactly 40 and 20 particles.
            Assert.Equal(40, Find<PlaygroundParticlesC>("Race/Water/Splash").emitted);
            Assert.Equal(20, Find<PlaygroundParticlesC>("Race/Water/Droplets").emitted);

            // The player stops; the rivals drive on, out of the way.
            Do(w, "release Race/Controls/ThrottleButton");
            Do(w, "wait 1");
            // The waypoint is recorded while the car is stopped, before it is sent off the track.
            int waypoint = player.GetCurrentWaypointS();
            var offTrack = PlayerCommands.Find("Race/OffTrack").transform;
            var aside = offTrack.position;
            // Moving the off-track object onto a car puts that car in it; Rival 1 goes in as well
            // before the object is moved out of the way.
            offTrack.position = player.transform.position;
            Do(w, "wait 0.1");
            // A rival comes in too before the player is put back.
            offTrack.position = Car("Rival 1").transform.position;
            Do(w, "wait 0.1");
            offTrack.position = aside;
            Do(w, "wait 0.4");
            // After 0.4 s the player has not yet been moved, so putting a car back waits for a
            // delay.
            Assert.Equal(waypoint, player.GetCurrentWaypointS());
            Do(w, "wait 1");
            // One second later it is put back three waypoints behind; for example, waypoint 12
            // becomes 9.
            Assert.Equal(waypoint - 3, player.GetCurrentWaypointS());
        }

        [Fact]
        public void TheGameCameraTurnsAndMovesToItsTargetsAtItsSpeeds_AndTheTrackingCameraFollowsItsTarget()
        {
            var w = EnterRace();
            var game = Find<GameCameraView>("Race/GameCamera");
            // The camera at z = -60 looks straight ahead at the same height, so its rotation
            // starts as identity.
            game.ExecuteLookAt(new Vector3(0f, 30f, 100f));
            game.ExecuteMoveCamera(new Vector3(0f, 30f, -60f));
            Do(w, "wait 0.5");

            // 90 degrees to the right at 90 degrees a second; 20 metres back at 10 metres a second at most.
            game.ExecuteLookAt(new Vector3(100f, 30f, -60f));
            game.ExecuteMoveCamera(new Vector3(0f, 30f, -80f));
            Do(w, "wait 0.5");
            // 0.5 s at 90 degrees a second turns the camera about 45 degrees; 44 to 48 is allowed.
            Assert.InRange(Quaternion.Angle(Quaternion.identity, game.transform.rotation), 44f, 48f);
            // At most 10 m/s × 0.5 s = 5 m back in that half second, so z stays between -60.1 and
            // -65.5.
            Assert.InRange(game.transform.position.z, -65.5f, -60.1f);
            Do(w, "wait 20");
            // Twenty seconds is long enough for both moves to finish: the camera reaches its point
            // and faces its target.
            Assert.True(Vector3.Distance(game.transform.position, new Vector3(0f, 30f, -80f)) < 0.1f);
            var toTarget = (new Vector3(100f, 30f, -60f) - game.transform.position).normalized;
            Assert.True(Vector3.Distance(game.transform.rotation * Vector3.forward, toTarget) < 0.01f);

            var tracking = Find<TrackingCameraView>("Race/TrackingCamera");
            // The tracking camera is set up through its view model: move and turn limits, and the
            // offset it keeps from its target.
            var model = (TrackingCameraViewModel)tracking.ViewModelObject;
            model.MaxMoveSpeed = 100f;
            model.MaxTurnSpeed = 360f;
            model.PositionOffset = new Vector3(0f, 5f, -10f);
            var target = new WorldObjectViewModel(uFrameKernel.EventAggregator) { Position = new Vector3(20f, 0f, 20f) };
            model.ExecuteCameraTrack(target);
            Do(w, "wait 10");
            // Resting point = target + offset: (20, 0, 20) + (0, 5, -10) = (20, 5, 10).
            Assert.True(Vector3.Distance(new Vector3(20f, 5f, 10f), tracking.transform.position) < 0.5f);

            // Changing the target model's Position alone moves the camera after it, to (40, 0, 40)
            // + (0, 5, -10) = (40, 5, 30).
            target.Position = new Vector3(40f, 0f, 40f);
            Do(w, "wait 10");
            Assert.True(Vector3.Distance(new Vector3(40f, 5f, 30f), tracking.transform.position) < 0.5f);
        }

        [Fact]
        public void TheSceneEffectsRun()
        {
            var w = EnterRace();
            var river = Find<Renderer>("Race/Scenery/River");
            // Reading renderer.material gives the river its own material instance, whose texture
            // offset is compared after a second.
            var before = river.material.mainTextureOffset;
            var sign = PlayerCommands.Find("Race/Scenery/Sign").transform;
            // The sign is tilted past the angles it allows, so the next frames must pull it back.
            sign.rotation = Quaternion.Euler(50f, 20f, 45f);

            Do(w, "wait 1");

            // The river texture scrolls more than 0.4 in x over one second.
            Assert.True(river.material.mainTextureOffset.x > before.x + 0.4f);
            // Held at the limits, keeping its heading.
            Assert.True(Vector3.Distance(new Vector3(30f, 20f, 30f), sign.eulerAngles) < 0.1f, "sign " + sign.eulerAngles);
            // The main camera must draw opaque objects without sorting them by distance.
            Assert.Equal(OpaqueSortMode.NoDistanceSort, Camera.main.opaqueSortMode);
            var lightmaps = Find<SetLightmapsManually>("Race/Scenery/Lightmaps");
            // Both lightmap flags must be on once the scene runs.
            Assert.True(lightmaps.arrayEnabled && lightmaps.setEnabled);
        }

        // Rules

        [Fact]
        public void ALabelGoesToItsRacersPlace_PastTheRacersOutOfTheRace_WhoseOwnPlacesAreIgnored()
        {
            var w = EnterRace();
            // Four active racers R1 to R4 hold places 1 to 4.
            var racers = Enumerable.Range(1, 4).Select(i => new RacerViewModel(uFrameKernel.EventAggregator) { Name = "R" + i, Position = i, IsActive = true }).ToList();
            var list = w.Resolve<RacerListViewModel>("RacerList");
            list.RacerList.AddRange(racers);
            // The list is filled and then started, so labels Racer1 to Racer4 take the names in
            // list order.
            list.ExecuteRacerListStart();
            Do(w, "wait 0.1");
            var board = PlayerCommands.Find("Race").transform.Find("HUD/Standings");
            // Local readers for one label's slot position and rank text.
            Vector2 Slot(int label) => ((RectTransform)board.Find("Racer" + label)).anchoredPosition;
            string Rank(int label) => board.Find("Racer" + label + "/Rank").GetComponent<Text>().text;
            Assert.Equal(new[] { "R1", "R2", "R3", "R4" }, Enumerable.Range(1, 4).Select(i => board.Find("Racer" + i + "/Name").GetComponent<Text>().text));

            // Only R4 is moved to first here, so the check is on label 4 alone: the top slot and
            // rank "1".
            racers[3].Position = 1;
            Do(w, "wait 0.5");
            Assert.Equal((new Vector2(0f, 0f), "1"), (Slot(4), Rank(4)));

            // R1 leaves the race and is given place 4 while R2 is given place 1. Label 1 is still
            // expected at the top slot with "1", and label 2 one slot lower at -40 with "2". The
            // inactive racer's own place does not move its label, and R2 is placed past it.
            racers[0].IsActive = false;
            racers[0].Position = 4;
            racers[1].Position = 1;
            Do(w, "wait 0.5");
            Assert.Equal((new Vector2(0f, 0f), "1"), (Slot(1), Rank(1)));
            Assert.Equal((new Vector2(0f, -40f), "2"), (Slot(2), Rank(2)));
        }

        [Fact]
        public void ASkillRunsWhenTheRaceHasItAndTheMeterHoldsItsCost_WhichItTakes()
        {
            var w = EnterRace();
            var core = Core(w);
            var used = new System.Collections.Generic.List<SkillType>();
            // Records each skill that actually reaches the ActivateSkill command, so refused tries
            // leave no entry.
            core.ActivateSkill.Subscribe(command => used.Add(command.Skill));
            core.ExecuteTrySkill(SkillType.Boost);
            // Before the race starts, a Boost try is refused.
            Assert.Empty(used);

            w.Do("tap Race/Consumables/StartButton");
            w.Host.RunUntil(() => core.RaceStarted, 10f);
            // The countdown's end runs a Reset once and fills the meter to 100.
            Assert.Equal(new[] { SkillType.Reset }, used);
            Assert.Equal(100f, core.SkillMeter);

            // With Slow marked unavailable its tap runs nothing, and a direct Reset try runs
            // nothing either; the meter stays at 100.
            core.SkillsAvailable[(int)SkillType.Slow] = false;
            Do(w, "tap Race/HUD/Skills/SlowButton");
            core.ExecuteTrySkill(SkillType.Reset);
            Assert.Equal(100f, core.SkillMeter);

            // Five taps but four Boosts run: four costs empty the 100-point meter, and the fifth
            // tap finds too little left.
            for (int i = 0; i < 5; i++) Do(w, "tap Race/HUD/Skills/BoostButton");
            Assert.Equal(new[] { SkillType.Reset, SkillType.Boost, SkillType.Boost, SkillType.Boost, SkillType.Boost }, used);
            Assert.Equal(0f, core.SkillMeter);
        }
    }
}
