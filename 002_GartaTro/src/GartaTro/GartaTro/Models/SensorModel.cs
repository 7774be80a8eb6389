/*
 * A sensor with a description, an optional current value, a unit of measurement and a list of
 * timed readings.
 */
using System.Collections.Generic;

namespace GartaTro.Models
{
    public class SensorModel
    {
        public string SensorDescription { get; set; }

        public double? Value { get; set; }

        public UnitOfMeasurementModel UnitOfMeasurement { get; set; }

        public List<SensorReadingModel> Readings { get; set; }
    }
}
