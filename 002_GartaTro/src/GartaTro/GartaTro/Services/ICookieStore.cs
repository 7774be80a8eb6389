/*
 * Clears stored cookies asynchronously and reports the result as a bool.
 */
using System.Threading.Tasks;

namespace GartaTro.Services
{
    public interface ICookieStore
    {
        Task<bool> ClearAsync();
    }
}
