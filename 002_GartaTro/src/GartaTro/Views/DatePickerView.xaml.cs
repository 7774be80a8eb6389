using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DatePickerView : ContentView
    {
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(
             nameof(SelectedDate), typeof(DateTime), typeof(DatePickerView), new DateTime(), defaultBindingMode: BindingMode.TwoWay);

        public DateTime SelectedDate
        {
            get => (DateTime)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public DatePickerView()
        {
            InitializeComponent();

            lblDate.Text = DateTime.Now.ToShortDateString();
            lblDay.Text = DateTime.Now.DayOfWeek.ToString();
        }

        private void DatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            lblDate.Text = e.NewDate.ToShortDateString();
            lblDay.Text = e.NewDate.DayOfWeek.ToString();

            SelectedDate = e.NewDate;
        }
    }
}
