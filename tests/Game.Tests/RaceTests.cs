/*
 * Plays whole races through a fresh GameWorld per test. EnterRace can change services before the
 * first wait, then opens a race either from Race Select or from the garage's tuner button.
 * StartRace taps start and holds the throttle, so the player's car drives once the countdown ends.
 * Tests change car settings with "set" commands, wait out fixed spans of simulated time, and check
 * the core's racers and results, the car controllers, saved ES2 stats, rewards, menu focus and
 * time scale. With the 1 s start delay and the 3 s countdown, a race is running about 4 s after
 * the tap.
 */
using System;
using System.IO;
using System.Linq;
using Draterex;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The race from start to finish: cars, countdown, positions, pause, restart, results and rewards.</summary>
    public class RaceTests
    {
        /// <summary>A game past the menu tutorial, in the pre-race menu of the race (the tuner race from the garage).</summary>
        static GameWorld EnterRace(string race = "Harbour Sprint", Action<GameWorld> before = null)
        {
            var w = new GameWorld();
            // The callback runs before the first wait, so its changes are in place before any menu
            // or race reads them.
            before?.Invoke(w);
            w.Do("wait 1");
            // The tuner race is opened from the garage's own button, since Race Select does not
            // list it.
            if (race == "Tuner Duel")
                w.Do("tap Menu/Garage/TunerRace");
            else
            {
                w.Do("tap Menu/Garage/RaceButton");
                w.Do("wait 1");
                w.Do("tap Menu/Race Select/Races/" + race);
            }
            w.Do("wait 2");
            return w;
        }

        /// <summary>
        /// The pre-race start button; the race runs after the 1 s start delay and the 3 s countdown.
        /// The player holds the throttle button, which drives the player's car.
        /// </summary>
        static void StartRace(GameWorld w)
        {
            w.Do("tap Race/Consumables/StartButton");
            w.Do("wait 0.2");
            w.Do("hold Race/Controls/ThrottleButton");
        }

        static TMRCoreViewModel Core(GameWorld w) => w.Resolve<TMRCoreViewModel>("TMRCore");

        static RacerViewModel Racer(GameWorld w, string name) => Core(w).Racers.First(r => r.Name == name);

        static IRDSCarControllerAI Car(string driver) => PlayerCommands.Find("Race/Cars/" + driver).GetComponent<IRDSCarControllerAI>();

        static float Torque(string driver) => Car(driver).GetComponent<IRDSDrivetrain>().GetMaxTorque();

        static InventoryResourceViewModel Gold(GameWorld w) => w.Resolve<InventoryService>().GetResource("Player", "Gold");

        /// <summary>
        /// Null when no menu has focus.
        /// </summary>
        static string Focus(GameWorld w) => w.Resolve<MenuManagerViewModel>("MenuManager").MenuFocus?.Identifier;

        static string Text(string path) => PlayerCommands.Find(path).GetComponent<Text>().text;

        /// <summary>During the countdown the meter is empty and a skill tap is refused.</summary>
        static void NoSkillBeforeTheCountdownEnds(GameWorld w)
        {
            // One second in, the countdown is still running: a Boost tap leaves the meter at 0,
            // and SkillsAvailable is empty.
            w.Do("wait 1");
            w.Do("tap Race/HUD/Skills/BoostButton");
            Assert.Contains("Race/HUD/SkillMeter: 0 of 100", w.Screen("Race/HUD"));
            Assert.Empty(Core(w).SkillsAvailable);
        }

        // Jobs

        [Fact]
        public void StartingTheRace_AppliesTheLevels_RunsTheCountdown_ThenUpdatesEachRacer()
        {
            var w = EnterRace(before: g =>
            {
                // Engine level 2, plus 100 gold to pay for the Engine consumable tapped below.
                g.Resolve<ProgressionService>().GetProgressiveStat("PlayerCar", "Engine").CurrentLevel = 2;
                Gold(g).Count = 100;
            });
            w.Do("tap Race/Consumables/Icons/EngineConsumable");
            StartRace(w);

            // The player has 450 and Rival 1 has 400. Rivals take the player's levels, and the
            // extra 50 comes only with the consumable.
            Assert.Equal(450f, Torque("Player"));
            Assert.Equal(400f, Torque("Rival 1"));
            // 0.2 + 3.5 = 3.7 s is still before the start, and the car has not moved.
            w.Do("wait 3.5");
            Assert.False(Core(w).RaceStarted);
            Assert.Equal(0f, Car("Player").GetPosition());

            w.Do("wait 3");
            // By 6.7 s the race is on; the player has run about 2.7 s, hence Time above 2.
            Assert.True(Core(w).RaceStarted);
            var player = Racer(w, "Player");
            Assert.True(player.IsPlayer && player.RaceProgress > 0 && player.Time > 2f);
            Assert.Matches(@"^\d\d:\d\d\.\d\d$", player.TimeAsString);
            // Places form exactly 1 to 4, with no duplicates or gaps.
            Assert.Equal(new[] { 1, 2, 3, 4 }, Core(w).Racers.Select(r => r.Position).OrderBy(p => p));
            // A racer's Position mirrors its car controller's racePosition.
            Assert.Equal(Car("Rival 1").racePosition, Racer(w, "Rival 1").Position);
        }

        [Fact]
        public void PauseStopsTheClock_ResumeGoesOn_RestartRunsTheRaceAgainFromTheGrid_QuitLeaves()
        {
            var w = EnterRace();
            StartRace(w);
            w.Do("wait 6");

            w.Do("tap Race/HUD/BackButton");
            float paused = Racer(w, "Player").Time;
            w.Do("wait 2");
            // Pausing stops the race clock, so two seconds later it reads the same.
            Assert.Equal(paused, Racer(w, "Player").Time);
            Assert.Equal("Pause", Focus(w));
            w.Do("tap Race/Pause/BackButton");
            w.Do("wait 1");
            Assert.Equal("HUD", Focus(w));
            // After resuming, one second adds more than 0.9 s to the clock.
            Assert.True(Racer(w, "Player").Time > paused + 0.9f);

            w.Do("tap Race/HUD/BackButton");
            w.Do("wait 1");
            w.Do("tap Race/Pause/RestartButton");
            w.Do("wait 1");
            Assert.Equal("Consumables", Focus(w));
            StartRace(w);
            NoSkillBeforeTheCountdownEnds(w);
            // The restart puts the car back on the grid with position and race time both at 0.
            Assert.Equal(new[] { 0f, 0f }, new[] { Car("Player").GetPosition(), Car("Player").GetCurrentTotalRaceTime() });
            w.Do("wait 6");
            Assert.True(Core(w).RaceStarted && Racer(w, "Player").RaceProgress > 0);

            w.Do("tap Race/HUD/BackButton");
            w.Do("wait 1");
            w.Do("tap Race/Pause/QuitButton");
            w.Do("wait 3");
            Assert.Equal("Race Select", Focus(w));
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Draterex.MenuScene>());
            Assert.DoesNotContain(w.Screen().Split('\n'), line => line.StartsWith("Race/"));
            // Quitting returns to Race Select with a single MenuScene and normal time scale; the
            // results screen had left it at 0.
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void AtTheFinish_TheResultsComeInFinishingOrder_TheRecordAndStatsAreKept_AndTheResultsMenuOpens()
        {
            var w = EnterRace();
            StartRace(w);
            w.Do("wait 20");

            // With only the player on the throttle hold, the finishing order and places are fixed
            // for this track.
            Assert.Equal(new[] { "Player", "Rival 3", "Rival 2", "Rival 1" }, Core(w).Results.Select(r => r.DriverName));
            Assert.Equal(new[] { 1, 2, 3, 4 }, Core(w).Results.Select(r => r.Position));
            Assert.True(Core(w).Results[0].IsPlayer);
            // The saved track record is the player's total time.
            Assert.Equal(Car("Player").GetTotalTime(), w.Resolve<TMRCoreService>().GetTrackRecord("Harbour Sprint"));
            Assert.Equal(new[] { 1, 1 }, new[] { ES2.Load<int>("Stats.txt?tag=race_started"), ES2.Load<int>("Stats.txt?tag=race_finished") });
            // From last on the grid to first: the player overtook each rival.
            Assert.True(ES2.Load<int>("Stats.txt?tag=player_overtake") >= 3);
            Assert.Equal("Results", Focus(w));
            // Time stays stopped while the Results menu is up.
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void BackInTheMenus_TheRewardsShowGoldPlaceAndXp_AndThePlayerKeepsThem()
        {
            var w = EnterRace();
            StartRace(w);
            w.Do("wait 20");
            w.Do("tap Race/Results/ContinueButton");
            w.Do("wait 3");

            Assert.Equal("Rewards", Focus(w));
            // First place at Harbour Sprint pays 300 gold.
            Assert.Equal("300", Text("Menu/Rewards/Reward/cashText"));
            Assert.Equal("1st", Text("Menu/Rewards/Reward/PositionText"));
            Assert.True(PlayerCommands.Find("Menu/Rewards/Reward/Trophies/Trophy1").activeSelf);
            Assert.Contains("Menu/Rewards/Reward/expBar/bar: 0 of 1", w.Screen());

            // Restart brings up the game again from saved data, where the gold and level reached
            // are kept.
            var again = w.Restart();
            Assert.Equal(300, Gold(again).Count);
            Assert.Equal(3, again.Resolve<ProgressionService>().GetProgressiveStat("Player", "Level").CurrentLevel);
        }

        [Fact]
        public void IterationTesting_WritesACsvRowPerLap_AndReloadsTheRace()
        {
            var w = EnterRace();
            var file = Directory.GetFiles(Path.Combine(Application.dataPath, "Tests"), "*_OvertakeFactor.csv").FirstOrDefault();
            // Rows already in the file are counted so only this test's rows are checked.
            int before = file == null ? 0 : File.ReadAllLines(file).Length;
            w.Do("set Race/TMRCore TMRCoreView.iterationTesting true");
            StartRace(w);
            w.Do("wait 20");
            // With iterationTesting on, a finished race reloads to the pre-race menu in GameReady
            // instead of opening results.
            Assert.Equal("Consumables", Focus(w));
            Assert.Equal("GameReady", Core(w).GameState.Name);
            StartRace(w);
            w.Do("wait 20");

            file = Directory.GetFiles(Path.Combine(Application.dataPath, "Tests"), "*_OvertakeFactor.csv").Single();
            // One row per run: column 0 counts 0 and 1, and column 6 holds the overtake factor
            // used.
            var rows = File.ReadAllLines(file).Skip(before).Select(row => row.Split(',')).ToArray();
            Assert.Equal(new[] { "0", "1" }, rows.Select(row => row[0]));
            // The overtake factor swept from 1 to 2 in three runs; each row's lap time is the player's.
            Assert.Equal(new[] { "1", "1.5" }, rows.Select(row => row[6]));
            // Column 19 holds the player's fastest lap as text.
            Assert.All(rows, row => Assert.Equal(Car("Player").GetFastestLapTime().ToString(), row[19]));
            // Two runs leave the iteration index at 2.
            Assert.Equal(2, PlayerCommands.Find("Race/TMRCore/Iteration").GetComponent<SettingsIteration>().index);
        }

        [Fact]
        public void TheNextRaceOfARun_DrivesOnlyOnTheHold_AndItsSkillsWaitForTheCountdown()
        {
            var w = EnterRace();
            StartRace(w);
            w.Do("wait 20");
            w.Do("tap Race/Results/ContinueButton");
            w.Do("wait 3");
            w.Do("tap Menu/Rewards/BackButton");
            w.Do("wait 1");
            w.Do("tap Menu/Garage/RaceButton");
            w.Do("wait 1");
            w.Do("tap Menu/Race Select/Races/Desert Run");
            w.Do("wait 2");

            w.Do("tap Race/Consumables/StartButton");
            // No throttle is held in this race, so 20 s later the car is still at 0.
            NoSkillBeforeTheCountdownEnds(w);
            w.Do("wait 20");
            Assert.Equal(0f, Car("Player").GetPosition());
            Assert.Equal(new[] { true, true, true }, Core(w).SkillsAvailable);
            foreach (var skill in new[] { "Boost", "Slow", "Overtake" }) w.Do("tap Race/HUD/Skills/" + skill + "Button");
            // Boost, Slow and Overtake take 75 of the 100 points, leaving 25.
            Assert.Equal(25f, Core(w).SkillMeter);

            w.Do("hold Race/Controls/ThrottleButton");
            w.Do("wait 30");
            // Holding the throttle afterwards gets the car to the end of the race within 30 s.
            Assert.True(Car("Player").GetEndRace());
        }

        [Fact]
        public void ARivalsTorqueRaisedThroughItsAISettingsChanger_BringsItHomeFirst()
        {
            var w = EnterRace();
            StartRace(w);
            w.Do("wait 5");
            w.Do("set Race/Cars/Rival 1 AISettingsChanger.maxTorque 600");
            // The new torque is only applied once the changer's changes flag is set.
            w.Do("set Race/Cars/Rival 1 AISettingsChanger.changes true");
            w.Do("wait 20");

            // Without the change it is the last of the four (see the finishing order above).
            Assert.Equal(600f, Torque("Rival 1"));
            Assert.Equal("Rival 1", Core(w).Results[0].DriverName);
        }

        // Rules

        [Fact]
        public void CarsStillDriving_RankAfterTheFinishersByPlace_WithTheirTimeScaledByLapCompletion()
        {
            var w = EnterRace();
            // Lower max power slows Rivals 1 and 2, so Rival 1 has not finished at 25 s.
            w.Do("set Race/Cars/Rival 1 IRDSDrivetrain.maxPower -250");
            w.Do("set Race/Cars/Rival 2 IRDSDrivetrain.maxPower -200");
            StartRace(w);
            w.Do("wait 25");

            Assert.Equal(new[] { "Player", "Rival 3", "Rival 2", "Rival 1" }, Core(w).Results.Select(r => r.DriverName));
            var slow = Car("Rival 1");
            Assert.False(slow.GetEndRace());
            // An unfinished car's time is its running time divided by lap completion; for example,
            // 20 s at 0.8 completion gives 25 s.
            Assert.Equal(slow.GetCurrentTotalRaceTime() / slow.GetLapCompletionPercentage(), Core(w).Results[3].RaceTime);
            // A finisher's time is its total time.
            Assert.Equal(Car("Rival 3").GetTotalTime(), Core(w).Results[1].RaceTime);
        }

        /// <summary>Harbour Sprint's prizes are 300, 150, 75; a level-1 player needs 100 XP for level 2.</summary>
        [Theory]
        [InlineData(100f, -200f, 400f, 2, 150, 2, 50)]
        [InlineData(-100f, 200f, 230f, 4, 0, 1, 0)]
        public void TheRewardIsThePrizeOfThePlace_AsGoldAndXp(float player, float slowRivals, float rival3, int place, int prize, int level, int xp)
        {
            var w = EnterRace();
            w.Do("set Race/Cars/Player IRDSDrivetrain.maxPower " + player);
            w.Do("set Race/Cars/Rival 1 IRDSDrivetrain.maxPower " + slowRivals);
            w.Do("set Race/Cars/Rival 2 IRDSDrivetrain.maxPower " + slowRivals);
            w.Do("set Race/Cars/Rival 3 IRDSDrivetrain.maxPower " + rival3);
            StartRace(w);
            w.Do("wait 60");

            // The latest rewards hold the prize twice, then the place, then 3. In the first row,
            // second place pays 150 gold and 150 XP, so the player reaches level 2 with 150 − 100
            // = 50 XP over.
            Assert.Equal(new[] { prize, prize, place, 3 }, w.Resolve<TMRCoreService>().GetLatestRewards());
            Assert.Equal(prize, Gold(w).Count);
            var stat = w.Resolve<ProgressionService>().GetProgressiveStat("Player", "Level");
            // In the second row, fourth place pays nothing, and the player stays at level 1 with
            // no XP.
            Assert.Equal(new[] { level, xp }, new[] { stat.CurrentLevel, stat.ProgressInLevel });
        }

        [Theory]
        [InlineData("Harbour Sprint", 350f, 1f, 1200f)]
        [InlineData("Desert Run", 350f, 1.1f, 1200f)]
        [InlineData("Mountain Pass", 400f, 1f, 1150f)]
        [InlineData("Tuner Duel", 450f, 1.2f, 1150f)]
        public void TheRivalsGetThePlayersLevels_RaisedByTheRaceDifficulty_OrTheTunersStats(string race, float torque, float grip, float mass)
        {
            var w = EnterRace(race);
            StartRace(w);

            // Every rival gets the same torque, grip and mass for the race, checked to three
            // decimal places for grip.
            foreach (var rival in new[] { "Rival 1", "Rival 2", "Rival 3" })
            {
                Assert.Equal(torque, Torque(rival));
                Assert.Equal(grip, Car(rival).GetComponentInChildren<IRDSWheel>().GetGrip(), 3);
                Assert.Equal(mass, Car(rival).GetComponent<Rigidbody>().mass);
            }
            // The player's own car keeps torque 350 and grip 1 whatever the race.
            Assert.Equal(new[] { 350f, 1f }, new[] { Torque("Player"), Car("Player").GetComponentInChildren<IRDSWheel>().GetGrip() });
        }
    }
}
