using System;
using System.Diagnostics;

namespace LorroMex.Helper
{
    /// <summary>
    /// Measures time while running; Stop keeps the elapsed time and Start goes on from it.
    /// </summary>
    public class FmStopwatch
    {
        private readonly Stopwatch stopwatch = new Stopwatch();

        public bool Running
        {
            get { return stopwatch.IsRunning; }
        }

        public TimeSpan ElapsedTime
        {
            get { return stopwatch.Elapsed; }
        }

        public void Start()
        {
            stopwatch.Start();
        }

        public void Stop()
        {
            stopwatch.Stop();
        }
    }
}
