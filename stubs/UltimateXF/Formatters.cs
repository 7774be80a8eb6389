// Stand-in for UltimateXF: the formatter a data set uses for the labels of its values.
namespace UltimateXF.Widget.Charts.Models.Formatters
{
    public interface IDataSetValueFormatter
    {
        string GetFormattedValue(float value, int dataSetIndex);
    }
}
