/*
 * A view model pairs an instruction type's ID and name with a list of field-name and value string
 * pairs, for instruction output logs.
 */
using System;
using System.Collections.Generic;

namespace GartaTro.ModuleLogsOfflineConverter
{
    public class InstructionOutputLogViewModel
    {
        public int InstructionTypeID { get; set; }
        public string InstructionType { get; set; }
        public List<InstructionOutputLogValue> FieldLists { get; set; }
    }

    public class InstructionOutputLogValue
    {
        public String FieldName { get; set; }
        public String Value { get; set; }
    }
}
