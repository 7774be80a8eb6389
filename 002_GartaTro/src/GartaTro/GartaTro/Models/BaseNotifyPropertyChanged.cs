/*
 * Base for bindable models: subclasses call NotifyPropertyChanged with a property name to raise
 * PropertyChanged, which is skipped when there are no subscribers.
 */
using System.ComponentModel;

namespace GartaTro.Models
{
    public class BaseNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
