/*
 * Exposes a Java settings object from the ThermaLib library to C# as an Android binding interface,
 * with every member read-only. Each member forwards to the Java method named, with the JNI
 * signature given, in its Register attribute. Device-wide values are properties. Per-sensor values
 * are methods that take one Java int.
 */
using Android.Runtime;
using Java.Interop;

namespace UK.CO.Calbevo.Thermalib {
	/// <summary>
	/// Binds to the Java type uk/co/calbevo/thermalib/RemoteSettings. The third argument names the
	/// invoker type that the Android runtime uses to call a Java object through this interface.
	/// </summary>
	[Register("uk/co/calbevo/thermalib/RemoteSettings", "", "UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker")]
	public interface IRemoteSettings : IJavaObject, System.IDisposable, IJavaPeerable {
		/// <summary>
		/// Java boolean getters use an "is" name and the signature ()Z, and the C# property keeps
		/// the "Is" prefix.
		/// </summary>
		bool IsAuditEnabled {
			[Register("isAuditEnabled", "()Z", "GetIsAuditEnabledHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
			get;
		}

		int MaxSensorCount {
			[Register("getMaxSensorCount", "()I", "GetGetMaxSensorCountHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
			get;
		}

		int MeasurementInterval {
			[Register("getMeasurementInterval", "()I", "GetGetMeasurementIntervalHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
			get;
		}

		/// <summary>
		/// The signature ()J marks a Java long, carried as a 64-bit C# long.
		/// </summary>
		long SampleCount {
			[Register("getSampleCount", "()J", "GetGetSampleCountHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
			get;
		}

		int SignalStrength {
			[Register("getSignalStrength", "()I", "GetGetSignalStrengthHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
			get;
		}

		/// <summary>
		/// Returns a Java.Util.Date wrapper rather than a DateTime, so callers must convert it
		/// themselves.
		/// </summary>
		Java.Util.Date StartDate {
			[Register("getStartDate", "()Ljava/util/Date;", "GetGetStartDateHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
			get;
		}

		/// <summary>
		/// Device$Unit is a type nested in the Java Device class, bound here as DeviceUnit.
		/// </summary>
		DeviceUnit TemperatureDisplayUnit {
			[Register("getTemperatureDisplayUnit", "()Luk/co/calbevo/thermalib/Device$Unit;", "GetGetTemperatureDisplayUnitHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
			get;
		}

		int TransmissionInterval {
			[Register("getTransmissionInterval", "()I", "GetGetTransmissionIntervalHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
			get;
		}

		[Register("getSensorAlarmDelay", "(I)J", "GetGetSensorAlarmDelay_IHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
		long GetSensorAlarmDelay(int p0);

		[Register("getSensorHighLimit", "(I)F", "GetGetSensorHighLimit_IHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
		float GetSensorHighLimit(int p0);

		[Register("getSensorLowLimit", "(I)F", "GetGetSensorLowLimit_IHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
		float GetSensorLowLimit(int p0);

		[Register("getSensorMaxReading", "(I)F", "GetGetSensorMaxReading_IHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
		float GetSensorMaxReading(int p0);

		[Register("getSensorMinReading", "(I)F", "GetGetSensorMinReading_IHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
		float GetSensorMinReading(int p0);

		[Register("getSensorName", "(I)Ljava/lang/String;", "GetGetSensorName_IHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
		string GetSensorName(int p0);

		[Register("getSensorTrimDate", "(I)Ljava/util/Date;", "GetGetSensorTrimDate_IHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
		Java.Util.Date GetSensorTrimDate(int p0);

		[Register("getSensorTrimValue", "(I)F", "GetGetSensorTrimValue_IHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
		float GetSensorTrimValue(int p0);

		[Register("isSensorEnabled", "(I)Z", "GetIsSensorEnabled_IHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
		bool IsSensorEnabled(int p0);

		[Register("isSensorHighAlarmEnabled", "(I)Z", "GetIsSensorHighAlarmEnabled_IHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
		bool IsSensorHighAlarmEnabled(int p0);

		[Register("isSensorLowAlarmEnabled", "(I)Z", "GetIsSensorLowAlarmEnabled_IHandler:UK.CO.Calbevo.Thermalib.IRemoteSettingsInvoker, ThermaLib")]
		bool IsSensorLowAlarmEnabled(int p0);
	}
}
