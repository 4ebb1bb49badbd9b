using System;
using System.IO;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>
    /// Each test starts the game through the host in a new data folder, as a player starts it, then
    /// presses handlers and reads the texts the player would read.
    /// </summary>
    public abstract class Play : IDisposable
    {
        protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        protected Play()
        {
            Host.Out = TextWriter.Null;
            Host.Start(Data);
            // The random numbers start alike in every run, so the creatures the spawner brings come the same way.
            UnityEngine.Random.InitState(0);
        }

        /// <summary>Starts the game again on the same data, as the next launch does.</summary>
        protected void Restart() => Host.Start(Data);

        protected void Press(string handler, params string[] args) => Host.Press(handler, args);
        protected void Wait(float seconds) => EngineHost.RunSeconds(seconds);
        protected string Text(string name) => Host.Texts().Where(t => t.StartsWith(name + ": ")).Select(t => t.Substring(name.Length + 2)).FirstOrDefault();
        protected bool Open(string panel) => Host.Panels().Contains(panel);

        public void Dispose()
        {
            try { Directory.Delete(Data, true); } catch (IOException) { }
        }
    }
}
