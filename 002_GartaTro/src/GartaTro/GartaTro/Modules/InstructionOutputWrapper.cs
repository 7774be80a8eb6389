/*
 * Bundles one instruction log with a separate list of lists of looped logs.
 */
using System.Collections.Generic;

namespace GartaTro.Modules
{
    public class InstructionOutputWrapper
    {
        public InstructionLogModel InstructionOutputLog { get; set; }
        public List<List<InstructionLogModel>> LoopedInstructions { get; set; }
    }
}
