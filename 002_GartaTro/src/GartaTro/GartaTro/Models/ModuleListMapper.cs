/*
 * Maps the JSON key "ModuleList" onto DataList, the list member that IResponseListMapper exposes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GartaTro.Models
{
    public class ModuleListMapper : IResponseListMapper<ModuleModel>
    {
        [JsonProperty("ModuleList")]
        public List<ModuleModel> DataList { get; set; }
    }
}
