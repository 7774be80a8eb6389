/*
 * List kinds numbered from 1, so default(ListType) is 0 and names no member.
 */
namespace GartaTro.Enums
{
    public enum ListType
    {
        YesNoList = 1,

        CorrectiveActionList = 2,

        NormalList = 3,
    }
}
