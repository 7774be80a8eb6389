/*
 * Holds one comparison: two field strings joined by an integer operator code.
 */
namespace GartaTro.Modules
{
    public class IfConditionModel
    {
        public string Field1 { get; set; }
        public int Operator { get; set; }
        public string Field2 { get; set; }
    }
}
