/*
 * Draws a cabinet's sensor readings as a line chart. The constructor hands the unit to the view
 * model and sets ShowChart as its LoadChart callback, so the view model can redraw later, then
 * draws once straight away. ShowChart builds one data set per sensor, labelled with its
 * description.
 */
using System.Collections.Generic;
using System.Linq;
using GartaTro.Converters;
using GartaTro.Models;
using GartaTro.ViewModels;
using UltimateXF.Widget.Charts.Models;
using UltimateXF.Widget.Charts.Models.LineChart;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinetDetailPage : InstructionBasePage
    {
        private readonly CabinetDetailViewModel viewModel;

        public CabinetDetailPage(UnitListModel unitListModel, CabinetDetailViewModel viewModel)
        {
            InitializeComponent();
            footerNavView.NavHandler = this;

            this.viewModel = viewModel;
            viewModel.unitListModel = unitListModel;
            viewModel.LoadChart = ShowChart;
            BindingContext = viewModel;

            ShowChart(unitListModel);
        }

        // One line per sensor of the cabinet, a point per reading.
        private void ShowChart(UnitListModel unit)
        {
            var formatter = new DataSetValueFormatter();
            // Missing sensors or readings become empty lists, so a unit with none draws an empty
            // chart. Readings are sorted by time and plotted at their position: three readings sit
            // at x 0, 1 and 2 however far apart they were taken.
            var dataSets = (unit?.Sensors ?? new List<SensorModel>())
                .Select(sensor => (ILineDataSetXF)new LineDataSetXF(
                    (sensor.Readings ?? new List<SensorReadingModel>())
                        .OrderBy(reading => reading.ReadingTime)
                        .Select((reading, index) => new EntryChart(index, (float)reading.Value))
                        .ToList(),
                    sensor.SensorDescription)
                {
                    // All data sets share one formatter instance.
                    ValueFormatter = formatter
                })
                .ToList();

            lineChart.ChartData = new LineChartData(dataSets);
        }
    }
}
