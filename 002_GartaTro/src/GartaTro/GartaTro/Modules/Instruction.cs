/*
 * Describes one step in an instruction list, along with the steps nested inside it through
 * LoopInstructions, TrueConditionInstructions, FalseConditionInstructions and
 * TraceabilityInstructions. InstructionTreeNode turns these nested lists into linked node chains
 * and uses Order to place each step among its siblings.
 */
using GartaTro.Enums;
using System.Collections.Generic;

namespace GartaTro.Modules
{
    public class Instruction
    {
        public int InstructionID { get; set; }

        public string InstructionType { get; set; }

        public int InstructionTypeID { get; set; }

        public string InstructionName { get; set; }

        public string ModelClassName { get; set; }

        /// <summary>
        /// This is the position among siblings. InstructionTreeNode chains steps with consecutive
        /// Order values, starting from GlobalConstants.StartInstructionOrder.
        /// </summary>
        public int Order { get; set; }

        public string Message { get; set; }

        public bool? IsExistingTraceability { get; set; }

        public string HelpText { get; set; }

        public string ExistingHelpText { get; set; }
        public string ExistingMessage { get; set; }
        public string ListName { get; set; }
        public string ListType { get; set; }
        public bool IsOnlyDate { get; set; }
        public int AndOr { get; set; }
        public bool IsOnlyTime { get; set; }
        public string FieldText { get; set; }
        public bool IsNumericField { get; set; }
        public bool IsMultilineField { get; set; }
        public List<IfConditionModel> Conditions { get; set; }
        public List<Instruction> TrueConditionInstructions { get; set; }
        public List<Instruction> FalseConditionInstructions { get; set; }
        public string EndIfInstructionOrder { get; set; }
        public string Text { get; set; }
        public int StartInstructionOrder { get; set; }
        public int EndInstructionOrder { get; set; }
        public string Filter { get; set; }
        public double TimeInSec { get; set; }
        public InstructionLogModel InstructionLog { get; set; }

        /// <summary>
        /// The log is created up front, so InstructionTreeNode can write InstructionLogId and the
        /// nested log lists without checking for null.
        /// </summary>
        public Instruction()
        {
            InstructionLog = new InstructionLogModel();
        }
        public List<Instruction> LoopInstructions { get; set; }
        public List<Instruction> TraceabilityInstructions { get; set; }
        /// <summary>
        /// Only InstructionTreeNode sets this in the shown code, and it only ever sets it to true,
        /// for steps nested at any depth under a loop.
        /// </summary>
        public bool IsInsideLoop { get; set; }
        /// <summary>
        /// InstructionTreeNode overwrites this with the value held by the first step of the same
        /// sibling chain.
        /// </summary>
        public bool IsTraceable { get; set; }
        public int ListID { get; set; }
        public double TimeInMinutes { get; set; }
        public string HookList { get; set; }
        public List<Option> SubOptions { get; set; }

    }
}
