/*
 * Binds a Java sensor object from ThermaLib so C# code can read its reading, alarm limits, alarm
 * flags and trim, and change some of them. Properties map to Java getters. Where a Java setter
 * also exists, it is joined to the same property, and each accessor has its own Register
 * attribute. Sensor-specific enums such as Sensor$State, Sensor$Range and Sensor$Type are nested
 * Java types, bound as SensorState, SensorRange and SensorType.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace UK.CO.Calbevo.Thermalib
{
    /// <summary>
    /// Binds uk/co/calbevo/thermalib/Sensor. The third argument names the invoker type the runtime
    /// uses when a Java object must be seen through this interface.
    /// </summary>
    [Register("uk/co/calbevo/thermalib/Sensor", "", "UK.CO.Calbevo.Thermalib.ISensorInvoker")]
    public interface ISensor : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Returns the owning device as an IDevice, bound from the Java Device type.
        /// </summary>
        IDevice Device
        {
            [Register("getDevice", "()Luk/co/calbevo/thermalib/Device;", "GetGetDeviceHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        DeviceUnit DisplayUnit
        {
            [Register("getDisplayUnit", "()Luk/co/calbevo/thermalib/Device$Unit;", "GetGetDisplayUnitHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        /// <summary>
        /// The Java methods isEnabled ()Z and setEnabled (Z)V are bound as one read-write C#
        /// property, so assigning it calls the Java setter.
        /// </summary>
        bool Enabled
        {
            [Register("isEnabled", "()Z", "GetIsEnabledHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
            [Register("setEnabled", "(Z)V", "GetSetEnabled_ZHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            set;
        }

        SensorGenericType GenericType
        {
            [Register("getGenericType", "()Luk/co/calbevo/thermalib/Sensor$GenericType;", "GetGetGenericTypeHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        /// <summary>
        /// A float limit with separate Java accessors; assigning it goes through setHighAlarm (F)V.
        /// </summary>
        float HighAlarm
        {
            [Register("getHighAlarm", "()F", "GetGetHighAlarmHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
            [Register("setHighAlarm", "(F)V", "GetSetHighAlarm_FHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            set;
        }

        int Index
        {
            [Register("getIndex", "()I", "GetGetIndexHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        bool IsFault
        {
            [Register("isFault", "()Z", "GetIsFaultHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        /// <summary>
        /// Breached, Enabled and Signalled are three separate Java flags for each alarm, and each
        /// is read through its own ()Z getter.
        /// </summary>
        bool IsHighAlarmBreached
        {
            [Register("isHighAlarmBreached", "()Z", "GetIsHighAlarmBreachedHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        bool IsHighAlarmEnabled
        {
            [Register("isHighAlarmEnabled", "()Z", "GetIsHighAlarmEnabledHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        bool IsHighAlarmSignalled
        {
            [Register("isHighAlarmSignalled", "()Z", "GetIsHighAlarmSignalledHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        bool IsLowAlarmBreached
        {
            [Register("isLowAlarmBreached", "()Z", "GetIsLowAlarmBreachedHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        bool IsLowAlarmEnabled
        {
            [Register("isLowAlarmEnabled", "()Z", "GetIsLowAlarmEnabledHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        bool IsLowAlarmSignalled
        {
            [Register("isLowAlarmSignalled", "()Z", "GetIsLowAlarmSignalledHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        /// <summary>
        /// LimitTrimUnit is a nested Sensor$LimitTrimUnit type, distinct from the Device$Unit used
        /// by DisplayUnit and ReadingUnit.
        /// </summary>
        SensorLimitTrimUnit LimitTrimUnit
        {
            [Register("getLimitTrimUnit", "()Luk/co/calbevo/thermalib/Sensor$LimitTrimUnit;", "GetGetLimitTrimUnitHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        float LowAlarm
        {
            [Register("getLowAlarm", "()F", "GetGetLowAlarmHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
            [Register("setLowAlarm", "(F)V", "GetSetLowAlarm_FHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            set;
        }

        float MaxReading
        {
            [Register("getMaxReading", "()F", "GetGetMaxReadingHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        float MinReading
        {
            [Register("getMinReading", "()F", "GetGetMinReadingHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        string Name
        {
            [Register("getName", "()Ljava/lang/String;", "GetGetNameHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        SensorRange Range
        {
            [Register("getRange", "()Luk/co/calbevo/thermalib/Sensor$Range;", "GetGetRangeHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        float Reading
        {
            [Register("getReading", "()F", "GetGetReadingHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        /// <summary>
        /// Returns a Java String, whereas Reading returns a raw float.
        /// </summary>
        string ReadingAsDisplayed
        {
            [Register("getReadingAsDisplayed", "()Ljava/lang/String;", "GetGetReadingAsDisplayedHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        /// <summary>
        /// A Java long (()J); the signature fixes only its width, not its unit or epoch.
        /// </summary>
        long ReadingTimestamp
        {
            [Register("getReadingTimestamp", "()J", "GetGetReadingTimestampHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        /// <summary>
        /// ReadingUnit and DisplayUnit are two separately bound getters that both return
        /// Device$Unit.
        /// </summary>
        DeviceUnit ReadingUnit
        {
            [Register("getReadingUnit", "()Luk/co/calbevo/thermalib/Device$Unit;", "GetGetReadingUnitHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        SensorState State
        {
            [Register("getState", "()Luk/co/calbevo/thermalib/Sensor$State;", "GetGetStateHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        float TrimValue
        {
            [Register("getTrimValue", "()F", "GetGetTrimValueHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
            [Register("setTrimValue", "(F)V", "GetSetTrimValue_FHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            set;
        }

        SensorType Type
        {
            [Register("getType", "()Luk/co/calbevo/thermalib/Sensor$Type;", "GetGetTypeHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
            get;
        }

        /// <summary>
        /// Void Java methods with no arguments, signature ()V.
        /// </summary>
        [Register("disableHighAlarm", "()V", "GetDisableHighAlarmHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
        void DisableHighAlarm();

        [Register("disableLowAlarm", "()V", "GetDisableLowAlarmHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
        void DisableLowAlarm();

        /// <summary>
        /// Despite the Get prefix, the signature takes a Device$DateStamp and returns nothing (V),
        /// so the Java method receives the passed object itself.
        /// </summary>
        [Register("getTrimSetDate", "(Luk/co/calbevo/thermalib/Device$DateStamp;)V", "GetGetTrimSetDate_Luk_co_calbevo_thermalib_Device_DateStamp_Handler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
        void GetTrimSetDate(DeviceDateStamp p0);

        /// <summary>
        /// Takes and returns a Java float, signature (F)F.
        /// </summary>
        [Register("inCurrentUnits", "(F)F", "GetInCurrentUnits_FHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
        float InCurrentUnits(float p0);

        /// <summary>
        /// Both reset methods are ()V and have no matching setter on MaxReading or MinReading.
        /// </summary>
        [Register("resetMaxReading", "()V", "GetResetMaxReadingHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
        void ResetMaxReading();

        [Register("resetMinReading", "()V", "GetResetMinReadingHandler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
        void ResetMinReading();

        /// <summary>
        /// Unlike the other setters here, setName returns a Java boolean (Z), which surfaces as the
        /// bool result.
        /// </summary>
        [Register("setName", "(Ljava/lang/String;)Z", "GetSetName_Ljava_lang_String_Handler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
        bool SetName(string p0);

        /// <summary>
        /// Pairs with GetTrimSetDate, and both take the same nested Device$DateStamp type.
        /// </summary>
        [Register("setTrimSetDate", "(Luk/co/calbevo/thermalib/Device$DateStamp;)V", "GetSetTrimSetDate_Luk_co_calbevo_thermalib_Device_DateStamp_Handler:UK.CO.Calbevo.Thermalib.ISensorInvoker, ThermaLib")]
        void SetTrimSetDate(DeviceDateStamp p0);
    }
}
