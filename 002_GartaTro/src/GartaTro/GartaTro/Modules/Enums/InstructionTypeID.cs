/*
 * Instruction kinds numbered explicitly from 1 to 20. YesNoList, CorrectiveActionList and
 * NormalList share names with ListType members but hold 13 to 15 here, not 1 to 3, so casting
 * between the two enums does not map them.
 */
using System;

namespace GartaTro.Modules
{
    public enum InstructionTypeID
    {
        DeliveryType = 1,
        SupplierList = 2,
        ProductList = 3,
        CustomList = 4,
        EntryField = 5,
        Information = 6,
        DateTime = 7,
        Temperature = 8,
        Signature = 9,
        Loop = 10,
        If = 11,
        Timer = 12,
        YesNoList = 13,
        CorrectiveActionList = 14,
        NormalList = 15,
        Traceability = 16,
        TraceabilityStatus = 17,
        NewExistingProduct = 18,
        Photo = 19,
        Staff = 20
    }
}
