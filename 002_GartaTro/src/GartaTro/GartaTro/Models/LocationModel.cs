using System.Collections.Generic;

namespace GartaTro.Models
{
    /// <summary>
    /// The refrigeration units (cabinets) of a site.
    /// </summary>
    public class LocationModel
    {
        public List<UnitListModel> Results { get; set; }
    }
}
