using System;

namespace GartaTro.Models
{
    /// <summary>
    /// A sensor value at a time, for the cabinet's temperature chart.
    /// </summary>
    public class SensorReadingModel
    {
        public DateTime ReadingTime { get; set; }

        public double Value { get; set; }
    }
}
