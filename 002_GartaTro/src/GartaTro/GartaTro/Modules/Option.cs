/*
 * An empty class with no members or behavior.
 */
namespace GartaTro.Modules
{
    public class Option
    {
    }
}
