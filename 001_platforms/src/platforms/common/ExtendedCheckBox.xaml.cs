/*
 * A CheckBox that forwards each checked-state change to a bindable command. The new bool value is
 * passed as the command parameter and checked with CanExecute first. The command is never run when
 * it is unset.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("platforms/common/ExtendedCheckBox.xaml")]
    public partial class ExtendedCheckBox : CheckBox
    {
        /// <summary>
        /// Receives the new IsChecked value as its parameter, both for CanExecute and Execute.
        /// </summary>
        public static readonly BindableProperty CheckChangedCommandProperty =
            BindableProperty.Create("CheckChangedCommand", typeof(ICommand), typeof(ExtendedCheckBox));

        public ExtendedCheckBox()
        {
            InitializeComponent();
        }

        public ICommand CheckChangedCommand
        {
            get => (ICommand)GetValue(CheckChangedCommandProperty);
            set => SetValue(CheckChangedCommandProperty, value);
        }

        /// <summary>
        /// A null command or a false CanExecute(e.Value) result leaves the change unreported.
        /// </summary>
        private void ExtendedCheckChanged(object sender, CheckedChangedEventArgs e)
        {
            if (CheckChangedCommand?.CanExecute(e.Value) == true)
            {
                CheckChangedCommand.Execute(e.Value);
            }
        }
    }
}
