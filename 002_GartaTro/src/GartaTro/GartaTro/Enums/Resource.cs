/*
 * Selects the resource an ICacheProxy call works on. Values follow declaration order, with
 * SingleModule at 0, so inserting or reordering members shifts every later value, including any
 * that are already stored.
 */
namespace GartaTro.Enums
{
    public enum Resource
    {
        SingleModule,

        Modules,

        Products,

        Staffs,

        DeliveryTypes,

        Suppliers,

        CustomList,

        Preferences,

        Traceability,

        Notifications,

        Reasons,

        CorrectiveActions,

        ModuleLog,

        CreateModuleLog,

        UpdateModuleLog,

        DateWiseModuleLogs,

        NotificationAlert,

        NotificationAlarm,

        NotificationReasons,

        InProgressModuleLogs,

        SiteDetail,

        Locations,

        Photos,

        TimerReminder,

        ClientDetails,

        ProductSupplierMappings,

        Files,

        FileUpload,
    }
}
