using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace UK.CO.Calbevo.Thermalib {

	// Metadata.xml XPath interface reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']"
	[Register ("uk/co/calbevo/thermalib/Device", "", "UK.CO.Calbevo.Thermalib.IDeviceInvoker")]
	public interface IDevice : IJavaObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='description' and count(parameter)=0]"
		[Register ("description", "()Ljava/lang/String;", "GetDescriptionHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		string Description ();

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getAlarmSettingsAreLimits' and count(parameter)=0]"
		bool AlarmSettingsAreLimits {
			// The Java getter and setter pair is surfaced as one property. The third Register
			// argument names the handler in IDeviceInvoker, so renaming either side breaks the
			// binding at runtime.
			[Register ("getAlarmSettingsAreLimits", "()Z", "GetGetAlarmSettingsAreLimitsHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
			// _Z in the handler name and (Z)V in the signature both stand for a boolean argument
			// with no return value. They must stay in step.
			[Register ("setAlarmSettingsAreLimits", "(Z)V", "GetSetAlarmSettingsAreLimits_ZHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getAutoOffInterval' and count(parameter)=0]"
		int AutoOffInterval {
			[Register ("getAutoOffInterval", "()I", "GetGetAutoOffIntervalHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
			// _I and (I)V mark an int argument with no return value.
			[Register ("setAutoOffInterval", "(I)V", "GetSetAutoOffInterval_IHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getBatteryLevel' and count(parameter)=0]"
		int BatteryLevel {
			// Read-only because only a Java getter is registered; no setter is bound.
			[Register ("getBatteryLevel", "()I", "GetGetBatteryLevelHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getBatteryWarningLevel' and count(parameter)=0]"
		DeviceBatteryWarningLevel BatteryWarningLevel {
			// $ marks BatteryWarningLevel as a type nested in the Java Device interface. It
			// appears in C# under the flat name DeviceBatteryWarningLevel.
			[Register ("getBatteryWarningLevel", "()Luk/co/calbevo/thermalib/Device$BatteryWarningLevel;", "GetGetBatteryWarningLevelHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getConnectionState' and count(parameter)=0]"
		DeviceConnectionState ConnectionState {
			// Like BatteryWarningLevel, this is a nested Java type (Device$ConnectionState), bound
			// as DeviceConnectionState.
			[Register ("getConnectionState", "()Luk/co/calbevo/thermalib/Device$ConnectionState;", "GetGetConnectionStateHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getDeviceAddress' and count(parameter)=0]"
		string DeviceAddress {
			// Getter only. The Java side supplies the address, and nothing here lets it be set.
			[Register ("getDeviceAddress", "()Ljava/lang/String;", "GetGetDeviceAddressHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getDeviceName' and count(parameter)=0]"
		string DeviceName {
			[Register ("getDeviceName", "()Ljava/lang/String;", "GetGetDeviceNameHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
			// A String argument appears in the handler name as Ljava_lang_String_, which is its
			// JNI type with the separators replaced by underscores.
			[Register ("setDeviceName", "(Ljava/lang/String;)V", "GetSetDeviceName_Ljava_lang_String_Handler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getDeviceType' and count(parameter)=0]"
		DeviceType DeviceType {
			// DeviceType is a top-level Java type, so unlike Device$Unit this signature has no $.
			[Register ("getDeviceType", "()Luk/co/calbevo/thermalib/DeviceType;", "GetGetDeviceTypeHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getDisplayedUnitForGenericSensorType' and count(parameter)=1 and parameter[1][@type='uk.co.calbevo.thermalib.Sensor.GenericType']]"
		[Register ("getDisplayedUnitForGenericSensorType", "(Luk/co/calbevo/thermalib/Sensor$GenericType;)Luk/co/calbevo/thermalib/Device$Unit;", "GetGetDisplayedUnitForGenericSensorType_Luk_co_calbevo_thermalib_Sensor_GenericType_Handler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		DeviceUnit GetDisplayedUnitForGenericSensorType (SensorGenericType p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getEmissivity' and count(parameter)=0]"
		float Emissivity {
			[Register ("getEmissivity", "()F", "GetGetEmissivityHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
			// F is the JNI code for float. The setter takes one float and returns void.
			[Register ("setEmissivity", "(F)V", "GetSetEmissivity_FHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getFeatures' and count(parameter)=0]"
		int Features {
			// Exposed as a raw int, with no managed type giving its values meaning.
			[Register ("getFeatures", "()I", "GetGetFeaturesHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getFirmwareRevision' and count(parameter)=0]"
		string FirmwareRevision {
			[Register ("getFirmwareRevision", "()Ljava/lang/String;", "GetGetFirmwareRevisionHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getHardwareRevision' and count(parameter)=0]"
		string HardwareRevision {
			[Register ("getHardwareRevision", "()Ljava/lang/String;", "GetGetHardwareRevisionHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getHighAutoScaleValue' and count(parameter)=0]"
		float HighAutoScaleValue {
			// The float is passed through as Java returns it, with no unit conversion here.
			[Register ("getHighAutoScaleValue", "()F", "GetGetHighAutoScaleValueHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getIdentifier' and count(parameter)=0]"
		string Identifier {
			[Register ("getIdentifier", "()Ljava/lang/String;", "GetGetIdentifierHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getLastSettingsUpdateTime' and count(parameter)=0]"
		long LastSettingsUpdateTime {
			// J is the JNI code for long. The value is passed through unchanged, and its unit is
			// whatever the Java side uses.
			[Register ("getLastSettingsUpdateTime", "()J", "GetGetLastSettingsUpdateTimeHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getLastTransmissionTime' and count(parameter)=0]"
		long LastTransmissionTime {
			// A long passed through unchanged, like LastSettingsUpdateTime.
			[Register ("getLastTransmissionTime", "()J", "GetGetLastTransmissionTimeHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getLowAutoScaleValue' and count(parameter)=0]"
		float LowAutoScaleValue {
			[Register ("getLowAutoScaleValue", "()F", "GetGetLowAutoScaleValueHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getManufacturerName' and count(parameter)=0]"
		string ManufacturerName {
			[Register ("getManufacturerName", "()Ljava/lang/String;", "GetGetManufacturerNameHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getMaxSensorCount' and count(parameter)=0]"
		int MaxSensorCount {
			// A plain int read from Java. GetSensor and IsSensorEnabled also take int arguments,
			// but nothing here ties them to this count.
			[Register ("getMaxSensorCount", "()I", "GetGetMaxSensorCountHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getMeasurementInterval' and count(parameter)=0]"
		int MeasurementInterval {
			// The getter and setter are separate Java methods. Keep their names and the _I handler
			// suffix in step if either changes.
			[Register ("getMeasurementInterval", "()I", "GetGetMeasurementIntervalHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
			[Register ("setMeasurementInterval", "(I)V", "GetSetMeasurementInterval_IHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getModelNumber' and count(parameter)=0]"
		string ModelNumber {
			[Register ("getModelNumber", "()Ljava/lang/String;", "GetGetModelNumberHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getNextTransmissionTime' and count(parameter)=0]"
		long NextTransmissionTime {
			[Register ("getNextTransmissionTime", "()J", "GetGetNextTransmissionTimeHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getPollInterval' and count(parameter)=0]"
		int PollInterval {
			[Register ("getPollInterval", "()I", "GetGetPollIntervalHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
			[Register ("setPollInterval", "(I)V", "GetSetPollInterval_IHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getProtocolVersion' and count(parameter)=0]"
		string ProtocolVersion {
			[Register ("getProtocolVersion", "()Ljava/lang/String;", "GetGetProtocolVersionHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getRemoteSettings' and count(parameter)=0]"
		IRemoteSettings RemoteSettings {
			// The return type is a Java interface, bound here as IRemoteSettings.
			[Register ("getRemoteSettings", "()Luk/co/calbevo/thermalib/RemoteSettings;", "GetGetRemoteSettingsHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getRssi' and count(parameter)=0]"
		int Rssi {
			// Each read calls getRssi and returns whatever Java holds at that moment.
			[Register ("getRssi", "()I", "GetGetRssiHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getSensor' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getSensor", "(I)Luk/co/calbevo/thermalib/Sensor;", "GetGetSensor_IHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		ISensor GetSensor (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getSensors' and count(parameter)=0]"
		System.Collections.Generic.IList<ISensor> Sensors {
			// The JNI signature says only List. The ISensor element type is declared here and is
			// not checked when the list comes back.
			[Register ("getSensors", "()Ljava/util/List;", "GetGetSensorsHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getSerialNumber' and count(parameter)=0]"
		string SerialNumber {
			[Register ("getSerialNumber", "()Ljava/lang/String;", "GetGetSerialNumberHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getSoftwareRevision' and count(parameter)=0]"
		string SoftwareRevision {
			[Register ("getSoftwareRevision", "()Ljava/lang/String;", "GetGetSoftwareRevisionHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getTemperatureDisplayUnit' and count(parameter)=0]"
		DeviceUnit TemperatureDisplayUnit {
			// Uses the same nested Device$Unit type as the Unit property, but through its own pair
			// of Java accessors.
			[Register ("getTemperatureDisplayUnit", "()Luk/co/calbevo/thermalib/Device$Unit;", "GetGetTemperatureDisplayUnitHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
			// The handler name encodes the nested type as Luk_co_calbevo_thermalib_Device_Unit_.
			// It must match the connector in IDeviceInvoker.
			[Register ("setTemperatureDisplayUnit", "(Luk/co/calbevo/thermalib/Device$Unit;)V", "GetSetTemperatureDisplayUnit_Luk_co_calbevo_thermalib_Device_Unit_Handler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getTransmissionInterval' and count(parameter)=0]"
		int TransmissionInterval {
			[Register ("getTransmissionInterval", "()I", "GetGetTransmissionIntervalHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
			[Register ("setTransmissionInterval", "(I)V", "GetSetTransmissionInterval_IHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getTransportType' and count(parameter)=0]"
		int TransportType {
			// A raw int like Features, with no managed type attached.
			[Register ("getTransportType", "()I", "GetGetTransportTypeHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='getUnit' and count(parameter)=0]"
		DeviceUnit Unit {
			[Register ("getUnit", "()Luk/co/calbevo/thermalib/Device$Unit;", "GetGetUnitHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
			// Takes a Device$Unit value. The handler name spells out the full nested type with
			// underscores.
			[Register ("setUnit", "(Luk/co/calbevo/thermalib/Device$Unit;)V", "GetSetUnit_Luk_co_calbevo_thermalib_Device_Unit_Handler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			set;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='hasFeature' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("hasFeature", "(I)Z", "GetHasFeature_IHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		bool HasFeature (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='inCurrentUnits' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("inCurrentUnits", "(F)F", "GetInCurrentUnits_FHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		float InCurrentUnits (float p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='isConnected' and count(parameter)=0]"
		bool IsConnected {
			// The Java isConnected getter becomes a read-only property that keeps the Is prefix.
			[Register ("isConnected", "()Z", "GetIsConnectedHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='isReady' and count(parameter)=0]"
		bool IsReady {
			// A read-only boolean, bound the same way as IsConnected.
			[Register ("isReady", "()Z", "GetIsReadyHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='isSensorEnabled' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isSensorEnabled", "(I)Z", "GetIsSensorEnabled_IHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		bool IsSensorEnabled (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='isSupportedCommand' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("isSupportedCommand", "(I)Z", "GetIsSupportedCommand_IHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		bool IsSupportedCommand (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='refresh' and count(parameter)=0]"
		[Register ("refresh", "()V", "GetRefreshHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		void Refresh ();

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='requestConnection' and count(parameter)=0]"
		[Register ("requestConnection", "()V", "GetRequestConnectionHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		void RequestConnection ();

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='requestConnection' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("requestConnection", "(I)V", "GetRequestConnection_IHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		void RequestConnection (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='requestDisconnection' and count(parameter)=0]"
		[Register ("requestDisconnection", "()V", "GetRequestDisconnectionHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		void RequestDisconnection ();

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='sendCommand' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='byte[]']]"
		[Register ("sendCommand", "(I[B)V", "GetSendCommand_IarrayBHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		void SendCommand (int p0, byte[] p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='setDisplayedUnitForGenericSensorType' and count(parameter)=2 and parameter[1][@type='uk.co.calbevo.thermalib.Sensor.GenericType'] and parameter[2][@type='uk.co.calbevo.thermalib.Device.Unit']]"
		[Register ("setDisplayedUnitForGenericSensorType", "(Luk/co/calbevo/thermalib/Sensor$GenericType;Luk/co/calbevo/thermalib/Device$Unit;)V", "GetSetDisplayedUnitForGenericSensorType_Luk_co_calbevo_thermalib_Sensor_GenericType_Luk_co_calbevo_thermalib_Device_Unit_Handler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		void SetDisplayedUnitForGenericSensorType (SensorGenericType p0, DeviceUnit p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='uk.co.calbevo.thermalib']/interface[@name='Device']/method[@name='updateRssi' and count(parameter)=0]"
		[Register ("updateRssi", "()V", "GetUpdateRssiHandler:UK.CO.Calbevo.Thermalib.IDeviceInvoker, ThermaLib")]
		void UpdateRssi ();

	}
}
