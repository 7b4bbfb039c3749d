using System;
using System.IO;
using System.Linq;
using Draterex;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class RaceScratch
    {
        readonly ITestOutputHelper o;
        public RaceScratch(ITestOutputHelper o) { this.o = o; }

        static void Build()
        {
            var root = new GameObject("Race");
            var core = SceneParts.Child(root, "TMRCore");
            var view = RaceTrack.Build(root, core);
            foreach (var name in RaceScene.Menus) SubMenus.SubMenu(root, name);
            EnergyScreens.BuildConsumables(root);
            var quit = SceneParts.Button(root.transform.Find("Pause").gameObject, "QuitButton");
            quit.onClick.AddListener(view.ExecuteQuitRace);
            RaceTrack.Wire(root, view);
        }

        [Fact]
        public void Scratch()
        {
            var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
            ES2.Save(true, "tutorial?tag=tutorial_finished_MenuTutorial");
            var w = new GameWorld(dir);
            foreach (var k in SceneManager.Builders.Keys.ToList()) if (k != "MenuScene") SceneManager.Builders[k] = Build;
            w.Do("wait 1");
            w.Do("tap Menu/Garage/RaceButton");
            w.Do("wait 1");
            o.WriteLine(w.Do("tap Menu/Race Select/Races/Harbour Sprint"));
            o.WriteLine(w.Do("wait 2"));
            var core = w.Resolve<TMRCoreViewModel>("TMRCore");
            for (int i = 0; i < 4; i++) core.Racers.Add(new RacerViewModel(w.Resolve<uFrame.Kernel.IEventAggregator>()));
            o.WriteLine(w.Do("tap Race/Consumables/StartButton"));
            for (int i = 0; i < 20; i++)
            {
                w.Do("wait 1");
                o.WriteLine($"t={Time.time:0.00} scale={Time.timeScale} started={core.RaceStarted} state={core.GameState?.Name} " +
                    string.Join(" | ", core.Racers.Select(r => $"{r.Name} p{r.Position} {r.TimeAsString} {r.RaceProgress:0}")));
            }
            o.WriteLine(string.Join("\n", core.Results.Select(r => $"{r.Position} {r.DriverName} {r.RaceTime} {r.IsPlayer}")));
            o.WriteLine(w.Screen());
            foreach (var e in FrameLoop.Errors) o.WriteLine("ERR " + e);
            o.WriteLine(w.Output.ToString());
        }
    }
}
