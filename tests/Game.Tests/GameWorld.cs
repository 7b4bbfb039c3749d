using System;
using System.IO;
using Host;
using uFrame.Kernel;

namespace Game.Tests
{
    /// <summary>
    /// The game as the host starts it: kernel scene, menu scene and frame loop, with its own save
    /// folder. Restart() starts the game again on the same saves.
    /// </summary>
    public sealed class GameWorld
    {
        public readonly string SaveDir;
        public readonly GameHost Host;
        public readonly StringWriter Output = new StringWriter();

        /// <param name="tutorial">false: a new save already has the menu tutorial finished, so that it
        /// does not start (and block the menus) when the Garage comes into focus.</param>
        public GameWorld(string saveDir = null, bool tutorial = false)
        {
            SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(SaveDir);
            Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
            if (saveDir == null && !tutorial) ES2.Save(true, "tutorial?tag=tutorial_finished_MenuTutorial");
            Host = new GameHost(Output);
            Host.Start();
        }

        public GameWorld Restart()
        {
            return new GameWorld(SaveDir);
        }

        public T Resolve<T>(string name = null)
        {
            return (T)uFrameKernel.Container.Resolve(typeof(T), name);
        }

        /// <summary>Runs one player command, as a line on the host's standard input.</summary>
        public string Do(string command)
        {
            var output = new StringWriter();
            new PlayerCommands(Host, output).Run(new StringReader(command));
            return output.ToString();
        }

        public string Screen(string path = "")
        {
            return string.Join("\n", PlayerCommands.Screen(path));
        }
    }
}
