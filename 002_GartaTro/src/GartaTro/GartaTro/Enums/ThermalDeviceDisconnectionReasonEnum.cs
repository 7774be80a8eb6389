/*
 * Disconnection reasons numbered 0 to 6, starting at AuthenticationFail; User is 6, the last.
 */
namespace GartaTro.Enums
{
    public enum ThermalDeviceDisconnectionReasonEnum
    {
        AuthenticationFail = 0,
        NoBluetooth,
        NoInternet,
        Shutdown,
        Unexpected,
        Unknown,
        User
    }
}
