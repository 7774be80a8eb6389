/*
 * A unit of measurement given only by its abbreviation.
 */
namespace GartaTro.Models
{
    public class UnitOfMeasurementModel
    {
        public string UmAbbreviated { get; set; }
    }
}
