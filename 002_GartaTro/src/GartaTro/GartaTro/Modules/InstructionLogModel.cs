/*
 * Records the logged result of one instruction. There are fields for several kinds of instruction,
 * covering temperatures, conditions, products and suppliers, custom lists, batches and photos.
 * Most are nullable, so a field that doesn't apply to an instruction's kind can stay null. Nested
 * logs hang off LoopedInstructions, which is a list of lists, and off TracableInstructions.
 * InstructionTreeNode starts both of these as empty lists for loop and traceability instructions.
 */
using System;
using System.Collections.Generic;
using GartaTro.Models;
using Newtonsoft.Json;
using GartaTro.Enums;

namespace GartaTro.Modules
{
    public class InstructionLogModel
    {
        public int? LoopOrder { get; set; }
        public int? TraceabilityId { get; set; }
        public int? DeliveryTypeID { get; set; }
        public string DeliveryType { get; set; }
        public double? MinimumTemperature { get; set; }
        public double? MaximumTemperature { get; set; }
        public DateTime? DateTime { get; set; }
        public string FieldName { get; set; }
        public string Value { get; set; }
        public string FieldOne { get; set; }
        public string Operator { get; set; }
        public string FieldTwo { get; set; }
        public string AndOr { get; set; }
        public string TrueConditionInstructions { get; set; }
        public int? FalseConditionInstructions { get; set; }
        public int? EndIfInstructionOrder { get; set; }
        public string ShowOnUI { get; set; }
        public int? CustomListID { get; set; }
        public int? CustomDataID { get; set; }
        public string Title { get; set; }
        public int? ProductId { get; set; }
        public string ProductName { get; set; }
        public string Image { get; set; }
        public int? SupplierID { get; set; }
        public string SupplierName { get; set; }
        public int? TemperatureType { get; set; }
        public bool? IsValid { get; set; }
        public List<CustomListItemModel> List { get; set; }
        public bool? ValidityFlag { get; set; }
        public string Description { get; set; }
        public bool? IsDateOnly { get; set; }
        public bool? IsTimeOnly { get; set; }
        public int InstructionTypeID { get; set; }
        public string InstructionType { get; set; }
        public string InstructionName { get; set; }
        /// <summary>
        /// This is null by default. InstructionTreeNode replaces it with an empty list for an
        /// instruction that has loop children.
        /// </summary>
        public List<List<InstructionLogModel>> LoopedInstructions { get; set; }
        /// <summary>
        /// This is null by default. InstructionTreeNode gives it an empty list for an instruction
        /// that has traceability children.
        /// </summary>
        public List<InstructionLogModel> TracableInstructions { get; set; }
        /// <summary>
        /// InstructionTreeNode sets this to the owning instruction's InstructionName, which is the
        /// same key its name search matches on.
        /// </summary>
        public string InstructionLogId { get; set; }
        public DateTime? NUBD { get; set; }
        public TraceabilityStatus TraceabilityStatusID { get; set; }
        public bool? IsExisting { get; set; }
        public DateTime? OUBD { get; set; }
        public string BatchNumber { get; set; }
        public string StatusName { get; set; }
        public bool IsTraceable { get; set; }
        public int TraceOrder { get; set; }
        public string ListItemId { get; set; }
        public string CreatedBy { get; set; }
        public string ModifiedBy { get; set; }
        public int CreatedByID { get; set; }
        public int ModifiedByID { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public bool IsExistingTraceability { get; set; }

        public DateTime StartTime { get; set; }
        public bool IsPartialLogDateTimeUtcSet { get; set; }
        public Int32 Level { get; set; }
        public List<string> PhotoNames { get; set; }
        /// <summary>
        /// JsonIgnore keeps the photo objects out of Newtonsoft.Json serialization, so only
        /// PhotoNames is carried in serialized logs.
        /// </summary>
        [JsonIgnore]
        public List<PhotoData> PhotoModel { get; set; }
    }
}
