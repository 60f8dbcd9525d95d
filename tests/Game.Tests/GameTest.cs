using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game as the Player does, in a fresh folder of saved state, and drives it with
    /// the Player's typed commands.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly Host host;

        protected GameTest()
        {
            host = new Host(folder);
        }

        protected string Start() { return host.Start(); }

        protected string Do(params string[] commands)
        {
            string output = "";
            foreach (var c in commands) output = host.Command(c);
            return output;
        }

        /// <summary>True when the last OnGUI pass drew this text.</summary>
        protected static bool Shows(string text) { return GUI.screen.Any(d => d.text.Trim() == text); }

        protected static string Scene { get { return Application.loadedLevelName; } }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
