/*
 * Registers one Java package prefix with the runtime type manager, paired with a lookup function
 * that turns a Java class name from that package into a managed Type. On the first lookup, that
 * function fills a static table of "javaName:managedName" entries. It then asks
 * TypeManager.LookupTypeMapping for the managed name and resolves it with Type.GetType. A class
 * with no entry yields null.
 */
using Android.Runtime;
using System;

namespace Java.Interop
{
    internal class __TypeRegistrations
    {
        public static void RegisterPackages()
        {
            // The two arrays are parallel: the package name at index 0 is handled by the converter
            // at index 0.
            TypeManager.RegisterPackages(new[] {
				"uk/co/calbevo/thermalib",
			}, new Converter<string, Type> [] {
				lookup_uk_co_calbevo_thermalib_package,
			});
        }

        static Type? Lookup(string[] mappings, string javaType)
        {
            var type = TypeManager.LookupTypeMapping(mappings, javaType);
            // No table entry for javaType, so there is no managed type to resolve.
            if (type == null) return null;
            // Type.GetType(string) returns null rather than throwing when the name cannot be
            // resolved, so callers must handle null.
            return Type.GetType(type);
        }
        /// <summary>
        /// Stays null until the first lookup and is then reused for every later lookup.
        /// </summary>
        static string[]? package_uk_co_calbevo_thermalib_mappings;
        static Type? lookup_uk_co_calbevo_thermalib_package(string klass)
        {
            // Each entry pairs a Java binary name ("$" marks a nested Java class) with a managed
            // type name, split by a colon.
            if (package_uk_co_calbevo_thermalib_mappings == null)
                package_uk_co_calbevo_thermalib_mappings = new[] {
					"uk/co/calbevo/thermalib/Device$BatteryWarningLevel:UK.CO.Calbevo.Thermalib.DeviceBatteryWarningLevel",
					"uk/co/calbevo/thermalib/Device$CommandType:UK.CO.Calbevo.Thermalib.DeviceCommandType",
					"uk/co/calbevo/thermalib/Device$ConnectionState:UK.CO.Calbevo.Thermalib.DeviceConnectionState",
					"uk/co/calbevo/thermalib/Device$DateStamp:UK.CO.Calbevo.Thermalib.DeviceDateStamp",
					"uk/co/calbevo/thermalib/Device$Feature:UK.CO.Calbevo.Thermalib.DeviceFeature",
					"uk/co/calbevo/thermalib/Device$NotificationType:UK.CO.Calbevo.Thermalib.DeviceNotificationType",
					"uk/co/calbevo/thermalib/Device$Unit:UK.CO.Calbevo.Thermalib.DeviceUnit",
					"uk/co/calbevo/thermalib/Sensor$GenericType:UK.CO.Calbevo.Thermalib.SensorGenericType",
					"uk/co/calbevo/thermalib/Sensor$LimitTrimUnit:UK.CO.Calbevo.Thermalib.SensorLimitTrimUnit",
					"uk/co/calbevo/thermalib/Sensor$Range:UK.CO.Calbevo.Thermalib.SensorRange",
					"uk/co/calbevo/thermalib/Sensor$State:UK.CO.Calbevo.Thermalib.SensorState",
					"uk/co/calbevo/thermalib/Sensor$Type:UK.CO.Calbevo.Thermalib.SensorType",
					"uk/co/calbevo/thermalib/SimulatedDevice$SensorParameters:UK.CO.Calbevo.Thermalib.SimulatedDeviceSensorParameters",
					"uk/co/calbevo/thermalib/ThermaLib$ClientCallbacks$DeviceDisconnectionReason:UK.CO.Calbevo.Thermalib.ThermaLib/ClientCallbacksDeviceDisconnectionReason",
					"uk/co/calbevo/thermalib/ThermaLib$UnsupportedCallHandling:UK.CO.Calbevo.Thermalib.ThermaLib/UnsupportedCallHandlingEnum",
				};
            return Lookup(package_uk_co_calbevo_thermalib_mappings, klass);
        }
    }
}
