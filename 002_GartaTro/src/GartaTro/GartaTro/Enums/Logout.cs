/*
 * Logout outcomes; Success is 0, so default(Logout) reads as Success.
 */
namespace GartaTro.Enums
{
    public enum Logout
    {
        Success = 0,

        NoInternet = 1,

        Unsuccess = 2,
    }
}
