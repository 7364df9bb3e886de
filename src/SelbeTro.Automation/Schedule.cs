using System;

namespace SelbeTro.Automation
{
    /// <summary>
    /// A daily run-at time (hour, minute, second).
    /// </summary>
    public class Schedule
    {
        private int _hour;
        private int _minute;
        private int _second;

        public Schedule(int hour, int minute, int second)
        {
            if (hour < 0 || hour > 23 || minute < 0 || minute > 59 || second < 0 || second > 59)
                throw new ArgumentOutOfRangeException("schedule", hour + ":" + minute + ":" + second);
            _hour = hour;
            _minute = minute;
            _second = second;
        }

        public int Hour { get { return _hour; } }

        public int Minute { get { return _minute; } }

        public int Second { get { return _second; } }

        /// <summary>
        /// The first run-at time strictly later than the given time.
        /// </summary>
        public DateTime GetNextRuntime(DateTime after)
        {
            DateTime next = after.Date.AddHours(_hour).AddMinutes(_minute).AddSeconds(_second);
            return CompareRunatTime(next, after) > 0 ? next : next.AddDays(1);
        }

        /// <summary>
        /// Compares two run-at times to the second: above zero when a is later than b.
        /// </summary>
        public static int CompareRunatTime(DateTime a, DateTime b)
        {
            return (a.Ticks / TimeSpan.TicksPerSecond).CompareTo(b.Ticks / TimeSpan.TicksPerSecond);
        }

        public override string ToString()
        {
            return string.Format("{0:00}:{1:00}:{2:00}", _hour, _minute, _second);
        }
    }
}
