/*
 * Counts down to an end time taken from the UTC clock instead of counting ticks, so late ticks
 * don't skew the time left. SetTime fixes the duration. Start runs a one-second timer whose ticks
 * go to the main thread. Each tick raises TimeChanged until nothing is left, and then the timer
 * stops and raises CountDownFinished. Stop keeps the time left, so a later Start resumes from it.
 */
using System;
using System.Threading;
using GartaTro;
using Xamarin.Forms;

namespace MobileComponents.ViewModels
{
    /// <summary>
    /// Counts down a set time once a second on the UI thread.
    /// </summary>
    public class CountDownTimer : IDisposable
    {
        private DateTime endTime;
        private TimeSpan timeLeft;
        private Timer ticker;

        public Action TimeChanged { get; set; }

        public Action CountDownFinished { get; set; }

        public bool IsRunning { get; private set; }

        /// <summary>
        /// While running, the value is read live from the clock; once stopped, it is the value kept
        /// by SetTime or Stop.
        /// </summary>
        public TimeSpan TimeLeft => IsRunning ? Remaining() : timeLeft;

        /// <summary>
        /// Hours are shown only when at least one is left, so 1h05m gives 01:05:00 while 4m30s uses
        /// the minutes-seconds format.
        /// </summary>
        public string TimeLeftFullStr => TimeLeft.TotalHours >= 1
            ? TimeLeft.ToString(@"hh\:mm\:ss")
            : TimeLeft.ToString(GlobalConstants.DateTimeFormatConstants.TimeMinutesSecondsFormat);

        public void SetTime(TimeSpan t)
        {
            timeLeft = t < TimeSpan.Zero ? TimeSpan.Zero : t;
            endTime = DateTime.UtcNow + timeLeft;
            TimeChanged?.Invoke();
        }

        public void SetTime(int minutes, int seconds)
        {
            SetTime(new TimeSpan(0, minutes, seconds));
        }

        public void Start()
        {
            if (IsRunning)
            {
                return;
            }

            // The end time is rebuilt from the kept time left, so the pause between Stop and Start
            // isn't counted.
            endTime = DateTime.UtcNow + timeLeft;
            IsRunning = true;
            ticker = new Timer(_ => Device.BeginInvokeOnMainThread(Tick), null, TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(1));
        }

        public void Stop()
        {
            if (IsRunning)
            {
                timeLeft = Remaining();
            }

            IsRunning = false;
            ticker?.Dispose();
            ticker = null;
        }

        public void Dispose()
        {
            Stop();
            TimeChanged = null;
            CountDownFinished = null;
        }

        private TimeSpan Remaining()
        {
            var left = endTime - DateTime.UtcNow;
            return left < TimeSpan.Zero ? TimeSpan.Zero : left;
        }

        private void Tick()
        {
            if (!IsRunning)
            {
                return;
            }

            TimeChanged?.Invoke();

            // TimeChanged has already fired on the last tick, so the display reaches zero before
            // CountDownFinished runs.
            if (Remaining() > TimeSpan.Zero)
            {
                return;
            }

            Stop();
            CountDownFinished?.Invoke();
        }
    }
}
