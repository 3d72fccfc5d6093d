using System;

namespace LorroMex.Helper
{
    /// <summary>
    /// Counts a duration down. Check must be called regularly; it ends the countdown once the time
    /// is up and then runs the callback, once.
    /// </summary>
    public class FmCountdown
    {
        private readonly Callback finished;
        private DateTime? endTime;

        public FmCountdown(TimeSpan duration, Callback finished)
        {
            Duration = duration;
            this.finished = finished;
        }

        public TimeSpan Duration { get; private set; }

        public bool Running { get; private set; }

        /// <summary>
        /// The whole duration before Start, never below zero after it.
        /// </summary>
        public TimeSpan RemainingTime
        {
            get
            {
                if (endTime == null)
                    return Duration;
                var remaining = endTime.Value - DateTime.UtcNow;
                return remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero;
            }
        }

        public void Start()
        {
            endTime = DateTime.UtcNow + Duration;
            Running = true;
        }

        public void Check()
        {
            if (Running && RemainingTime == TimeSpan.Zero)
            {
                Running = false;
                if (finished != null)
                    finished();
            }
        }
    }
}
