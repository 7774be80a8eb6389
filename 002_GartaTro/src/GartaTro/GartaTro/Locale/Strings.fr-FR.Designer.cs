namespace GartaTro.Locale {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressources fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings_fr_FR {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings_fr_FR() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GartaTro.Locale.Strings.fr-FR", typeof(Strings_fr_FR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DashboardPage_ColdHold {
            get {
                return ResourceManager.GetString("DashboardPage_ColdHold", resourceCulture);
            }
        }
        
        internal static string DashboardPage_CoreCook {
            get {
                return ResourceManager.GetString("DashboardPage_CoreCook", resourceCulture);
            }
        }
        
        internal static string DashboardPage_GoodsIn {
            get {
                return ResourceManager.GetString("DashboardPage_GoodsIn", resourceCulture);
            }
        }
        
        internal static string DashboardPage_HotHold {
            get {
                return ResourceManager.GetString("DashboardPage_HotHold", resourceCulture);
            }
        }
        
        internal static string DashboardPage_Refrigeration {
            get {
                return ResourceManager.GetString("DashboardPage_Refrigeration", resourceCulture);
            }
        }
        
        internal static string FlyoutMenu_History {
            get {
                return ResourceManager.GetString("FlyoutMenu_History", resourceCulture);
            }
        }
        
        internal static string FlyoutMenu_Solretra {
            get {
                return ResourceManager.GetString("FlyoutMenu_Solretra", resourceCulture);
            }
        }
        
        internal static string FlyoutMenu_Notifications {
            get {
                return ResourceManager.GetString("FlyoutMenu_Notifications", resourceCulture);
            }
        }
        
        internal static string FlyoutMenu_Settings {
            get {
                return ResourceManager.GetString("FlyoutMenu_Settings", resourceCulture);
            }
        }
        
        internal static string FlyoutMenu_Sync {
            get {
                return ResourceManager.GetString("FlyoutMenu_Sync", resourceCulture);
            }
        }
        
        internal static string FlyoutMenu_Title {
            get {
                return ResourceManager.GetString("FlyoutMenu_Title", resourceCulture);
            }
        }
        
        internal static string FlyoutPage_Dashboard {
            get {
                return ResourceManager.GetString("FlyoutPage_Dashboard", resourceCulture);
            }
        }
        
        internal static string Global_Back {
            get {
                return ResourceManager.GetString("Global_Back", resourceCulture);
            }
        }
        
        internal static string Global_DegreeCelciusSign {
            get {
                return ResourceManager.GetString("Global_DegreeCelciusSign", resourceCulture);
            }
        }
        
        internal static string Global_DegreeFarenheit {
            get {
                return ResourceManager.GetString("Global_DegreeFarenheit", resourceCulture);
            }
        }
        
        internal static string Global_Dismiss {
            get {
                return ResourceManager.GetString("Global_Dismiss", resourceCulture);
            }
        }
        
        internal static string Global_Error {
            get {
                return ResourceManager.GetString("Global_Error", resourceCulture);
            }
        }
        
        internal static string Global_ErrorOccured {
            get {
                return ResourceManager.GetString("Global_ErrorOccured", resourceCulture);
            }
        }
        
        internal static string Global_ErrorWhileRequest {
            get {
                return ResourceManager.GetString("Global_ErrorWhileRequest", resourceCulture);
            }
        }
        
        internal static string Global_ExceptionMessage {
            get {
                return ResourceManager.GetString("Global_ExceptionMessage", resourceCulture);
            }
        }
        
        internal static string Global_InternetConnectionError {
            get {
                return ResourceManager.GetString("Global_InternetConnectionError", resourceCulture);
            }
        }
        
        internal static string Global_Next {
            get {
                return ResourceManager.GetString("Global_Next", resourceCulture);
            }
        }
        
        internal static string Global_Ok {
            get {
                return ResourceManager.GetString("Global_Ok", resourceCulture);
            }
        }
        
        internal static string Global_Search {
            get {
                return ResourceManager.GetString("Global_Search", resourceCulture);
            }
        }
        
        internal static string Global_Unavailable {
            get {
                return ResourceManager.GetString("Global_Unavailable", resourceCulture);
            }
        }
        
        internal static string HelpPage_Title {
            get {
                return ResourceManager.GetString("HelpPage_Title", resourceCulture);
            }
        }
        
        internal static string LogDetailsPage_Title {
            get {
                return ResourceManager.GetString("LogDetailsPage_Title", resourceCulture);
            }
        }
        
        internal static string LogHistoryPage_Title {
            get {
                return ResourceManager.GetString("LogHistoryPage_Title", resourceCulture);
            }
        }
        
        internal static string LoginPage_Store {
            get {
                return ResourceManager.GetString("LoginPage_Store", resourceCulture);
            }
        }
        
        internal static string LoginPage_User {
            get {
                return ResourceManager.GetString("LoginPage_User", resourceCulture);
            }
        }
        
        internal static string PinUnLockPage_ErrorPinText {
            get {
                return ResourceManager.GetString("PinUnLockPage_ErrorPinText", resourceCulture);
            }
        }
        
        internal static string ModuleListPage_Title {
            get {
                return ResourceManager.GetString("ModuleListPage_Title", resourceCulture);
            }
        }
        
        internal static string PinUnlockPage_StorePin {
            get {
                return ResourceManager.GetString("PinUnlockPage_StorePin", resourceCulture);
            }
        }
        
        internal static string RefrigerationCabinetPage_Title {
            get {
                return ResourceManager.GetString("RefrigerationCabinetPage_Title", resourceCulture);
            }
        }
        
        internal static string StorePinPage_Title {
            get {
                return ResourceManager.GetString("StorePinPage_Title", resourceCulture);
            }
        }
        
        internal static string SyncingPage_MenuTitle {
            get {
                return ResourceManager.GetString("SyncingPage_MenuTitle", resourceCulture);
            }
        }
        
        internal static string SyncingPage_Title {
            get {
                return ResourceManager.GetString("SyncingPage_Title", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_CustomList {
            get {
                return ResourceManager.GetString("SyncLineItem_CustomList", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_DeliveryType {
            get {
                return ResourceManager.GetString("SyncLineItem_DeliveryType", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_Modules {
            get {
                return ResourceManager.GetString("SyncLineItem_Modules", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_Products {
            get {
                return ResourceManager.GetString("SyncLineItem_Products", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_Staff {
            get {
                return ResourceManager.GetString("SyncLineItem_Staff", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_Suppliers {
            get {
                return ResourceManager.GetString("SyncLineItem_Suppliers", resourceCulture);
            }
        }
        
        internal static string Dashboard_NoItem {
            get {
                return ResourceManager.GetString("Dashboard_NoItem", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_Preferences {
            get {
                return ResourceManager.GetString("SyncLineItem_Preferences", resourceCulture);
            }
        }
        
        internal static string Global_Unauthorised {
            get {
                return ResourceManager.GetString("Global_Unauthorised", resourceCulture);
            }
        }
        
        internal static string Global_AddMore {
            get {
                return ResourceManager.GetString("Global_AddMore", resourceCulture);
            }
        }
        
        internal static string Global_All {
            get {
                return ResourceManager.GetString("Global_All", resourceCulture);
            }
        }
        
        internal static string StaffHistory_NoLogsFound {
            get {
                return ResourceManager.GetString("StaffHistory_NoLogsFound", resourceCulture);
            }
        }
        
        internal static string StaffHistory_From {
            get {
                return ResourceManager.GetString("StaffHistory_From", resourceCulture);
            }
        }
        
        internal static string StaffHistory_SelectStaff {
            get {
                return ResourceManager.GetString("StaffHistory_SelectStaff", resourceCulture);
            }
        }
        
        internal static string StaffHistory_To {
            get {
                return ResourceManager.GetString("StaffHistory_To", resourceCulture);
            }
        }
        
        internal static string SignatureLogPage_Title {
            get {
                return ResourceManager.GetString("SignatureLogPage_Title", resourceCulture);
            }
        }
        
        internal static string FlyoutMenu_Dashboard {
            get {
                return ResourceManager.GetString("FlyoutMenu_Dashboard", resourceCulture);
            }
        }
        
        internal static string ThermalDevice_Connected {
            get {
                return ResourceManager.GetString("ThermalDevice_Connected", resourceCulture);
            }
        }
        
        internal static string ThermalDevice_Disconnected {
            get {
                return ResourceManager.GetString("ThermalDevice_Disconnected", resourceCulture);
            }
        }
        
        internal static string SignaturePage_Header_Text {
            get {
                return ResourceManager.GetString("SignaturePage_Header_Text", resourceCulture);
            }
        }
        
        internal static string SignaturePage_Clear {
            get {
                return ResourceManager.GetString("SignaturePage_Clear", resourceCulture);
            }
        }
        
        internal static string SignaturePage_Title {
            get {
                return ResourceManager.GetString("SignaturePage_Title", resourceCulture);
            }
        }
        
        internal static string SignaturePage_ClearButtonText {
            get {
                return ResourceManager.GetString("SignaturePage_ClearButtonText", resourceCulture);
            }
        }
        
        internal static string TraceabilityPage_Existing {
            get {
                return ResourceManager.GetString("TraceabilityPage_Existing", resourceCulture);
            }
        }
        
        internal static string TraceabilityPage_New {
            get {
                return ResourceManager.GetString("TraceabilityPage_New", resourceCulture);
            }
        }
        
        internal static string Global_Traceability {
            get {
                return ResourceManager.GetString("Global_Traceability", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_NotificationCorrectiveActions {
            get {
                return ResourceManager.GetString("SyncLineItem_NotificationCorrectiveActions", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_NotificationReasons {
            get {
                return ResourceManager.GetString("SyncLineItem_NotificationReasons", resourceCulture);
            }
        }
        
        internal static string Header_Corrective_Actions {
            get {
                return ResourceManager.GetString("Header_Corrective_Actions", resourceCulture);
            }
        }
        
        internal static string Header_Notification_Details {
            get {
                return ResourceManager.GetString("Header_Notification_Details", resourceCulture);
            }
        }
        
        internal static string Header_Notification_Reason {
            get {
                return ResourceManager.GetString("Header_Notification_Reason", resourceCulture);
            }
        }
        
        internal static string Header_Notification_Remark {
            get {
                return ResourceManager.GetString("Header_Notification_Remark", resourceCulture);
            }
        }
        
        internal static string TimeSpanAboutAMonth {
            get {
                return ResourceManager.GetString("TimeSpanAboutAMonth", resourceCulture);
            }
        }
        
        internal static string TimeSpanAboutAnHour {
            get {
                return ResourceManager.GetString("TimeSpanAboutAnHour", resourceCulture);
            }
        }
        
        internal static string TimeSpanAboutAYear {
            get {
                return ResourceManager.GetString("TimeSpanAboutAYear", resourceCulture);
            }
        }
        
        internal static string TimeSpanAboutToMins {
            get {
                return ResourceManager.GetString("TimeSpanAboutToMins", resourceCulture);
            }
        }
        
        internal static string TimeSpanInDayAgo {
            get {
                return ResourceManager.GetString("TimeSpanInDayAgo", resourceCulture);
            }
        }
        
        internal static string TimeSpanInHours {
            get {
                return ResourceManager.GetString("TimeSpanInHours", resourceCulture);
            }
        }
        
        internal static string TimeSpanInMins {
            get {
                return ResourceManager.GetString("TimeSpanInMins", resourceCulture);
            }
        }
        
        internal static string TimeSpanInMonth {
            get {
                return ResourceManager.GetString("TimeSpanInMonth", resourceCulture);
            }
        }
        
        internal static string TimeSpanInSecs {
            get {
                return ResourceManager.GetString("TimeSpanInSecs", resourceCulture);
            }
        }
        
        internal static string TimeSpanInYear {
            get {
                return ResourceManager.GetString("TimeSpanInYear", resourceCulture);
            }
        }
        
        internal static string TimeSpanInYesterday {
            get {
                return ResourceManager.GetString("TimeSpanInYesterday", resourceCulture);
            }
        }
        
        internal static string InProgressModulePage_Title {
            get {
                return ResourceManager.GetString("InProgressModulePage_Title", resourceCulture);
            }
        }
        
        internal static string Global_GoToDashboard {
            get {
                return ResourceManager.GetString("Global_GoToDashboard", resourceCulture);
            }
        }
        
        internal static string InProgressModule_StartNew {
            get {
                return ResourceManager.GetString("InProgressModule_StartNew", resourceCulture);
            }
        }
        
        internal static string TimerPage_StartTimer {
            get {
                return ResourceManager.GetString("TimerPage_StartTimer", resourceCulture);
            }
        }
        
        internal static string Global_Finish {
            get {
                return ResourceManager.GetString("Global_Finish", resourceCulture);
            }
        }
        
        internal static string GenericFinishPage_ModuleEndMessage {
            get {
                return ResourceManager.GetString("GenericFinishPage_ModuleEndMessage", resourceCulture);
            }
        }
        
        internal static string TimerPage_StopTimer {
            get {
                return ResourceManager.GetString("TimerPage_StopTimer", resourceCulture);
            }
        }
        
        internal static string PhotoInstruction_ChooseGallery {
            get {
                return ResourceManager.GetString("PhotoInstruction_ChooseGallery", resourceCulture);
            }
        }
        
        internal static string PhotoInstruction_TakePhoto {
            get {
                return ResourceManager.GetString("PhotoInstruction_TakePhoto", resourceCulture);
            }
        }
        
        internal static string Global_No_Data_Found {
            get {
                return ResourceManager.GetString("Global_No_Data_Found", resourceCulture);
            }
        }
        
        internal static string PhotoInstruction_ImageCountOutOfBounds {
            get {
                return ResourceManager.GetString("PhotoInstruction_ImageCountOutOfBounds", resourceCulture);
            }
        }
        
        internal static string Global_Cancel {
            get {
                return ResourceManager.GetString("Global_Cancel", resourceCulture);
            }
        }
        
        internal static string Global_PermissionsUnavailable {
            get {
                return ResourceManager.GetString("Global_PermissionsUnavailable", resourceCulture);
            }
        }
        
        internal static string PhotoInstruction_NoImagesWereSelected {
            get {
                return ResourceManager.GetString("PhotoInstruction_NoImagesWereSelected", resourceCulture);
            }
        }
        
        internal static string Global_Delete {
            get {
                return ResourceManager.GetString("Global_Delete", resourceCulture);
            }
        }
        
        internal static string Global_Delete_Prompt {
            get {
                return ResourceManager.GetString("Global_Delete_Prompt", resourceCulture);
            }
        }
        
        internal static string Logout_String {
            get {
                return ResourceManager.GetString("Logout_String", resourceCulture);
            }
        }
        
        internal static string Global_Cabinets {
            get {
                return ResourceManager.GetString("Global_Cabinets", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_Locations {
            get {
                return ResourceManager.GetString("SyncLineItem_Locations", resourceCulture);
            }
        }
        
        internal static string Global_NotApplicable {
            get {
                return ResourceManager.GetString("Global_NotApplicable", resourceCulture);
            }
        }
        
        internal static string Global_Temperature {
            get {
                return ResourceManager.GetString("Global_Temperature", resourceCulture);
            }
        }
        
        internal static string RefrigerationCabin_Temp {
            get {
                return ResourceManager.GetString("RefrigerationCabin_Temp", resourceCulture);
            }
        }
        
        internal static string CabinetDetailPage_1D {
            get {
                return ResourceManager.GetString("CabinetDetailPage_1D", resourceCulture);
            }
        }
        
        internal static string CabinetDetailPage_1W {
            get {
                return ResourceManager.GetString("CabinetDetailPage_1W", resourceCulture);
            }
        }
        
        internal static string CabinetDetailPage_Custom {
            get {
                return ResourceManager.GetString("CabinetDetailPage_Custom", resourceCulture);
            }
        }
        
        internal static string CHANNEL_ID {
            get {
                return ResourceManager.GetString("CHANNEL_ID", resourceCulture);
            }
        }
        
        internal static string GooglePlayMessage {
            get {
                return ResourceManager.GetString("GooglePlayMessage", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_Site {
            get {
                return ResourceManager.GetString("SyncLineItem_Site", resourceCulture);
            }
        }
        
        internal static string Global_Resolve {
            get {
                return ResourceManager.GetString("Global_Resolve", resourceCulture);
            }
        }
        
        internal static string Error_Message_DeviceUnit_UnMatch {
            get {
                return ResourceManager.GetString("Error_Message_DeviceUnit_UnMatch", resourceCulture);
            }
        }
        
        internal static string Notification_TimerFinished {
            get {
                return ResourceManager.GetString("Notification_TimerFinished", resourceCulture);
            }
        }
        
        internal static string LocalNotificationKey {
            get {
                return ResourceManager.GetString("LocalNotificationKey", resourceCulture);
            }
        }
        
        internal static string Logout_No_Internet {
            get {
                return ResourceManager.GetString("Logout_No_Internet", resourceCulture);
            }
        }
        
        internal static string Message_No_Device_Found {
            get {
                return ResourceManager.GetString("Message_No_Device_Found", resourceCulture);
            }
        }
        
        internal static string Message_Turn_On_Bluetooth {
            get {
                return ResourceManager.GetString("Message_Turn_On_Bluetooth", resourceCulture);
            }
        }
        
        internal static string StaffLogHistory_InValidDateMessage {
            get {
                return ResourceManager.GetString("StaffLogHistory_InValidDateMessage", resourceCulture);
            }
        }
        
        internal static string Global_Alarms {
            get {
                return ResourceManager.GetString("Global_Alarms", resourceCulture);
            }
        }
        
        internal static string NotificationDetailPage_Action {
            get {
                return ResourceManager.GetString("NotificationDetailPage_Action", resourceCulture);
            }
        }
        
        internal static string NotificationDetailPage_DismissedBy {
            get {
                return ResourceManager.GetString("NotificationDetailPage_DismissedBy", resourceCulture);
            }
        }
        
        internal static string NotificationDetailPage_DismissedOn {
            get {
                return ResourceManager.GetString("NotificationDetailPage_DismissedOn", resourceCulture);
            }
        }
        
        internal static string NotificationDetailPage_Message {
            get {
                return ResourceManager.GetString("NotificationDetailPage_Message", resourceCulture);
            }
        }
        
        internal static string NotificationDetailPage_RaisedBy {
            get {
                return ResourceManager.GetString("NotificationDetailPage_RaisedBy", resourceCulture);
            }
        }
        
        internal static string NotificationDetailPage_RaisedOn {
            get {
                return ResourceManager.GetString("NotificationDetailPage_RaisedOn", resourceCulture);
            }
        }
        
        internal static string NotificationDetailPage_Reason {
            get {
                return ResourceManager.GetString("NotificationDetailPage_Reason", resourceCulture);
            }
        }
        
        internal static string NotificationDetailPage_Remark {
            get {
                return ResourceManager.GetString("NotificationDetailPage_Remark", resourceCulture);
            }
        }
        
        internal static string NotificationDetailPage_CabinetName {
            get {
                return ResourceManager.GetString("NotificationDetailPage_CabinetName", resourceCulture);
            }
        }
        
        internal static string SyncLineItem_ClientDetails {
            get {
                return ResourceManager.GetString("SyncLineItem_ClientDetails", resourceCulture);
            }
        }
        
        internal static string SyncingPage_SyncAll {
            get {
                return ResourceManager.GetString("SyncingPage_SyncAll", resourceCulture);
            }
        }
        
        internal static string Settings_ListItem_DumpLogFile {
            get {
                return ResourceManager.GetString("Settings_ListItem_DumpLogFile", resourceCulture);
            }
        }
        
        internal static string SettingsPage_About {
            get {
                return ResourceManager.GetString("SettingsPage_About", resourceCulture);
            }
        }
        
        internal static string SettingsPage_PrivacyPolicy {
            get {
                return ResourceManager.GetString("SettingsPage_PrivacyPolicy", resourceCulture);
            }
        }
        
        internal static string SettingsPage_TermsNConditions {
            get {
                return ResourceManager.GetString("SettingsPage_TermsNConditions", resourceCulture);
            }
        }
        
        internal static string Log_File_Upload_Error {
            get {
                return ResourceManager.GetString("Log_File_Upload_Error", resourceCulture);
            }
        }
        
        internal static string Log_File_Upload_Message {
            get {
                return ResourceManager.GetString("Log_File_Upload_Message", resourceCulture);
            }
        }
        
        internal static string Log_File_Upload_Title {
            get {
                return ResourceManager.GetString("Log_File_Upload_Title", resourceCulture);
            }
        }
        
        internal static string LocationPermissionRequest {
            get {
                return ResourceManager.GetString("LocationPermissionRequest", resourceCulture);
            }
        }
        
        internal static string LocationPermissionRequestError {
            get {
                return ResourceManager.GetString("LocationPermissionRequestError", resourceCulture);
            }
        }
        
        internal static string RequirePermissionTitle {
            get {
                return ResourceManager.GetString("RequirePermissionTitle", resourceCulture);
            }
        }
        
        internal static string StoragePermissionRequest {
            get {
                return ResourceManager.GetString("StoragePermissionRequest", resourceCulture);
            }
        }
        
        internal static string SettingPage_Bluetooth {
            get {
                return ResourceManager.GetString("SettingPage_Bluetooth", resourceCulture);
            }
        }
        
        internal static string Header_Devices {
            get {
                return ResourceManager.GetString("Header_Devices", resourceCulture);
            }
        }
        
        internal static string Hour_String {
            get {
                return ResourceManager.GetString("Hour_String", resourceCulture);
            }
        }
        
        internal static string Never_String {
            get {
                return ResourceManager.GetString("Never_String", resourceCulture);
            }
        }
        
        internal static string Seconds_String {
            get {
                return ResourceManager.GetString("Seconds_String", resourceCulture);
            }
        }
        
        internal static string Ten_String {
            get {
                return ResourceManager.GetString("Ten_String", resourceCulture);
            }
        }
        
        internal static string Thirty_String {
            get {
                return ResourceManager.GetString("Thirty_String", resourceCulture);
            }
        }
        
        internal static string AutoOFF_Interval_String {
            get {
                return ResourceManager.GetString("AutoOFF_Interval_String", resourceCulture);
            }
        }
        
        internal static string Degree_Symbol {
            get {
                return ResourceManager.GetString("Degree_Symbol", resourceCulture);
            }
        }
        
        internal static string Fehenit_Symbol {
            get {
                return ResourceManager.GetString("Fehenit_Symbol", resourceCulture);
            }
        }
        
        internal static string Value_Transmission_String {
            get {
                return ResourceManager.GetString("Value_Transmission_String", resourceCulture);
            }
        }
        
        internal static string Sec_String {
            get {
                return ResourceManager.GetString("Sec_String", resourceCulture);
            }
        }
        
        internal static string Unit_String {
            get {
                return ResourceManager.GetString("Unit_String", resourceCulture);
            }
        }
        
        internal static string Scanning_String {
            get {
                return ResourceManager.GetString("Scanning_String", resourceCulture);
            }
        }
        
        internal static string ThermalDevice_Connecting {
            get {
                return ResourceManager.GetString("ThermalDevice_Connecting", resourceCulture);
            }
        }
        
        internal static string ThermalDevice_Disconnecting {
            get {
                return ResourceManager.GetString("ThermalDevice_Disconnecting", resourceCulture);
            }
        }
        
        internal static string ThermalDevice_Unknownstate {
            get {
                return ResourceManager.GetString("ThermalDevice_Unknownstate", resourceCulture);
            }
        }
        
        internal static string No_Bluetooth_Device_Found {
            get {
                return ResourceManager.GetString("No_Bluetooth_Device_Found", resourceCulture);
            }
        }
        
        internal static string Setting_Bluetooth_Off_Message {
            get {
                return ResourceManager.GetString("Setting_Bluetooth_Off_Message", resourceCulture);
            }
        }
        
        internal static string Minutes_String {
            get {
                return ResourceManager.GetString("Minutes_String", resourceCulture);
            }
        }
    }
}
