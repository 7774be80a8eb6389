/*
 * Connection states with explicit values 0 to 4; Disconnected is the default.
 */
namespace GartaTro.Enums
{
    public enum DeviceState
    {
        Disconnected = 0,
        Connected = 1,
        Connecting = 2,
        Disconnecting = 3,
        UnknownState = 4,
    }
}
