/*
 * One filled-in module log with its audit fields, sign-off data, sync flag and instruction outputs
 * in two shapes.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using GartaTro.Modules;

namespace GartaTro.Models
{
    public class ModuleLogModel
    {
        public string Id { get; set; }

        public string OfflineID { get; set; }

        public string ModuleID { get; set; }

        public string ModuleName { get; set; }

        public int ModuleType { get; set; }

        public int SiteID { get; set; }

        public int ClientID { get; set; }

        public string CreatedBy { get; set; }

        public int CreatedByID { get; set; }

        public DateTime CreatedOn { get; set; }

        public string ModifiedBy { get; set; }

        public int ModifiedByID { get; set; }

        public DateTime ModifiedOn { get; set; }

        public int Status { get; set; }

        public string SignedOffBy { get; set; }

        /// <summary>
        /// Nullable, unlike CreatedOn and ModifiedOn, which read as DateTime.MinValue when never
        /// set.
        /// </summary>
        public DateTime? SignedOffOn { get; set; }

        public bool IsSynced { get; set; }

        public List<InstructionLogModel> InstructionsOutput { get; set; }

        /// <summary>
        /// Members are added to each ExpandoObject at runtime, so their names are known only to the
        /// code that fills them.
        /// </summary>
        public List<ExpandoObject> DisplayOutputInstructions { get; set; }
    }
}
