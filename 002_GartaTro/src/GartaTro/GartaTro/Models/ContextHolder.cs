/*
 * Shared, changeable session state made of plain auto-properties. None of them raises change
 * notifications and none is initialized, so every list starts as null, CurrentLoopIteration starts
 * at 0 and both flags start as false until a caller assigns them.
 */
using GartaTro.Modules;
using System.Collections.Generic;

namespace GartaTro.Models
{
    /// <summary>
    /// In-memory state of the signed-in session: the synced site data and the module being logged.
    /// </summary>
    public class ContextHolder
    {
        public List<ModuleModel> Modules { get; set; }

        public List<Staff> StaffList { get; set; }

        public List<Product> Products { get; set; }

        public List<SiteSupplier> Suppliers { get; set; }

        public List<DeliveryType> DeliveryTypesList { get; set; }

        public List<ProductSupplierModel> ProductSupplierList { get; set; }

        /// <summary>
        /// Items grouped into lists by CustomListID, whereas CustomList below is a single flat list
        /// of items.
        /// </summary>
        public List<CustomListMapper> AllCustomLists { get; set; }

        public List<CustomListItemModel> CustomList { get; set; }

        public List<Traceability> Traceabilities { get; set; }

        /// <summary>
        /// Both notification lists hold the same model type, whose DisplayText shows ActionText
        /// when it is set and ReasonText otherwise.
        /// </summary>
        public List<NotificationActionModel> NotificationReasonsList { get; set; }

        public List<NotificationActionModel> NotificationCorrectionActionsList { get; set; }

        public List<ModuleLogModel> InProgressModules { get; set; }

        public List<ModuleLogModel> AllModuleLogs { get; set; }

        public Site CurrentSiteDetails { get; set; }

        public SitePreferences CurrentPreferences { get; set; }

        /// <summary>
        /// Refrigeration wraps a list of units in Results, while Cabinets holds a single unit.
        /// </summary>
        public LocationModel Refrigeration { get; set; }

        public UnitListModel Cabinets { get; set; }

        public ModuleModel CurrentModule { get; set; }

        public ModuleLogModel CurrentModuleLog { get; set; }

        public Staff CurrentStaff { get; set; }

        public Instruction CurrentInstruction { get; set; }

        public int CurrentLoopIteration { get; set; }

        public bool IsNewTimer { get; set; }

        public bool IsModuleInProgress { get; set; }
    }
}
