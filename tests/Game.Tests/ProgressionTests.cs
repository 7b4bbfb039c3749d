/*
 * Checks the game core's state commands, the gold spent on upgrades, level progression and how
 * stat events are stored. Progress and stats are sent as events through the kernel's
 * IEventAggregator. Persistence is checked either with Restart, which builds a new world from the
 * saved data, or by reading the ES2 keys under Stats.txt directly. The asserted numbers fit a
 * first-level cost of 100 and, for the player's level, 100 more for each level: 250 progress pays
 * 100 for level 1 and leaves 150 of the 200 that level 2 needs.
 */
using System.Collections.Generic;
using Draterex;
using uFrame.Kernel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Game session, gold, progression, car upgrades and stats.</summary>
    public class ProgressionTests
    {
        /// <summary>
        /// Records each GameCoreView state hook by name, so the test can check the order in which
        /// the view was notified.
        /// </summary>
        private class RecordingCoreView : GameCoreView
        {
            public readonly List<string> Hooks = new List<string>();
            public override void OnGameReady() { Hooks.Add("Ready"); }
            public override void OnGameOver() { Hooks.Add("Over"); }
            public override void OnGameOngoing() { Hooks.Add("Ongoing"); }
            public override void OnGamePaused() { Hooks.Add("Paused"); }
            public override void OnGameSettingUp() { Hooks.Add("SettingUp"); }
        }

        private static InventoryResourceViewModel Gold(GameWorld w)
        {
            return w.Resolve<InventoryService>().GetResource("Player", "Gold");
        }

        private static ProgressiveStatViewModel Stat(GameWorld w, string actor, string stat)
        {
            return w.Resolve<ProgressionService>().GetProgressiveStat(actor, stat);
        }

        private static void Publish(GameWorld w, object e)
        {
            w.Resolve<IEventAggregator>().Publish(e);
        }

        // Jobs

        [Fact]
        public void GameCoreCommandsMoveTheStateAndReachTheViews()
        {
            var w = new GameWorld();
            var view = new GameObject("GameCore").AddComponent<RecordingCoreView>();
            // Two host frames pass so that the new view is in place before the core is driven.
            w.Host.Frames(2);
            var core = w.Resolve<GameCoreViewModel>("GameCore");
            var states = new List<string>();
            foreach (var send in new System.Action[] { core.ExecuteSetupGame, core.ExecuteStartGame, core.ExecutePauseGame,
                         core.ExecuteUnpauseGame, core.ExecuteFinishGame, core.ExecuteReloadGame })
            {
                send();
                states.Add(core.GameState.Name);
            }
            Assert.Equal(new[] { "GameReady", "GameOngoing", "GamePaused", "GameOngoing", "GameOver", "GameReady" }, states);
            // Only the last six hooks are compared, because the view may already have recorded
            // hooks during the first frames.
            Assert.Equal(new[] { "Ready", "Ongoing", "Paused", "Ongoing", "Over", "Ready" }, view.Hooks.GetRange(view.Hooks.Count - 6, 6));
        }

        [Fact]
        public void BuyingAnUpgradeTakesGoldLevelsTheStatAndIsKept()
        {
            var w = new GameWorld();
            Gold(w).Count = 1000;
            // The first Aero level costs 100, which leaves 900 gold, and the next level's cost of
            // 200 is shown.
            w.Do("tap Menu/Garage/Aero/BuyButton");
            Assert.Equal(900, Gold(w).Count);
            Assert.Contains("Menu/Garage/Aero/level: \"2/5\"", w.Screen("Menu/Garage/Aero"));
            Assert.Contains("Menu/Garage/Aero/cost: \"200\"", w.Screen("Menu/Garage/Aero"));

            // Restart reloads from the save, so both the gold and the level must survive it.
            w = w.Restart();
            Assert.Equal(900, Gold(w).Count);
            Assert.Equal(2, Stat(w, "PlayerCar", "Aero").CurrentLevel);
            Assert.Contains("Menu/Garage/Aero/level: \"2/5\"", w.Screen("Menu/Garage/Aero"));
        }

        [Fact]
        public void ProgressToThePlayerLevelFillsTheLevelAndIsSaved()
        {
            var w = new GameWorld();
            Publish(w, new ActorProgress { Actor = "Player", Stat = "Level", Progress = 250 });
            var level = Stat(w, "Player", "Level");
            Assert.Equal(new[] { 2, 150, 200 }, new[] { level.CurrentLevel, level.ProgressInLevel, level.NextLevelCost });

            level = Stat(w.Restart(), "Player", "Level");
            Assert.Equal(new[] { 2, 150, 200 }, new[] { level.CurrentLevel, level.ProgressInLevel, level.NextLevelCost });
        }

        [Fact]
        public void StatEventsMergeByTheirFunctionAndSessionsFoldIn()
        {
            var w = new GameWorld();
            void Send(string name, StatEventType function, ValueType type, float value, bool session = false) =>
                Publish(w, new StatEvent { Name = name, Function = function, ValueType = type, Value = value, Session = session });
            // Event counts the sends and ignores their value, so two sends of 7 store 2.
            Send("counted", StatEventType.Event, ValueType.Int, 7);
            Send("counted", StatEventType.Event, ValueType.Int, 7);
            // ReplaceLower keeps 3 over the later 2, and ReplaceHigher keeps 35.5, the lowest of
            // 40.5, 35.5 and 38.
            Send("best", StatEventType.ReplaceLower, ValueType.Int, 3);
            Send("best", StatEventType.ReplaceLower, ValueType.Int, 2);
            Send("fastest", StatEventType.ReplaceHigher, ValueType.Float, 40.5f);
            Send("fastest", StatEventType.ReplaceHigher, ValueType.Float, 35.5f);
            Send("fastest", StatEventType.ReplaceHigher, ValueType.Float, 38f);
            Send("summed", StatEventType.Increment, ValueType.Int, 2);
            Send("summed", StatEventType.Increment, ValueType.Int, 3);
            // While collection is active, session stats are held back. Nothing is saved until
            // deactivation writes the two increments as 2.
            Publish(w, new StatCollectionActivation { Active = true });
            Send("player_overtake", StatEventType.Increment, ValueType.Int, 1, session: true);
            Send("player_overtake", StatEventType.Increment, ValueType.Int, 1, session: true);
            Assert.False(ES2.Exists("Stats.txt?tag=player_overtake"));
            Publish(w, new StatCollectionActivation { Active = false });

            Assert.Equal(new[] { 2, 3, 5, 2 }, new[] { ES2.Load<int>("Stats.txt?tag=counted"), ES2.Load<int>("Stats.txt?tag=best"),
                ES2.Load<int>("Stats.txt?tag=summed"), ES2.Load<int>("Stats.txt?tag=player_overtake") });
            Assert.Equal(35.5f, ES2.Load<float>("Stats.txt?tag=fastest"));
        }

        // Rules

        [Fact]
        public void LevelCostComesFromTheCostTableOrTheLinearFallback()
        {
            var w = new GameWorld();
            var progression = w.Resolve<ProgressionService>();
            var car = progression.GetProgressive("PlayerCar");
            var player = progression.GetProgressive("Player");
            // The car's Engine at level 9 costs 100, and the player's level 3 costs 300, which
            // fits 100 per level.
            Assert.Equal(100, progression.GetLevelCost(9, car, Stat(w, "PlayerCar", "Engine")));
            Assert.Equal(300, progression.GetLevelCost(3, player, Stat(w, "Player", "Level")));
        }

        [Fact]
        public void ProgressCarriesOverAcrossLevelsAndStopsAtMaxLevel()
        {
            var w = new GameWorld();
            // Far more progress than all the levels need stops at level 5 with the bar full, so
            // the progress in the level equals its cost.
            Publish(w, new ActorProgress { Actor = "PlayerCar", Stat = "Tires", Progress = 100000 });
            var tires = Stat(w, "PlayerCar", "Tires");
            Assert.Equal(5, tires.CurrentLevel);
            Assert.Equal(tires.NextLevelCost, tires.ProgressInLevel);
        }

        [Fact]
        public void PurchaseIsRefusedWithShortGoldOrAtMaxLevel()
        {
            var w = new GameWorld();
            // With 99 gold the purchase is refused, and neither the gold nor the level changes.
            Gold(w).Count = 99;
            w.Do("tap Menu/Garage/Chassis/BuyButton");
            Assert.Equal(99, Gold(w).Count);
            Assert.Equal(1, Stat(w, "PlayerCar", "Chassis").CurrentLevel);

            // 1400 progress lifts Chassis to its maximum of 5, where even 5000 gold buys nothing.
            Publish(w, new ActorProgress { Actor = "PlayerCar", Stat = "Chassis", Progress = 1400 });
            Gold(w).Count = 5000;
            w.Do("tap Menu/Garage/Chassis/BuyButton");
            Assert.Equal(5000, Gold(w).Count);
            Assert.Equal(5, Stat(w, "PlayerCar", "Chassis").CurrentLevel);
        }
    }
}
