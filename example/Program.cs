using System;
using UnityEngine;

namespace Zalmera.Example
{
    /// <summary>
    /// Starts the game on the Unity stand-in and reads the player's commands from standard input,
    /// one a line: down X Y, move X Y, up, tap X Y, drag X1 Y1 X2 Y2, wait S, ui NAME, list, quit.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            World.Create();
            Player player = new Player(Console.Out);
            player.Run("wait 0.1");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (!player.Run(line)) break;
            }
        }
    }
}
