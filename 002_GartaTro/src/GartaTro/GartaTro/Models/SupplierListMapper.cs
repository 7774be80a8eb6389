/*
 * Maps the JSON key "SupplierList" onto DataList for IResponseListMapper.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GartaTro.Models
{
    public class SupplierListMapper : IResponseListMapper<SiteSupplier>
    {
        [JsonProperty("SupplierList")]
        public List<SiteSupplier> DataList { get; set; }
    }
}
