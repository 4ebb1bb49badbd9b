/*
 * Starts the game host on a data directory, then passes each line from standard input to
 * Host.Execute until it returns false or input ends.
 */
using System;
using UnityEngine;

namespace GameHost
{
    /// <summary>Starts the game (scene 0) and reads the player's commands from standard input.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The first argument wins, then GAME_DATA_DIR, then "data".
            string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "data";
            Host.Start(data);
            Console.WriteLine("Game started; data in " + Application.persistentDataPath + ". Type help for the commands.");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!Host.Execute(line)) break;
                }
                catch (Exception e)
                {
                    // Shows the inner exception's cause when there is one; the loop keeps reading
                    // after an error.
                    Console.WriteLine("! " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message);
                }
            }
            return 0;
        }
    }
}
