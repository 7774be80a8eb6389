/*
 * Exposes the time chosen in a time picker as a two-way bindable SelectedTime property, copying
 * the picker's Time into it whenever the picker reports that Time changed.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Forms.Internals;
using System.ComponentModel;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimePickerView : ContentView
    {
        /// <summary>
        /// The default is a zero TimeSpan, and binding is two-way by default, so a bound page
        /// receives picker updates without setting a mode.
        /// </summary>
        public static readonly BindableProperty SelectedTimeProperty = BindableProperty.Create(nameof(SelectedTime), typeof(TimeSpan), typeof(TimePickerView), new TimeSpan(0), BindingMode.TwoWay);
        public TimeSpan SelectedTime
        {
            get { return (TimeSpan)GetValue(SelectedTimeProperty); }
            set { SetValue(SelectedTimeProperty, value); }
        }
        public TimePickerView()
        {
            InitializeComponent ();
        }

        private void TimePicker_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other picker property are ignored.
            if (e.PropertyName == TimePicker.TimeProperty.PropertyName)
            {
                SelectedTime = (sender as TimePicker).Time;
            }
        }       
}
}
