/*
 * Login outcomes; Success is 0, so default(Login) reads as Success.
 */
namespace GartaTro.Enums
{
    public enum Login
    {
        Success = 0,

        Failed = 1,

        UnAuthorized = 2,

        NoNetwork = 3
    }
}
