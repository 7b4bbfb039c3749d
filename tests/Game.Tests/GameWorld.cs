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

        public GameWorld(string saveDir = null)
        {
            SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(SaveDir);
            Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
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
