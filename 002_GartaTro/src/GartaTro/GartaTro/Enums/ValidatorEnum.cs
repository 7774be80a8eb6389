/*
 * Input validation kinds numbered 0 to 9; None is 0, so an unset value equals None.
 */
namespace GartaTro.Enums
{
    public enum ValidatorEnum
    {
        None = 0,

        PositiveInteger = 1,

        NegativeInteger = 2,

        IntegerOnly = 3,

        PositiveOrNegativeInteger = 4,

        PhoneNumber = 5,

        PhoneNumberWithCode = 6,
        
        Year = 7,

        Date = 8,

        EmailID = 9
    }
}
