/*
 * A single operation that dismisses the on-screen keyboard.
 */
namespace GartaTro.Services
{
    public interface IKeyboardHelperService
    {
        void DismissKeyboard();
    }
}
