/*
 * Forwards each ListView item tap to a bindable ICommand, passing the tapped item as the command
 * parameter. The handler is subscribed to ItemTapped on attach and removed before the base detach
 * runs.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace GartaTro.Behaviors
{
    public class ListViewSelectedItemBehavior : BehaviorBase<ListView>
    {
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(
                propertyName: "Command",
                returnType: typeof(ICommand),
                declaringType: typeof(ListViewSelectedItemBehavior),
                defaultValue: null);

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.ItemTapped += ListView_ItemTapped;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.ItemTapped -= ListView_ItemTapped;
            base.OnDetachingFrom(bindable);
        }

        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The command runs only when it is set and CanExecute returns true for the tapped
            // item.
            if (Command?.CanExecute(e.Item) == true)
                Command.Execute(e.Item);
        }
    }
}
