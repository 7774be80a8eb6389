/*
 * Declares the remote operations the app calls. Each is asynchronous and returns a ResponseModel
 * wrapping the payload: lists keyed by site or client id, single items, and posts that yield a
 * string payload. IgnoreCache is a settable flag for the whole service, and CancelRunningRequests
 * is the one synchronous member.
 */
using GartaTro.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace GartaTro.API
{
    public interface IApiService
    {
        bool IgnoreCache { get; set; }

        void CancelRunningRequests();

        /// <summary>
        /// Unlike most lookups here, the module id is a string, not an int.
        /// </summary>
        Task<ResponseModel<ModuleModel>> GetModuleByIdAsync(string id);
        Task<ResponseModel<List<ModuleModel>>> GetModulesBySiteIdAsync(int id);
        Task<ResponseModel<List<DeliveryType>>> GetClientDeliveryTypesByIdAsync(int clientId);
        Task<ResponseModel<List<SiteSupplier>>> GetSuppliersBySiteIdAsync(int siteId);
        Task<ResponseModel<List<Product>>> GetProductsBySiteIdAsync(int siteId);
        Task<ResponseModel<List<Staff>>> GetAllStaffBySiteIdAsync(int siteId);
        Task<ResponseModel<SitePreferences>> GetSitePreferencesAsync(int siteId);
        Task<ResponseModel<List<CustomListMapper>>> GetAllCustomListByClientId(int clientId);
        Task<ResponseModel<string>> CreateModuleLog(ModuleLogModel model);
        Task<ResponseModel<string>> PostTraceabilityDataAsync(Traceability traceability);
        Task<ResponseModel<List<ModuleLogModel>>> GetAllModulelogsByStatus(ModuleLogRequestModel model);
        Task<ResponseModel<List<ModuleLogModel>>> GetAllModulelogs(ModuleLogRequestModel model);
        Task<ResponseModel<LocationModel>> GetAllCabinetDataBySiteIdAsync(int siteId);
        Task<ResponseModel<UnitListModel>> GetCabinetDetailsByUnitIDAsync(int siteId, string unitId);
        /// <summary>
        /// Overload of the unit lookup that adds a from date and a to date, both passed as strings.
        /// </summary>
        Task<ResponseModel<UnitListModel>> GetCabinetDetailsByUnitIDAsync(int siteId, string unitId, string fromDate, string toDate);
        Task<ResponseModel<List<Traceability>>> GetTraceabilityDataAsync(int siteId);
        Task<ResponseModel<List<NotificationsListDisplayModel>>> GetAllNotificationsBySiteIDAsync(int siteId);
        Task<ResponseModel<List<NotificationActionModel>>> GetNotificationReasonsByClientIDAsync(int clientId);
        Task<ResponseModel<string>> PostAlertNotificationDismiss(int notificationID);
        Task<ResponseModel<List<NotificationActionModel>>> GetNotificationCorrectiveActionsByClientIDAsync(int clientId);
        /// <summary>
        /// Alarm dismissal sends the whole notification model, while alert dismissal sends only its
        /// integer id.
        /// </summary>
        Task<ResponseModel<string>> PostAlarmNotificationDismiss(NotificationsListDisplayModel model);
        Task<ResponseModel<string>> UpdateModuleLog(ModuleLogModel model);
        Task<ResponseModel<string>> UploadPhotos(PhotoData model);
        /// <summary>
        /// Looks up by file name and returns a PhotoData, the same type UploadPhotos accepts.
        /// </summary>
        Task<ResponseModel<PhotoData>> DownloadPhotos(string fileName);
        Task<ResponseModel<Site>> GetSiteDetailsById(int siteId);
        Task<ResponseModel<string>> PostScheduledReminder(ReminderRequest reminderRequest);
        Task<ResponseModel<ClientDetailModel>> GetClientDetailByClientIDAsync(int clientId);
        Task<ResponseModel<List<ProductSupplierModel>>> GetProductSupplierMappingsByClientIDAsync(int clientId);
        Task<ResponseModel<string>> UploadFile(FileData fileData);
    }
}
