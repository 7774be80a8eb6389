using GartaTro.Modules;

namespace GartaTro.ModuleLogsOfflineConverter
{
    /// <summary>
    /// Instruction kinds as the log-history converter names them; each one is the InstructionTypeID whose log carries the fields it reads.
    /// The last three have no instruction type in this app.
    /// </summary>
    public enum InstructionTypeEnum
    {
        /// <summary>
        /// Each value is the InstructionTypeID number itself, so casting between the two enums
        /// keeps its meaning, and renumbering InstructionTypeID moves these values with it.
        /// </summary>
        CHECKIN = (int)InstructionTypeID.DeliveryType,

        SUPPLIERSELECTION = (int)InstructionTypeID.SupplierList,

        PRODUCTSELECTION = (int)InstructionTypeID.ProductList,

        SELECTCORRECTIVEACTION = (int)InstructionTypeID.CustomList,

        NUMBERTEXTENTRY = (int)InstructionTypeID.EntryField,

        DATETIME = (int)InstructionTypeID.DateTime,

        THERMOMETERINPUT = (int)InstructionTypeID.Temperature,

        SIGN = (int)InstructionTypeID.Signature,

        TIMERINPUT = (int)InstructionTypeID.Timer,

        DBQUESTION = (int)InstructionTypeID.YesNoList,

        VISUALEXAM = (int)InstructionTypeID.CorrectiveActionList,

        SELECT = (int)InstructionTypeID.NormalList,

        COUNTER = (int)InstructionTypeID.TraceabilityStatus,

        NewBatch = (int)InstructionTypeID.NewExistingProduct,

        PHOTO = (int)InstructionTypeID.Photo,

        /// <summary>
        /// Fixed numbers; they must stay distinct from every mapped value above, or two names would
        /// share one value.
        /// </summary>
        SELECTVERIFY = 101,

        ClearContaminatedSurfaceArea = 102,

        SORTAREASELECTION = 103
    }
}
