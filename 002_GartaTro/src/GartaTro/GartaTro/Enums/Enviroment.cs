/*
 * Environments numbered 0 to 3 by declaration order, from Dev to Prod.
 */
namespace GartaTro.Enums
{
    public enum Enviroment
    {
        Dev,
        Qa,
        Uat,
        Prod
    }
}
