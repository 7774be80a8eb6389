/*
 * A timer's identity, start time, remaining span, last change time and finished flag, held as
 * plain fields with no logic.
 */
using System;

namespace GartaTro.Models
{
    public class TimerInstance
    {
        public int TimerInstanceId { get; set; }

        public string Key { get; set; }

        public string InstructionName { get; set; }

        public DateTime StartTime { get; set; }

        public TimeSpan TimeLeft { get; set; }

        public DateTime ModifiedAt { get; set; }

        public bool IsTimerFinished { get; set; }
    }
}
