/*
 * Holds the app's shared named values in one static class, grouped into nested static classes by
 * concern: culture names, cache keys, message keys, preference keys, log labels, date formats and
 * event-log texts. Apart from one Path.Combine call and string interpolation, nothing here runs
 * logic. Values are read by name, for example GlobalConstants.CacheKey.Site. Most fields are
 * static readonly, so each class sets them once, in declaration order, when it is first used. That
 * order is why the base words in EventLogConstants come before the texts built from them. A few
 * fields lack readonly and can be reassigned at runtime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace GartaTro
{
    public static partial class GlobalConstants
    {
        /// <summary>
        /// The only const field. Its value is copied into each calling assembly at compile time,
        /// whereas the static readonly fields below are read at runtime. Callers compiled against
        /// an old value keep it until they are rebuilt.
        /// </summary>
        public const string versioningConstant = "v";
        public static readonly int StartInstructionOrder = 1;
        /// <summary>
        /// Unlike its neighbours, this field is neither const nor readonly, so code can reassign it
        /// at runtime, and later readers see the new value.
        /// </summary>
        public static int AccessibleRoleId = 6;
        public static readonly string DefaultInstructionName = "static";
        /// <summary>
        /// These three type labels equal the Name of the matching System types, for example
        /// typeof(double).Name is "Double" and typeof(bool).Name is "Boolean".
        /// </summary>
        public static readonly string DataTypeBoolean = "Boolean";
        public static readonly string DataTypeDouble = "Double";
        public static readonly string DateTypeDateTime = "DateTime";
        /// <summary>
        /// The pattern accepts an optional sign, one to three digits, an optional decimal part of
        /// one or two digits, and an optional trailing percent sign. "-18.5", "+100.25" and "72%"
        /// match. "1000" (four digits), "3.141" (three decimals), "5." and ".5" do not.
        /// </summary>
        public static readonly string TemperatureRegex = @"^[-+]?[0-9]\d{0,2}(\.\d{1,2})?%?$";
        /// <summary>
        /// Path.Combine joins the two segments with the platform's directory separator, so the
        /// result is a relative path two levels deep with no root or drive.
        /// </summary>
        public static readonly string MediaSaveDirectory = Path.Combine("MilavexConnectedFoodSafety", "Images");
        public static readonly string MediaDefaultName = "MediaImage.jpg";
        public static readonly string ImageConstant = "Img-";
        public static readonly string JpegExtension = ".Jpg";
        public static readonly string HyphenConstant = "-";
        public static readonly int CompressionConstant = 80;
        /// <summary>
        /// String equality in .NET is ordinal and case-sensitive by default, so "Active" does not
        /// equal this lowercase value unless a case-insensitive comparison is used.
        /// </summary>
        public static readonly string DefaultState = "active";
        /// <summary>
        /// This is a path only, with no scheme or host. If it is resolved through System.Uri
        /// against a base address, the leading slash replaces any path the base already has.
        /// </summary>
        public static readonly string NotificationReminderURL = "/notificationapi/Notification/SaveNotification";
        public static readonly double LuminosityIntensity = 0.1;
        /// <summary>
        /// The colon is followed by a space, so joining a label and a value with it yields "Label:
        /// value".
        /// </summary>
        public static readonly string ColonConstant = ": ";
        public static readonly string PhotoDbName = "photo.db";
        /// <summary>
        /// Both expiries are whole days. The value for photos not yet synced is twice this one: 20
        /// against 10.
        /// </summary>
        public static readonly int PhotoExpiryInDays = 10;
        public static readonly int UnsyncedPhotoExpiryInDays = 20;
        public static readonly string ApplicationDbId = "com.jalberio.gartatro";
        /// <summary>
        /// 500 milliseconds is half a second.
        /// </summary>
        public static readonly int BlockingUiTimeoutInMillis = 500;

        /// <summary>
        /// The first three names share the prefix "extension_", and the last three are the same
        /// words in camelCase without it. Each is a plain string key; nothing here maps one to the
        /// other.
        /// </summary>
        public static class OIDC
        {
            public static readonly string siteIdExtension = "extension_siteid";
            public static readonly string clientIdExtension = "extension_clientid";
            public static readonly string roleIdExtension = "extension_roleid";
            public static readonly string SiteId = "siteId";
            public static readonly string ClientId = "clientId";
            public static readonly string RoleId = "roleId";
            /// <summary>
            /// Neither the field nor its array is read-only. Code can replace the array or change
            /// its element in place, and every reader shares that one array instance.
            /// </summary>
            public static string[] Scopes = new[] { "" };
        }

        /// <summary>
        /// Culture names in the language or language-region form that CultureInfo accepts. "en" and
        /// "ms" are neutral, giving only a language, while the rest also fix a region, which
        /// governs formats such as date separators and month names.
        /// </summary>
        public static class LanguageConstants
        {
            public static readonly string English = "en";
            public static readonly string English_Uk = "en-GB";
            public static readonly string English_Us = "en-US";
            public static readonly string Malaysian = "ms";
            public static readonly string French = "fr-FR";
            public static readonly string Dutch = "nl-NL";
            public static readonly string Switzerland_German = "de-CH";
        }
        /// <summary>
        /// Every value here equals its field name, and all 34 are distinct, so no two keys address
        /// the same entry. Keeping a new value distinct keeps that true.
        /// </summary>
        public static class CacheKey
        {
            public static readonly string SiteSuppliers = "SiteSuppliers";
            public static readonly string SiteProducts = "SiteProducts";
            public static readonly string SiteModules = "SiteModules";
            public static readonly string ModuleLog = "ModuleLog";
            public static readonly string SiteStaff = "SiteStaff";
            public static readonly string SitePreference = "SitePreference";
            public static readonly string ModuleTraceability = "ModuleTraceability";
            public static readonly string ClientDeliveryTypes = "ClientDeliveryTypes";
            public static readonly string ClientSyncEndPoint = "ClientSyncEndPoint";
            public static readonly string ClientSuppliers = "ClientSuppliers";
            public static readonly string Site = "Site";
            public static readonly string ClientCustomListDetail = "ClientCustomListDetail";
            public static readonly string CreateModuleLog = "CreateModuleLog";
            public static readonly string InProgressModuleLogs = "InProgressModuleLogs";
            public static readonly string AllNotifications = "AllNotifications";
            public static readonly string NotificationDismiss = "NotificationDismiss";
            public static readonly string NotificationReasons = "NotificationReasons";
            public static readonly string NotificationCorrectiveActions = "NotificationCorrectiveActions";
            public static readonly string GetAllModuleLogs = "GetAllModuleLogs";
            public static readonly string TimerInstruction = "TimerInstruction";
            public static readonly string TimerStartInstruction = "TimerStartInstruction";
            public static readonly string DateWiseModuleLogs = "DateWiseModuleLogs";
            public static readonly string SingleModule = "SingleModule";
            public static readonly string Files = "Files";
            public static readonly string Reminders = "Reminders";
            public static readonly string Photos = "Photos";
            public static readonly string PhotoInstruction = "PhotoInstruction";
            public static readonly string SiteDetails = "SiteDetails";
            public static readonly string Refrigeration = "Refrigeration";
            public static readonly string RefrigerationCabins = "RefrigerationCabins";
            public static readonly string DateTimeDefault = "DateTimeDefault";
            public static readonly string ClientDetails = "ClientDetails";
            public static readonly string ProductSupplierMappings = "ProductSupplierMappings";
            public static readonly string GlobalModuleLogsIdMapper = "GlobalModuleLogsIdMapper";
        }

        public static partial class MessagingCenterMessageKeys
        {
            public static readonly string LoginRequired = "LoginRequired";
            public static readonly string LoginSucceeded = "LoginSucceeded";
            public static readonly string ModulesSynced = "ModulesSynced";
            public static readonly string InProgressModulesSynced = "InProgressModulesSynced";
            public static readonly string NotificationMessageCenterKey = "NotificationMessageCenterKey";
            /// <summary>
            /// Unlike the other keys in this class, its value differs from its field name.
            /// </summary>
            public static readonly string NotificationMessageCenterSubscriberKey = "SubscribeFCMNotification";
            public static readonly string ImageSyncMessageKey = "ImageSyncMessageKey";
            public static readonly string OnRequestSucceeded = "OnRequestSucceeded";
        }

        /// <summary>
        /// Five fields here, IsSynced through IsClientActive, lack readonly and can be reassigned
        /// at runtime. The rest are fixed once the class is initialized.
        /// </summary>
        public static class PreferencesKey
        {
            public static readonly string SiteId = "SiteId";
            public static readonly string RoleId = "RoleId";
            public static readonly string ClientId = "ClientId";
            public static readonly string TokenExpiryTime = "TokenExpiryTime";
            public static readonly string AuthenticationToken = "AuthenticationToken";
            public static readonly string RefreshToken = "RefreshToken";
            public static readonly string AzureDeviceToken = "AzureDeviceToken";
            public static string IsSynced = "IsSynced";
            public static string IsNavigatedFromNotification = "IsNavigatedFromNotification";
            public static string NotificationMessage = "NotificationMessage";
            public static string IsSiteActive = "IsSiteActive";
            public static string IsClientActive = "IsClientActive";
            /// <summary>
            /// Its value is the single letter "C" rather than a copy of its field name as in the
            /// other keys.
            /// </summary>
            public static readonly string CelsiusUnit = "C";
            public static readonly string ClientStylePreference = "ClientStylePreference";
            public static readonly string IsValidCompanyId = "IsValidCompanyId";
            public static readonly string IsValidPremiseId = "IsValidPremiseId";
        }

        public static class LoggingConstants
        {
            /// <summary>
            /// This differs from CreatedOn further down ("Date-Created On" against "Created On"),
            /// so the two are not interchangeable in string comparisons.
            /// </summary>
            public static readonly string CreatedOnString = "Date-Created On";
            public static readonly string StaffString = "Staff";
            /// <summary>
            /// This holds the same text as ModuleLogID further down, so either field gives the same
            /// result wherever only the string is compared.
            /// </summary>
            public static readonly string ModuleLogIDString = "ModuleLogID";
            public static readonly string SignatureString = "Signature";
            public static readonly string DateString = "Date";
            public static readonly string DateTypeString = "DateType";
            public static readonly string Photo = "Photo";
            public static readonly string NormalList = "Normal List";
            public static readonly string ProductList = "Product List";
            public static readonly string SupplierList = "Supplier List";
            public static readonly string YesNoList = "Yes/No List";
            public static readonly string CorrectiveActions = "Corrective Actions";
            public static readonly string CorrectiveActionsDescriptions = "Descriptions";
            public static readonly string LoopedInstruction = "LoopedInstruction";
            public static readonly string ModuleLogID = "ModuleLogID";
            public static readonly string ProductName = "Products";
            public static readonly string NUBD = "NUBD";
            public static readonly string CreatedOn = "Created On";
            public static readonly string SignedOffBy = "SignedOff By";
            public static readonly string SignedOffOn = "SignedOff On";
            public static readonly string Temperature = "Temperature";
            public static readonly string PCFSBlobContainerName = "pcfslogphotos";
            /// <summary>
            /// In .NET custom formats, T and Z are not specifiers and are copied literally, so the
            /// output has the shape 0000-00-00T00:00:00Z. The Z is only true if the DateTime being
            /// formatted is already UTC, because the formatter performs no conversion. The ':' is
            /// the culture's time separator.
            /// </summary>
            public static readonly string ISODateFormat = @"yyyy-MM-ddTHH:mm:ssZ";
            /// <summary>
            /// In .NET custom formats, '/' and ':' stand for the current culture's date and time
            /// separators. The printed separators therefore depend on the culture unless an
            /// invariant culture is passed, and parsing needs the same culture.
            /// </summary>
            public static readonly string DateTimeInstructionDateFormat = @"dd/MM/yyyy HH:mm:ss";
            public static readonly string Celcius = @"°C";
            public static readonly string Fahrenheit = @"°F";
            public static readonly string BatchNumber = "Batch";
            public static readonly string OUBD = "OUBD";
            public static readonly string Name = "Name";
            public static readonly string Yes = "Yes";
            public static readonly string No = "No";
            public static readonly string TimerStart = "Start";
            public static readonly string TimerEnd = "End";
        }

        public static class DateTimeFormatConstants
        {
            /// <summary>
            /// ddd and MMM print the culture's abbreviated day and month names, so this text
            /// changes with the current culture. HH is the 24-hour clock.
            /// </summary>
            public static readonly string RefrigerationDateFormat = "ddd, dd MMM, yyyy, HH:mm:ss";
            /// <summary>
            /// TimeSpan custom formats reject unescaped literal characters, so the colon is escaped
            /// here. This string works with TimeSpan.ToString, giving "02:05" for 125 seconds.
            /// </summary>
            public static readonly string TimeMinutesSecondsFormat = @"mm\:ss";
            /// <summary>
            /// The colon is unescaped. That suits DateTime formatting, where ':' is the culture's
            /// time separator, but TimeSpan.ToString with this string throws FormatException.
            /// </summary>
            public static readonly string DateMinutesSecondsFormat = @"mm:ss";
            public static readonly string DateHoursMinutesSecondsFormat = @"HH:mm:ss";
            /// <summary>
            /// fff prints milliseconds as three digits, so 2 minutes 5.07 seconds past the hour
            /// renders as "02:05.070". Lowercase mm is minutes, not the month.
            /// </summary>
            public static readonly string DateMinutesSecondsMilliSecondsFormat = @"mm:ss.fff";
            public static readonly string DateFormat = @"dd/MM/yyyy";
            /// <summary>
            /// "o" is the round-trip standard format. It is culture-invariant, keeps fractional
            /// seconds to seven digits, and includes the offset or a Z according to the DateTime's
            /// Kind.
            /// </summary>
            public static readonly string ISO_8601_StringFormater = @"o";
            public static readonly string DateSeperator = "-";
        }

        /// <summary>
        /// Called, Clicked, Started and Finished must stay above the fields that interpolate them.
        /// Static readonly fields initialize in textual order, so a base word moved below would
        /// still be null when used, and the interpolation would drop it.
        /// </summary>
        public static class EventLogConstants
        {
            public static readonly string Called = "Called";
            public static readonly string Clicked = "Clicked";
            public static readonly string Started = "Started";
            public static readonly string Finished = "Finished";
            /// <summary>
            /// Interpolation runs once at type initialization, so this holds "App OnStart Called".
            /// </summary>
            public static readonly string AppOnStartCalled = $"App OnStart {Called}";
            public static readonly string AppOnSleepCalled = $"App OnSleep {Called}";
            public static readonly string AppOnResumeCalled = $"App OnResume {Called}";
            public static readonly string ConstructorCalled = $"Constructor {Called}";
            public static readonly string CardViewClicked = $"Card View {Clicked}";
            public static readonly string ScanningStarted = "Bluetooth Device Started Scanning";
            public static readonly string ScanningStoped = "Bluetooth Device Stoped Scanning";
            public static readonly string SelectedDevice = "Selected Device is";
            public static readonly string ConnectionStatus = "Toggling status";
            public static readonly string DeviceScanStarted = $"Device Scan {Started}";
            public static readonly string OnNewDeviceCalled = $"On New Device {Called}";
            public static readonly string EnableBluetoothDeviceConnectionCalled = $"Enable Bluetooth Device Connection {Called}";
            public static readonly string ExecuteBluetoothStateChangedCalled = $"Execute Bluetooth State Changed {Called}";
            public static readonly string OnDeviceNotificationReceivedCalled = $"On Device Notification Received {Called}";
            public static readonly string OnScanCompleteCalled = $"On Scan Complete Called {Called}";
            public static readonly string DeviceConnectionStateChangedCalled = $"Device Connection State Changed{Called}";
            public static readonly string UnexpectedDeviceDisconnectionCalled = $"Unexpected Device Disconnection {Called}";
            public static readonly string StopDeviceScanCalled = $"Stop Device Scan {Called}";
            public static readonly string PerformScanCompleteCalled = $"Perform Scan Complete {Called}";
            public static readonly string IsDeviceConnectedCalled = $"Is Device Connected {Called}";
            public static readonly string PerformScanCompleteAfterFilterDeviceList = "Perform Scan Complete After Filter DeviceList"; 
            public static readonly string IsBluetoothDeviceEnabledCalled = $"Is Bluetooth Device Enbled {Called}";
            public static readonly string ConnectionRequest = "Requesting Connection";
            public static readonly string DisconnectionRequest = "Requesting Connection";
            public static readonly string ConnectionLostReason = "ConnectionLostReason";
            public static readonly string DeviceListAfterScanning = "DeviceListAfterScanning";
            public static readonly string DeviceNameFound = "DeviceNameFound";
            public static readonly string Rescan = "Rescan Started on Unexpected Shutoff";
            public static readonly string StartInstructionCalled = $"Start Instruction {Called}";
            public static readonly string NotificationIconClicked = $"Notificat Icon {Clicked}";
            /// <summary>
            /// This and several later texts end with a space, so a value appended directly after
            /// them stays separated from the label.
            /// </summary>
            public static readonly string BackgroundJobStarted = $"Background Job Started ";
            public static readonly string BackgroundJobFinished = $"Background Job Finished ";
            public static readonly string APIPollingTriggered = "Api Polling Triggered";
            public static readonly string MenuItemClicked = $"Menu Item {Clicked}";
            public static readonly string PostDataOnlineCalled = $"Post Data Online {Called}";
            public static readonly string CancelAllCalled = $"Cancel All {Called}";
            public static readonly string AddToCurrentLogCalled = $"Add To Current Log {Called}";
            public static readonly string NetworkChangedCalled = $"Network Access Changed {Called}";
            public static readonly string UnblockingUiWaitCalled = $"UnblockUi waiting for semaphore {Called}";
            public static readonly string Exception = "Exception";
            public static readonly string Reading = $"Reading{Clicked}";
            public static readonly string CommandExecutionStarted = "Command Execution Started";
            public static readonly string CommandExecutionFinished = "Command Execution Finished";
            public static readonly string ActiveCommandCount = "Active Command Count ";
            public static readonly string TaskCancelled = "Task Cancelled ";
            public static readonly string IsRunning = "Is Running ";
            public static readonly string NotificationReceivedMessageCenterEventCalled = $"Notification Received Message Center Event {Called}";
            public static readonly string ClearCacheCalled = $"Clear Cache {Called}";
            public static readonly string CacheGetByKeyCalled = $"Cache Get By Key {Called}";
            public static readonly string CacheSaveByKeyCalled = $"Cache Save By Key {Called}";
            public static readonly string UnblockingUiReleaseCalled = $"UnblockUi Release Semaphore {Called}";
            public static readonly string BlockingUiReleaseCalled = $"BlockUi Release Semaphore {Called}";
            public static readonly string BlockingUiWaitCalled = $"BlockUi Waiting for Semaphore {Called}";
            public static readonly string CommandExecuteWithParameterStarted = $"Command execute with parameter {Started}";
            public static readonly string PostAsyncFinished = $"Post Async {Finished}";
            public static readonly string PostAsyncStarted = $"Post Async {Started}";
            public static readonly string PostDataOnlineFinished = $"Post Data Online {Finished}";
            public static readonly string SavePostDataToQueueCalled = $"Save Post Data To Queue {Called}";
            public static readonly string GetAvailableTaskCalled = $"Get Available Task From Queue {Called}";
            public static readonly string SaveQueueDataToCacheCalled = $"Save Queue Data To Cache {Called}";
            public static readonly string OnTaskFinishedCalled = $"On Task Finished {Called}";
            public static readonly string FetchItemOnlineStarted = $"Fetching Item From Online {Started}";
            public static readonly string FetchItemOnlineFinished = $"Fetching Item From Online {Finished}";
            public static readonly string IsSuccess = "Is Success ";
            public static readonly string ViewModelInitialized = $"View Model Initialized {Called}";
        }

        /// <summary>
        /// The enum is nested in the static class and is referenced as
        /// GlobalConstants.BluetoothState.
        /// </summary>
        public enum BluetoothState
        {
            /// <summary>
            /// (BluetoothState)10 equals StateOff. default(BluetoothState) is 0, which has no name
            /// here, and any other int cast to this type is an unnamed value.
            /// </summary>
            StateOff = 10,
        }

        public static class FileExtensionConstants
        {
            /// <summary>
            /// The value includes the leading dot, the form Path.GetExtension returns. An ordinal
            /// comparison treats ".CSV" as different.
            /// </summary>
            public static readonly string Csv = ".csv";
        }
    }
}
