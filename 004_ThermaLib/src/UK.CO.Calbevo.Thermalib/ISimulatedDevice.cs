/*
 * Extends the bound device interface with Java setters for a simulated ThermaLib device. Through
 * it, C# code can set availability, battery level, maximum sensor count and identity strings, and
 * fetch per-sensor simulation parameters. Because it inherits IDevice, it also carries every
 * IDevice member.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace UK.CO.Calbevo.Thermalib
{
    /// <summary>
    /// Binds uk/co/calbevo/thermalib/SimulatedDevice. Inheriting IDevice lets an ISimulatedDevice
    /// be passed wherever an IDevice is expected.
    /// </summary>
    [Register("uk/co/calbevo/thermalib/SimulatedDevice", "", "UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker")]
    public interface ISimulatedDevice : IDevice, IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Joins isAvailable ()Z and setAvailable (Z)V into one read-write property.
        /// </summary>
        bool Available
        {
            [Register("isAvailable", "()Z", "GetIsAvailableHandler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
            get;
            [Register("setAvailable", "(Z)V", "GetSetAvailable_ZHandler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
            set;
        }

        /// <summary>
        /// Takes one Java int and returns an object of the nested Java type
        /// SimulatedDevice$SensorParameters.
        /// </summary>
        [Register("getSensorParameters", "(I)Luk/co/calbevo/thermalib/SimulatedDevice$SensorParameters;", "GetGetSensorParameters_IHandler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
        SimulatedDeviceSensorParameters GetSensorParameters(int p0);

        /// <summary>
        /// Signature (I)V: one Java int in, nothing returned.
        /// </summary>
        [Register("setBatteryLevel", "(I)V", "GetSetBatteryLevel_IHandler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
        void SetBatteryLevel(int p0);

        /// <summary>
        /// This setter and the string setters after it share the signature (Ljava/lang/String;)V.
        /// The C# string is passed as a java.lang.String and nothing comes back.
        /// </summary>
        [Register("setDeviceAddress", "(Ljava/lang/String;)V", "GetSetDeviceAddress_Ljava_lang_String_Handler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
        void SetDeviceAddress(string p0);

        [Register("setFirmwareRevision", "(Ljava/lang/String;)V", "GetSetFirmwareRevision_Ljava_lang_String_Handler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
        void SetFirmwareRevision(string p0);

        [Register("setHardwareRevision", "(Ljava/lang/String;)V", "GetSetHardwareRevision_Ljava_lang_String_Handler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
        void SetHardwareRevision(string p0);

        [Register("setManufacturerName", "(Ljava/lang/String;)V", "GetSetManufacturerName_Ljava_lang_String_Handler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
        void SetManufacturerName(string p0);

        /// <summary>
        /// SetMaxSensorCount and SetBatteryLevel are the only int setters here.
        /// </summary>
        [Register("setMaxSensorCount", "(I)V", "GetSetMaxSensorCount_IHandler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
        void SetMaxSensorCount(int p0);

        [Register("setModelNumber", "(Ljava/lang/String;)V", "GetSetModelNumber_Ljava_lang_String_Handler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
        void SetModelNumber(string p0);

        [Register("setProtocolVersion", "(Ljava/lang/String;)V", "GetSetProtocolVersion_Ljava_lang_String_Handler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
        void SetProtocolVersion(string p0);

        [Register("setSerialNumber", "(Ljava/lang/String;)V", "GetSetSerialNumber_Ljava_lang_String_Handler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
        void SetSerialNumber(string p0);

        [Register("setSoftwareRevision", "(Ljava/lang/String;)V", "GetSetSoftwareRevision_Ljava_lang_String_Handler:UK.CO.Calbevo.Thermalib.ISimulatedDeviceInvoker, ThermaLib")]
        void SetSoftwareRevision(string p0);
    }
}
