// Stand-in for UltimateXF: LineChart keeps its ChartData (data sets of entries, each with a label and a
// value formatter) and shows it as text (ToString); nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UltimateXF.Widget.Charts.Models;
using UltimateXF.Widget.Charts.Models.Formatters;
using UltimateXF.Widget.Charts.Models.LineChart;
using Xamarin.Forms;

namespace UltimateXF.Widget.Charts
{
    public class LineChart : View
    {
        public static readonly BindableProperty ChartDataProperty = BindableProperty.Create(nameof(ChartData), typeof(LineChartData), typeof(LineChart), null);

        public LineChartData ChartData
        {
            get { return (LineChartData)GetValue(ChartDataProperty); }
            set { SetValue(ChartDataProperty, value); }
        }

        // What the chart shows: each data set's label, its number of points and its first and last values.
        public override string ToString()
        {
            return ChartData == null ? "" : string.Join(" / ", ChartData.DataSets.Select((set, index) => set.Label + ": " + set.Entries.Count + " points"
                + string.Concat(new[] { set.Entries.FirstOrDefault(), set.Entries.LastOrDefault() }.Where(entry => entry != null)
                    .Select(entry => " " + (set.ValueFormatter == null ? entry.Y.ToString() : set.ValueFormatter.GetFormattedValue(entry.Y, index))))));
        }
    }
}

namespace UltimateXF.Widget.Charts.Models
{
    public class EntryChart
    {
        public EntryChart(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; }

        public float Y { get; }
    }
}

namespace UltimateXF.Widget.Charts.Models.LineChart
{
    public interface ILineDataSetXF
    {
        List<EntryChart> Entries { get; }

        string Label { get; }

        IDataSetValueFormatter ValueFormatter { get; set; }
    }

    public class LineDataSetXF : ILineDataSetXF
    {
        public LineDataSetXF(List<EntryChart> entries, string label)
        {
            Entries = entries;
            Label = label;
        }

        public List<EntryChart> Entries { get; }

        public string Label { get; }

        public IDataSetValueFormatter ValueFormatter { get; set; }
    }

    public class LineChartData
    {
        public LineChartData(List<ILineDataSetXF> dataSets)
        {
            DataSets = dataSets;
        }

        public List<ILineDataSetXF> DataSets { get; }
    }
}
