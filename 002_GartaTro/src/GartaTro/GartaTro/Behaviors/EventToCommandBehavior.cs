/*
 * Turns a named event of a view into a command call, hooked up by reflection when the behavior is
 * attached. Attaching finds the event by EventName on the view's runtime type and adds a delegate
 * over OnEvent. Detaching removes that same delegate. Command and CommandParameter are read each
 * time the event fires, so they can be bound and changed later.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace GartaTro.Behaviors
{
    /// <summary>
    /// Executes Command with CommandParameter when the named event of the view is raised.
    /// </summary>
    public class EventToCommandBehavior : BehaviorBase<View>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

        private EventInfo eventInfo;
        /// <summary>
        /// Holds the exact delegate added in OnAttachedTo, so that OnDetachingFrom removes the same
        /// instance.
        /// </summary>
        private Delegate eventHandler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            // EventName is read only here, so it must be set, and must name an event of the view's
            // type, before attaching; a later change has no effect.
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName);
            var onEvent = typeof(EventToCommandBehavior).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            eventHandler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, onEvent);
            eventInfo.AddEventHandler(bindable, eventHandler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            eventInfo.RemoveEventHandler(bindable, eventHandler);
            base.OnDetachingFrom(bindable);
        }

        private void OnEvent(object sender, EventArgs e)
        {
            // A null Command, or one whose CanExecute returns false, makes the event do nothing.
            if (Command?.CanExecute(CommandParameter) == true)
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
