/*
 * A module definition with its name, type, logo or local SVG image, and the ordered list of
 * instructions it holds.
 */
using System.Collections.Generic;
using GartaTro.Modules;

namespace GartaTro.Models
{
    public class ModuleModel
    {
        public string ModuleID { get; set; }

        public string ModuleName { get; set; }

        public int ModuleType { get; set; }

        public string Logo { get; set; }

        public string LocalSvgImage { get; set; }

        public List<Instruction> Instruction { get; set; }
    }
}
