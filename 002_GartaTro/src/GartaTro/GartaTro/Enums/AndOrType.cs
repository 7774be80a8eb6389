/*
 * Two-way choice between And and Or, numbered 0 and 1.
 */
namespace GartaTro.Enums
{
    public enum AndOrType
    {
        And,
        Or
    }
}
