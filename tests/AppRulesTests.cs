// Rules of the app's own code that the jobs rest on, driven directly: colour intensity for the client's
// style, cache expiry, the instruction tree's lookup by name and the offline log's display fields.
using System;
using System.Collections.Generic;
using System.Linq;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Models;
using GartaTro.ModuleLogsOfflineConverter;
using GartaTro.Modules;
using Xamarin.Forms;
using Xunit;

namespace GartaTro.Tests
{
    [Collection("App")]
    public class AppRulesTests
    {
        [Fact]
        public void BlueCountsInAColoursIntensityAndAHugeNegativeExpiryIsPast()
        {
            Assert.Equal(ColorIntensityEnum.Dark, new Color(0.5, 0.45, 1, 1).GetColorIntensity());
            Assert.Equal(DateTime.MinValue, TimeSpan.FromDays(-1000000).GetExpiration());
        }

        [Fact]
        public void InstructionUnderATraceabilityStepIsFoundByName()
        {
            var trace = new Instruction { InstructionName = "Trace", Order = 2, TraceabilityInstructions = new List<Instruction> { new Instruction { InstructionName = "Batch", Order = 1 } } };
            var root = InstructionTreeNode.PopulateTreeNodeFromInstructions(new List<Instruction> { new Instruction { InstructionName = "Start", Order = 1 }, trace });

            Assert.Equal("Batch", root.FindNodeByInstructionName("Batch")?.InstructionData.InstructionName);
        }

        [Fact]
        public void OfflineExistingBatchShowsItsOUBD()
        {
            var batch = new InstructionLogModel { InstructionTypeID = (int)InstructionTypeEnum.NewBatch, IsExisting = true, ProductName = "Milk", OUBD = new DateTime(2026, 12, 1) };
            var log = new ModuleLogModel { ModuleID = "M1", InstructionsOutput = new List<InstructionLogModel> { batch } };

            var shown = (IDictionary<string, object>)new ModuleLogOfflineConverter(null, null).GetAllModuleLogsWithDyamicProperties(new List<ModuleLogModel> { log }).Single().DisplayOutputInstructions.Single();
            Assert.Contains(shown.Keys, key => key.Contains(GlobalConstants.LoggingConstants.OUBD));
        }
    }
}
