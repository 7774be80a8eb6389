using System.Collections.Generic;

namespace GartaTro.Models
{
    /// <summary>
    /// A row of the log history: a field of a module log, or a log with its fields in listItems.
    /// </summary>
    public class InstructionDisplayModel
    {
        public string FieldName { get; set; }

        public string FieldValue { get; set; }

        public string StaffName { get; set; }

        public string ModuleLogId { get; set; }

        public bool HasNext { get; set; }

        public string SignatureData { get; set; }

        public List<string> PhotoData { get; set; }

        public List<InstructionDisplayModel> listItems { get; set; }
    }
}
