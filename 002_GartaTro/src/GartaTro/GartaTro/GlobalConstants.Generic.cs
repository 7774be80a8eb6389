using System;
using System.Collections.Generic;

namespace GartaTro
{
    using Microsoft.AppCenter.Analytics;

    /// <summary>
    /// Global constatns for app
    /// </summary>
    public static partial class GlobalConstants
    {

        /// <summary>
        /// These values are const, so every caller compiles them in. Changing one means rebuilding
        /// all users, and anything stored under the old key is not found under the new one.
        /// </summary>
        public class StorageConstantKeys
        {
            /// <summary>
            /// Key under which locaDB connection string is stored with secure plugin.
            /// </summary>
            public const string LiteDbConnectionStrKey = "LiteDbConnStr";

            /// <summary>
            /// Key under which Json config file content string is stored with secure plugin.
            /// </summary>
            public const string JsonConfigKey = "configJsonContents";

            /// <summary>
            /// Key under which Json Dictionary Content string is stored under secure plugin.
            /// </summary>
            public const string SettingsDictionaryKey = "SettingDictionary";

            /// <summary>
            /// The NOW time key
            /// </summary>
            public const string StaticUtcReferenceKey = "NOW_TIME";

            /// <summary>
            /// Key for storing jwt in secure storage
            /// </summary>
            public const string UserJwtKey = "Token";

            /// <summary>
            /// Key for storing last jwt update time secure storage
            /// </summary>
            public const string LastJwtUpdateTimeKey = "Last_Token_Creation_Time";

            /// <summary>
            /// Key for storing time when x or back button is pressed last time
            /// </summary>
            public const string LastPressGtm = "Last_Press_Gtm";

            /// <summary>
            /// Key for storing static Gtm time from server last pressed
            /// </summary>
            public const string LastServerGtm = "Last_Server_Gtm";

            /// <summary>
            /// Key for storing whether first module is retrieved
            /// </summary>
            public const string RetrievedFirstModule = "Retrieved_First_Module";

            /// <summary>
            /// Key for storing cached language
            /// </summary>
            public const string IlanguageKey = "Ilanguage";

            /// <summary>
            /// Key for storing cached language display name
            /// </summary>
            public const string IlanguageDisplayNameKey = "Ilanguage_Display";

            /// <summary>
            /// Key for storing cached location
            /// </summary>
            public const string IocationKey = "Iocation";

            /// <summary>
            /// Key for storing list of locations
            /// </summary>
            public const string LocationsKey = "Locations";

            /// <summary>
            /// Key for storing refresh token updated or not
            /// </summary>
            public const string RtIsSent = "Is_Refresh_Token_Sent";

            /// <summary>
            /// Key for storing tokenId in secure storage
            /// </summary>
            public const string SecureTokenId = "TOKENID";

            /// <summary>
            /// Key for storing current culture info key
            /// </summary>
            public const string LastKnownCultureInfoKey = "LAST_KNOWN_CULTURE_INFO";

            /// <summary>
            /// Key for storing current User Id
            /// </summary>
            public const string UserIdKey = "USER_ID";

            /// <summary>
            /// Key for storing the buddy flag
            /// </summary>
            public const string IsBuddy = "Is_Buddy";

            /// <summary>
            /// Key for storing the static UTC base time from server
            /// </summary>
            public const string StaticUtcBaseKey = "Server_static_UTC_time";

            /// <summary>
            /// Label for showing update session Login message in 60 minutes from login in module page
            /// </summary>
            public const string UpdateSessionLabelforModule = "UpdateSessionLabelText";
        }

        public static partial class MessagingCenterMessageKeys
        {
            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string HomeScreenEnterForegroundKey = "HomeScreenEnterForeground";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            // public const string ModulesSynced = "Modules_Synced";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string ModuleQuestionsSynced = "Module_Questions_Synced";

            /// <summary>
            /// Key for messaging center to alert that login token has been revoked
            /// </summary>
            public const string LoginTokenRevoked = "Login_Token_Revoked";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string AppDataDeleted = "AppDataDeleted";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateSessionUtcKey = "Update_Session_Utc";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateRefreshTokenUtcKey = "Update_Refresh_Token_Utc";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string RecheckSignature = "RECHECK_SIGN";

            /// <summary>
            /// Key for messaging center. Used to update big question
            /// </summary>
            public const string UpdatedllsidlgKey = "UPDATE_LLSID_LG";

            /// <summary>
            /// Key for messaging center. Used to update big question page after sync
            /// </summary>
            public const string UpdatedlQuestionSiteKey = "UPDATE_LQSITE";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateCollSiteKey = "UpdateCollSite";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateLLKey = "updateLL";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateLLCollKey = "updateLLColl";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateLQSKey = "updateLQS";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateLSKey = "updateLS";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateLQAKey = "updateLQA";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateTCKey = "updateTC";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateUCKey = "updateUC";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdatePIKey = "updatePI";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateDLSKey = "updateDLS";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateIMGKey = "updateIMG";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateDisKey = "updateDis";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdatePSLKey = "updatePSL";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateSPSLKey = "updateSPSL";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateCSPSLKey = "updateCSPSL";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdatePDLTKey = "updatePDLT";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdatePLTKey = "updatePLT";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdatePLDLTKey = "updatePLDLT";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdatePCTKey = "updatePCT";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateLNKey = "updateLN";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateLSPKey = "updateLSP";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateSTKey = "updateST";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateDisEKey = "updateDisE";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateROKey = "updateRO";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string ResultsObj = "RESULTS_OBJ";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string TaskCheck = "TASK_CHECK";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string TemperatureCheck = "TEMPERATURE_CHECK";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateCorrective = "UPDATE_CORRECTIVE";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string NotesCheck = "NOTES_CHECK";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string PhotoCheck = "PHOTO_CHECK";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateLlsidleKey = "UPDATE_LLSID_LE";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateSignature = "UPDATE_SIGNATURE";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateSecondSignKey = "UPDATE_SS";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string ObjectiveAssessmenetKey = "ASSESSMENT_CHECK";

            /// <summary>
            /// Key for messaging center
            /// </summary>
            public const string UpdateType = "METHOD_TYPE";

            /// <summary>
            /// Before Report
            /// </summary>
            public const string BeforeReport = "BEFORE_REPORT";

            /// <summary>
            /// On Report
            /// </summary>
            public const string OnReport = "ON_REPORT";

            /// <summary>
            /// After Report
            /// </summary>
            public const string AfterReport = "AFTER_REPORT";
        }

        /// <summary>
        /// Url templates are string.Format patterns where {0} is the base address.
        /// UrlOfGetAllModuleMetaResult, UrlOfGetIconResult and UrlOfLogoutBroadCastResult also take
        /// {1}. In the time formats, HH is 24-hour and hh with tt is 12-hour, and tt yields the
        /// current culture's AM/PM designator. Code401 and Code426 are HTTP status codes.
        /// PosixTimesZeroth is the Unix epoch in ISO 8601 UTC form.
        /// </summary>
        public class GenericConstants
        {
            /// <summary>
            /// The US format is "HH:mm:ss".
            /// </summary>
            public const string UsTimeFormat = "HH:mm:ss";

            /// <summary>
            /// The US format is "hh:mm tt".
            /// </summary>
            public const string UsMediumTimeFormat = "hh:mm tt";

            /// <summary>
            /// The US format is "HH:mm:ss.fff".
            /// </summary>
            public const string UsLongTimeFormat = "HH:mm:ss.fff";

            #region Log Numeric Constants
            /// <summary>
            /// Index zero
            /// </summary>
            public const int NumericConstZero = 0;

            /// <summary>
            /// Index one
            /// </summary>
            public const int NumericConstOne = 1;

            /// <summary>
            /// Index two
            /// </summary>
            public const int NumericConstTwo = 2;

            /// <summary>
            /// Index three
            /// </summary>
            public const int NumericConstThree = 3;
            #endregion

            #region Log String Constants
            /// <summary>
            /// Empty string
            /// </summary>
            public const string StringEmpty = "";

            /// <summary>
            /// First name
            /// </summary>
            public const string FirstName = "FirstName";

            /// <summary>
            /// Last name
            /// </summary>
            public const string LastName = "LastName";

            /// <summary>
            /// the app screen log statement
            /// </summary>
            public const string DefaultLogOnScreenStatement = "******* Logs for this session begins --- On screen : ";

            /// <summary>
            /// the app outside of screen log statement
            /// </summary>
            public const string DefaultLogOutOfScreenStatement = "******************** Log begins -- \n";

            /// <summary>
            /// Default response message of the call back from Sync
            /// </summary>
            public const string DefaultNullorEmptyResultStatement = " First Sync Call GetAllModulesMeta to Get Modules to show up";

            /// <summary>
            /// Default response message of the call back from Sync
            /// </summary>
            public const string DefaultSuccessResultStatement = "Successful in getting Result For ";

            /// <summary>
            /// Default response message of the call back from Sync
            /// </summary>
            public const string DefaultNotSuccessResultStatement = "Not Successful in getting Result For ";

            /// <summary>
            /// Retrieval Data
            /// </summary>
            public const string RetrievalData = "RetrievalData";

            /// <summary>
            /// Initial response details
            /// </summary>
            public const string InitialResponseDetails = "Async Return Value is :  ";

            /// <summary>
            /// Final response details
            /// </summary>
            public const string FinalResponseDetails = "Final Result Return Value is :  ";

            /// <summary>
            /// Refresh token request details
            /// </summary>
            public const string RefreshTokenRequestDetails = "To check Refresh token server URL";

            /// <summary>
            /// Entity details
            /// </summary>
            public const string EntityDetails = "To be inserted data";

            /// <summary>
            /// Empty URI details
            /// </summary>
            public const string EmptyUriDetails = "URL found was either null or empty";

            /// <summary>
            /// Exceptions happened en mass
            /// </summary>
            public const string ExceptionHappenedEnMass = "Exceptions Happened";

            /// <summary>
            /// Exception happened
            /// </summary>
            public const string ExceptionHappened = "Exception Happened";

            /// <summary>
            /// Which part of code sends out Refresh token
            /// </summary>
            public const string CheckTokenSendOutDetails = "Check Which part of code sends out Refresh token";

            /// <summary>
            /// DB empty constant
            /// </summary>
            public const string DbEmpty = "DbEmpty";

            /// <summary>
            /// The web detail for get temp types
            /// </summary>
            public const string WebDetailForGetTempTypes =
                "Get Temp types";


            /// <summary>
            /// The web detail for sign method
            /// </summary>
            public const string WebDetailForSignMethod =
                "Sign_Method";

            /// <summary>
            /// Null result
            /// </summary>
            public const string DefaultNullResult = "";

            /// <summary>
            /// None string
            /// </summary>
            public const string None = "None";

            /// <summary>
            /// Test string
            /// </summary>
            public const string Test = "Test";

            /// <summary>
            /// User string
            /// </summary>
            public const string User = "User";

            /// <summary>
            /// Details string
            /// </summary>
            public const string Details = "Details";

            /// <summary>
            /// Default string
            /// </summary>
            public const string DefaultString = "Default";

            /// <summary>
            /// Success string
            /// </summary>
            public const string Success = "Success";

            /// <summary>
            /// Failure string
            /// </summary>
            public const string Failure = "Failure";

            /// <summary>
            /// Suspended string
            /// </summary>
            public const string Suspended = "SUSPENDED";

            /// <summary>
            /// Posix time zero
            /// </summary>
            public const string PosixTimesZeroth = "1970-01-01T00:00:00Z";
            #endregion

            #region Analytics EventProperties
            #region ModuleName
            /// <summary>
            /// 'Open_Cooling' string
            /// </summary>
            public const string Open_Cooling = "Open_Cooling";
            /// <summary>
            /// 'Close_Cooling' string
            /// </summary>
            public const string Close_Cooling = "Close_Cooling";
            /// <summary>
            /// 'Food_Delivery' string
            /// </summary>
            public const string Food_Delivery = "Food_Delivery";
            /// <summary>
            /// 'Food_Holding' string
            /// </summary>
            public const string Food_Holding = "Food_Holding";
            /// <summary>
            /// 'Prep_Start' string
            /// </summary>
            public const string Prep_Start = "Prep_Start";
            /// <summary>
            /// 'Prep_End' string
            /// </summary>
            public const string Prep_End = "Prep_End";
            /// <summary>
            /// 'Reheat' string
            /// </summary>
            public const string Reheat = "Reheat";
            /// <summary>
            /// 'Staff_Log' string
            /// </summary>
            public const string Staff_Log = "Staff_Log";
            /// <summary>
            /// 'Unknown' string
            /// </summary>
            public const string Unknown = "Unknown";
            #endregion
            /// <summary>
            /// 'PageName' string
            /// </summary>
            public const string PageName = "PageName";
            /// <summary>
            /// 'StateByodOutput' string
            /// </summary>
            public const string StateByodOutput = "StateByodOutput";
            #endregion

            #region Sql Sanitizers
            /// <summary>
            /// Single quote 
            /// </summary>
            public const string SqlSingleQuote = "'";
            #endregion

            #region Url Constant Detail

            /// <summary>
            /// The url of get meta detail start
            /// Full Sync URI {0}: base address, {1}: location server id
            /// </summary>
            public const string UrlOfGetAllModuleMetaResult = "{0}/api/Staff/Sync/ModuleLogs?locationServerId={1}";

            /// <summary>
            /// Url of Icon Download 
            /// {0}: base address
            /// {1}: width of the image
            /// </summary>
            public const string UrlOfGetIconResult = "{0}/api/Admin/Upload?w={1}";

            /// <summary>
            /// The url of upload main bodies start
            /// {0}: base address
            /// </summary>
            public const string UrlOfEnMassPostAllSiteModuleLogListsResult = "{0}/api/Staff/Sync/CallBack";

            /// <summary>
            /// HACCPCU en mass upload(s) URI
            /// </summary>
            public const string UrlOfEnMassPostHaccpcuSiteStepLogListsResult = "{0}/api/Staff/Sync/CoolingCallBack";

            /// <summary>
            /// The url of log out broad cast start
            /// {0}: base address
            /// </summary>
            public const string UrlOfLogoutBroadCastResult = "{0}/api/Staff/Logout?d={1}";

            /// <summary>
            /// url of log for post retrieval data
            /// {0}: base address
            /// </summary>
            public const string UrlOfLogForPostRetrievalData = "{0}/api/Staff/Sync/Receipt";

            /// <summary>
            /// The url of log for refresh token
            /// </summary>
            public const string UrlOfLogForRefreshToken = "{0}/api/Staff/Token";

            ///<summary>
            ///URI for sending over diagnostic files from logs analytics
            /// </summary>
            public const string UrlForDiagnisticFiles = "{0}/api/Staff/Sync/Diagnostics";

            #region Data Count Statistic

            /// <summary>
            /// all_module_metas_essential_questions check
            /// </summary>
            public const string AllModuleMetasEssentialQuestions = "Get All module Essential Questions";

            /// <summary>
            /// all_module_metas_objective_assessments check
            /// </summary>
            public const string AllModuleMetasObjectiveAssessments = "Get All module Objective Assessments";

            /// <summary>
            ///  all_module_metas_allergens check
            /// </summary>
            public const string AllModuleMetasAllergens = "Get All module Allergens";

            /// <summary>
            ///  AllModuleMetasAllModuleStructures check
            /// </summary>
            public const string AllModuleMetasAllModuleStructures = "Get All module structures";

            /// <summary>
            ///  all_module_metas_questions check
            /// </summary>
            public const string AllModuleMetasModuleQuestions = "Get All module Questions";

            /// <summary>
            ///  all_module_metas_staff_questions check
            /// </summary>
            public const string AllModuleMetasStaffQuestions = "Get All module Staff questions";

            /// <summary>
            ///  all_module_metas_step_questions check
            /// </summary>
            public const string AllModuleMetasStepQuestions = "Get All module Step Questions";

            /// <summary>
            ///  all_module_metas_actions check
            /// </summary>
            public const string AllModuleMetasActions = "Get All module Actions";

            /// <summary>
            ///  all_module_metas_logs check
            /// </summary>
            public const string AllModuleMetasLogs = "Get All module Logs";

            /// <summary>
            ///  all_module_metas_settings check
            /// </summary>
            public const string AllModuleMetasSettings = "Get All module Settings";

            /// <summary>
            ///  all_module_metas_step_settings check
            /// </summary>
            public const string AllModuleMetasStepSettings = "Get All module Step Settings";

            /// <summary>
            ///  all_module_metas_produciton_items check
            /// </summary>
            public const string AllModuleMetasProductionItems = "Get All module Production Items";

            /// <summary>
            ///  allIcons check
            /// </summary>
            public const string AllModuleMetasIcons = "Get All Icons";

            /// <summary>
            ///  all_module_metas_constants check
            /// </summary>
            public const string AllModuleMetasConstant = "Get All module Constants";
            #endregion
            #endregion

            #region Response Message Constants
            /// <summary>
            /// 401 Unauthorized
            /// </summary>
            public const int Code401 = 401;

            /// <summary>
            /// 426 Upgrade Required
            /// </summary>
            public const int Code426 = 426;
            #endregion

            #region RetriverData Constants
            /// <summary>
            /// Date Time Min
            /// </summary>
            public const long DateTimeMinTicks = 0;
            /// <summary>
            /// Date TIme Max
            /// </summary>
            public const long DateTimeMaxTicks = 1000;

            /// <summary>
            /// Lab Lognitude
            /// </summary>
            public const double LognitudeLab = -75.200968;

            /// <summary>
            /// Greenvily Lognitude
            /// </summary>
            public const double LognitudeGreenVily = -73.5265165;

            /// <summary>
            /// Lab Latitude
            /// </summary>
            public const double LatitudeLab = 40.0485873;

            /// <summary>
            /// Greenvily Latitude
            /// </summary>
            public const double LatitudeGreenVily = 43.0829044;

            /// <summary>
            /// Range check failed
            /// </summary>
            public const string RangeCheck = "RangeCheckFail";

            /// <summary>
            /// HACCP instance
            /// </summary>
            public const string HaccpInstance = "HACCP_INSTANCE";

            /// <summary>
            /// GUID in Start for the GTMOFFSETALL dictionary
            /// </summary>
            public const string Guid = "Guid";

            /// <summary>
            /// EPOCH in End for the GTMOFFSETALL dictionary
            /// </summary>
            public const string Epoch = "Epoch";

            /// <summary>
            /// Calllback
            /// </summary>
            public const string Calllback = "Calllback";

            #endregion
        }

        /// <summary>
        /// Several messages end in a space or an ellipsis because they are prefixes meant to be
        /// followed by more text. Trimming them would run the words together.
        /// </summary>
        public class DatabaseWritingConstant
        {
            /// <summary>
            /// DB failed to Insert Error message
            /// </summary>
            public const string DbFailInsertRecordError = "DID NOT INSERT RECORD";

            /// <summary>
            /// DB failed to Update Error message
            /// </summary>
            public const string DbFailUpdateRecordError = "DID NOT UPDATE RECORD";

            /// <summary>
            /// Logger failed to log
            /// </summary>
            public const string FailToLog = "----- Fail to Log one instance of...";

            /// <summary>
            /// Logger failed to log due to no data change comparing to the last timestamp
            /// </summary>
            public const string NoDataChangeNoNeedToLogByTimestamp = "There is No Data Change Comparing to Last Timestamp, SharedTable, will no longer ";

            /// <summary>
            /// Logger failed to log due to no data change comparing to the last records
            /// </summary>
            public const string NoDataChangeNoNeedToLog = "There is No Data Change Comparing to Last 3 or more Records, SharedRecordsTable, will no longer ";

            /// <summary>
            /// Log call ignored due to no data change
            /// </summary>
            public const string NoDataChange = "There is No Data Change, Log Call is Ignored";
        }

        /// <summary>
        /// FoundAndAssigned starts and ends with a space so it can sit between two other strings.
        /// </summary>
        public class DatabaseReadingConstant
        {
            /// <summary>
            /// Nothing in DB message for System file
            /// </summary>
            public const string DbSystemSettingsEmpty = "There is No System Settings";

            /// <summary>
            /// Nothing in DB message for Program Setting File
            /// </summary>
            public const string DbProgramSettingEmpty = "There is No Program Setting";

            /// <summary>
            /// There is no record of chosen module
            /// </summary>
            public const string NoModuleByRequestedModuleCode = "There is no record of chosen module";

            /// <summary>
            /// Finding standards start time message
            /// </summary>
            public const string FindStandardsStartTime = "Finding Standard start time";

            /// <summary>
            /// Successful retrieving standards
            /// </summary>
            public const string SuccessStandardsRetrieval = "Found Standards";

            /// <summary>
            /// Fail to create the first record on program setting
            /// </summary>
            public const string ProgramSettingsFirstTimeCreationError = "Program Setting: Fail to Create First Row";

            /// <summary>
            /// Fail to create the first record on system setting
            /// </summary>
            public const string SystemSettingsFirstTimeCreationError = "System Setting: Fail to Create First Row";

            /// <summary>
            /// Fail to create the first record on Osvd
            /// </summary>
            public const string OsvdFirstTimeCreationError = "Osvd Fail to Create First Row";

            /// <summary>
            /// Did not find any standards due to a problem in server while creation
            /// </summary>
            public const string NoStandardsFoundDuringOnServerCreation = "Did not find any standards. Server made error while creating it";

            /// <summary>
            /// Did not find any standards in local database still on first creationp
            /// </summary>
            public const string NoStandardFoundLocallyDuringFirstCreation = "Did not find any standards in Local DB on First Creation";

            /// <summary>
            /// Found During , Looking for
            /// </summary>
            public const string FoundAndAssigned = " Found During , Looking for ";
        }

        /// <summary>
        /// Gson log strings
        /// </summary>
        public class LogStringForGson
        {
            /// <summary>
            /// Second Item
            /// </summary>
            public const string SecondItem = "Second Item";

            /// <summary>
            /// First Item
            /// </summary>
            public const string FirstItem = "First Item";

            /// <summary>
            /// What is Called before Report
            /// </summary>
            public const string BeforeReport = "BeforeReport";

            /// <summary>
            /// On Report
            /// </summary>
            public const string OnReport = "OnReport";

            /// <summary>
            /// After Report
            /// </summary>
            public const string AfterReport = "AfterReport";
        }

        /// <summary>
        /// Log Guide messages for data handling done in code
        /// </summary>
        public class TelemetryMarker
        {
            /// <summary>
            /// Http request starts with a guide message in red
            /// </summary>
            public const string HttpRequestStartsMarker = "***********************Http Request Starts*******************************************";

            /// <summary>
            /// Http request ends with a guide message in red
            /// </summary>
            public const string HttpRequestEndsMaker = "***********************Http Request Ends*******************************************";

            /// <summary>
            /// Refresh token request marker
            /// </summary>
            public const string RefreshTokenRequestMaker = "-----------//////////-----------Refresh Token Reqeust ---------///////////----------------------";
        }

        /// <summary>
        /// Log templates for ILogger object for verbose value
        /// </summary>
        public class LoggingLocalFileTemplateConstants
        {
            /// <summary>
            /// Default file record log message type
            /// </summary>
            public const string DefaultOutputTemplateByDayModel1 = "{Timestamp: yyyy-MM-dd HH:mm:ss.fff} | {Level:u3} | {Message:lj} | {NewLine}{Exception}";

            /// <summary>
            /// Emergency file record log message type
            /// </summary>
            public const string DefaultOutputTemplateByDayModel2EmergencyFiles = "{Timestamp:u}|{Message:lj}{NewLine}{Exception}";

            /// <summary>
            /// Emergency file regular day file type
            /// </summary>
            public const string EmergenceLogByDayFile = "Emergent_FileLog{Date}.log";

            /// <summary>
            /// Regular day file type
            /// </summary>
            public const string LogByDayFile = "FileLog{Date}.log";

            /// <summary>
            /// File Record log template, per line message, with timestamp | loglevel: | message | new line
            /// </summary>
            public const string DefaultOutputTemplateByDayModel1WithClientData = "{Timestamp: yyyy-MM-dd HH:mm:ss.fff} | {Level:u3} | {Message:lj} {client_data} | {parameters:lj} | {Exception:lj} | {NewLine}";
        }

        /// <summary>
        /// DbEmpty has the same value as GenericConstants.DbEmpty, so a comparison against either
        /// one matches text built with the other. Changing only one of them splits them.
        /// </summary>
        public class AppLocalFileStorageConstants
        {
            /// <summary>
            /// Database empty constant
            /// </summary>
            public const string DbEmpty = "DbEmpty";
        }
    }
}
