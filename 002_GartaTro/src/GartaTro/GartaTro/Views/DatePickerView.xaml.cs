/*
 * Shows a chosen date as two labels, its short date and weekday name, and exposes it through the
 * two-way bindable SelectedDate. Any change to SelectedDate, from code, a binding or the picker
 * handler, runs the static callback that rewrites the labels. The handler also writes the labels
 * itself before storing the date.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DatePickerView : ContentView
    {
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(
             nameof(SelectedDate), typeof(DateTime), typeof(DatePickerView), new DateTime(), defaultBindingMode: BindingMode.TwoWay, propertyChanged: SelectedDateChanged);

        public DateTime SelectedDate
        {
            get => (DateTime)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public DatePickerView()
        {
            InitializeComponent();

            // This runs after InitializeComponent because the change callback writes to the
            // labels. Since the value differs from the default of 0001-01-01, the callback fires
            // and fills the labels at start.
            SelectedDate = DateTime.Now;
        }

        static void SelectedDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (DatePickerView)bindable;
            view.lblDate.Text = ((DateTime)newValue).ToShortDateString();
            view.lblDay.Text = ((DateTime)newValue).DayOfWeek.ToString();
        }

        private void DatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            lblDate.Text = e.NewDate.ToShortDateString();
            lblDay.Text = e.NewDate.DayOfWeek.ToString();

            SelectedDate = e.NewDate;
        }
    }
}
