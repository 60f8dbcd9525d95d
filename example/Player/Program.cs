using System;

namespace Player
{
    /// <summary>
    /// The start: reads typed commands, one a line, and prints the screen after each.
    /// The first argument, when given, is the folder that holds the saved state.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var host = new Host(args.Length > 0 ? args[0] : null);
            Console.WriteLine(host.Start());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                Console.WriteLine(host.Command(line));
                // The game's Quit Game (Application.Quit) ends the program as quit does.
                if (UnityEngine.Application.requests.Contains("Quit")) break;
            }
            host.Quit();
            return 0;
        }
    }
}
