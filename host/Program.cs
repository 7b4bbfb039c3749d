using System;

namespace Host
{
    /// <summary>
    /// The start: builds the kernel scene and the menu scene, then reads the player's commands from
    /// standard input, one a line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var game = new GameHost(Console.Out);
            game.Start();
            new PlayerCommands(game, Console.Out).Run(Console.In);
            return 0;
        }
    }
}
