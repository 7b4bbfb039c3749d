/*
 * Checks two kernel parts directly: the trigger rules of the game state machine, and how
 * ValueLoaderService looks up keys across the settings files. The state machine is built with no
 * view model, and its first read of Value composes it and yields the start state. The lookup test
 * compares the service's results against the JSON files read from the test output folder, so those
 * files must sit under Resources/Settings next to the test binaries.
 */
using System.IO;
using Draterex;
using SimpleJSON;
using Xunit;

namespace Game.Tests
{
    public class KernelTests
    {
        [Fact]
        public void GameStateMachineFollowsItsTransitions()
        {
            var machine = new GameStateMachine(null, "GameState");
            Assert.Equal("GameSettingUp", machine.Value.Name);

            // GameStart is ignored until GameSetup has made the game ready.
            machine.GameStart.OnNext(true);
            Assert.Equal("GameSettingUp", machine.Value.Name);

            machine.GameSetup.OnNext(true);
            Assert.Equal("GameReady", machine.Value.Name);
            machine.GameStart.OnNext(true);
            Assert.Equal("GameOngoing", machine.Value.Name);
            machine.GamePause.OnNext(true);
            Assert.Equal("GamePaused", machine.Value.Name);
            // Finish is ignored while the game is paused; it ends only an ongoing game.
            machine.GameFinish.OnNext(true);
            Assert.Equal("GamePaused", machine.Value.Name);
            machine.GameUnpause.OnNext(true);
            Assert.Equal("GameOngoing", machine.Value.Name);
            machine.GameFinish.OnNext(true);
            Assert.Equal("GameOver", machine.Value.Name);
            // From GameOver only GameReset leads on, and it goes back to GameReady rather than
            // GameSettingUp.
            machine.GameSetup.OnNext(true);
            Assert.Equal("GameOver", machine.Value.Name);
            machine.GameReset.OnNext(true);
            Assert.Equal("GameReady", machine.Value.Name);
        }

        [Fact]
        public void ValueLoaderServiceLooksUpColonPathsEarlierFileFirst()
        {
            var world = new GameWorld();
            // The kernel must have loaded before its services are resolved.
            Assert.Contains("kernel loaded", world.Output.ToString());
            var values = world.Resolve<ValueLoaderService>();

            var folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Settings");
            var drivers = JSON.Parse(File.ReadAllText(Path.Combine(folder, "Drivers.json"))).AsObject;
            var cars = JSON.Parse(File.ReadAllText(Path.Combine(folder, "Cars.json"))).AsObject;
            foreach (var key in drivers.keys)
                Assert.Equal(drivers[key].ToString(), values.GetObject(key).ToString());
            // A key the first file lacks is looked up in the next one; colon paths go down the levels.
            foreach (var key in cars.keys)
                Assert.Equal(cars[key].ToString(), values.GetObject(key).ToString());
            Assert.Equal(drivers["Settings"]["music_enabled"]["type"].Value, values.GetObject("Settings:music_enabled:type").Value);
            Assert.Equal(cars["Progressives"]["PlayerCar"]["Aero"]["max_level"].AsInt, values.GetObject("Progressives:PlayerCar:Aero:max_level").AsInt);
            Assert.True(values.GetObject("Progressives:NoSuchActor") == null);

            // A missing segment at any depth gives null rather than throwing.
            Assert.True(values.GetObject("NoSuchKey") == null);
            Assert.True(values.GetObject("NoSuchKey:Deeper:Still") == null);
        }
    }
}
