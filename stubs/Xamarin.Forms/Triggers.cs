// Stand-in for Xamarin.Forms: DataTrigger, EventTrigger with TriggerAction<T>, Behavior<T>.
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    /// <summary>
    /// Unlike the Xamarin.Forms TriggerBase, this stub has no EnterActions, ExitActions or
    /// IsSealed, so a trigger only applies its setters or runs its event actions.
    /// </summary>
    public abstract class TriggerBase : BindableObject
    {
        internal TriggerBase(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; }

        internal abstract void AttachTo(BindableObject bindable);

        internal abstract void DetachFrom(BindableObject bindable);
    }

    [ContentProperty("Setters")]
    public sealed class DataTrigger : TriggerBase
    {
        readonly Dictionary<BindableObject, Watcher> watchers = new Dictionary<BindableObject, Watcher>();

        public DataTrigger(Type targetType) : base(targetType)
        {
        }

        public BindingBase Binding { get; set; }

        public object Value { get; set; }

        public IList<Setter> Setters { get; } = new List<Setter>();

        internal override void AttachTo(BindableObject bindable)
        {
            var watcher = new Watcher(this, bindable);
            watchers[bindable] = watcher;
            watcher.Start();
        }

        internal override void DetachFrom(BindableObject bindable)
        {
            Watcher watcher;
            if (watchers.TryGetValue(bindable, out watcher))
            {
                watcher.Stop();
                watchers.Remove(bindable);
            }
        }

        // Holds the bound value for one element and applies the setters while it equals Value.
        sealed class Watcher : BindableObject
        {
            static readonly BindableProperty BoundProperty =
                BindableProperty.Create("Bound", typeof(object), typeof(Watcher), null,
                    propertyChanged: (b, o, n) => ((Watcher)b).Evaluate());

            readonly DataTrigger trigger;
            readonly BindableObject target;
            readonly List<Tuple<BindableProperty, object, ValueSource>> saved = new List<Tuple<BindableProperty, object, ValueSource>>();
            bool active;

            public Watcher(DataTrigger trigger, BindableObject target)
            {
                this.trigger = trigger;
                this.target = target;
            }

            public void Start()
            {
                target.BindingContextChanged += TargetBindingContextChanged;
                BindingContext = target.BindingContext;
                if (trigger.Binding != null)
                {
                    SetBinding(BoundProperty, trigger.Binding);
                }
                Evaluate();
            }

            public void Stop()
            {
                target.BindingContextChanged -= TargetBindingContextChanged;
                RemoveBinding(BoundProperty);
                Deactivate();
            }

            void TargetBindingContextChanged(object sender, EventArgs e)
            {
                BindingContext = target.BindingContext;
            }

            void Evaluate()
            {
                var bound = GetValue(BoundProperty);
                var expected = trigger.Value;
                if (bound != null && expected != null && !bound.GetType().IsInstanceOfType(expected))
                {
                    try
                    {
                        expected = ValueConverter.ConvertValue(expected, bound.GetType());
                    }
                    catch (Exception)
                    {
                    }
                }
                var match = Equals(bound, expected);
                if (match && !active)
                {
                    active = true;
                    foreach (var setter in trigger.Setters)
                    {
                        var slot = target.GetSlot(setter.Property, true);
                        saved.Add(Tuple.Create(setter.Property, slot.Value, slot.Source));
                        var value = setter.Value is DynamicResource dynamic && target is Element element
                            && element.TryGetResource(dynamic.Key, out var found) ? found : setter.Value;
                        target.SetValueCore(setter.Property, value, ValueSource.Local);
                    }
                }
                else if (!match && active)
                {
                    Deactivate();
                }
            }

            void Deactivate()
            {
                if (!active)
                {
                    return;
                }
                active = false;
                for (var i = saved.Count - 1; i >= 0; i--)
                {
                    target.RestoreValue(saved[i].Item1, saved[i].Item2, saved[i].Item3);
                }
                saved.Clear();
            }
        }
    }

    [ContentProperty("Actions")]
    public sealed class EventTrigger : TriggerBase
    {
        readonly Dictionary<BindableObject, Delegate> handlers = new Dictionary<BindableObject, Delegate>();

        public EventTrigger() : base(typeof(BindableObject))
        {
        }

        public string Event { get; set; }

        public IList<TriggerAction> Actions { get; } = new List<TriggerAction>();

        internal override void AttachTo(BindableObject bindable)
        {
            var info = bindable.GetType().GetEvent(Event, BindingFlags.Public | BindingFlags.Instance);
            if (info == null)
            {
                throw new InvalidOperationException("No event named " + Event + " on " + bindable.GetType().Name);
            }
            var sender = bindable;
            var relay = new Relay(this, sender);
            var handler = Delegate.CreateDelegate(info.EventHandlerType, relay,
                typeof(Relay).GetMethod(nameof(Relay.OnEvent)));
            info.AddEventHandler(bindable, handler);
            handlers[bindable] = handler;
        }

        internal override void DetachFrom(BindableObject bindable)
        {
            Delegate handler;
            if (handlers.TryGetValue(bindable, out handler))
            {
                bindable.GetType().GetEvent(Event).RemoveEventHandler(bindable, handler);
                handlers.Remove(bindable);
            }
        }

        sealed class Relay
        {
            readonly EventTrigger trigger;
            readonly BindableObject sender;

            public Relay(EventTrigger trigger, BindableObject sender)
            {
                this.trigger = trigger;
                this.sender = sender;
            }

            public void OnEvent(object source, EventArgs e)
            {
                foreach (var action in trigger.Actions)
                {
                    action.DoInvoke(sender);
                }
            }
        }
    }

    public abstract class TriggerAction
    {
        internal TriggerAction(Type associatedType)
        {
            AssociatedType = associatedType;
        }

        protected Type AssociatedType { get; }

        protected abstract void Invoke(object sender);

        internal void DoInvoke(object sender)
        {
            Invoke(sender);
        }
    }

    public abstract class TriggerAction<T> : TriggerAction where T : BindableObject
    {
        protected TriggerAction() : base(typeof(T))
        {
        }

        protected override void Invoke(object sender)
        {
            Invoke((T)sender);
        }

        protected abstract void Invoke(T sender);
    }

    public abstract class Behavior : BindableObject
    {
        internal Behavior(Type associatedType)
        {
            AssociatedType = associatedType;
        }

        protected Type AssociatedType { get; }

        /// <summary>
        /// Xamarin.Forms throws ArgumentNullException for null and InvalidOperationException when
        /// the bindable is not an instance of AssociatedType; this stub checks neither, so in
        /// Behavior&lt;T&gt; a wrong type fails at the cast.
        /// </summary>
        internal void AttachTo(BindableObject bindable)
        {
            OnAttachedTo(bindable);
        }

        internal void DetachFrom(BindableObject bindable)
        {
            OnDetachingFrom(bindable);
        }

        protected virtual void OnAttachedTo(BindableObject bindable)
        {
        }

        protected virtual void OnDetachingFrom(BindableObject bindable)
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
            OnAttachedTo((T)bindable);
        }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            OnDetachingFrom((T)bindable);
            base.OnDetachingFrom(bindable);
        }

        protected virtual void OnAttachedTo(T bindable)
        {
        }

        protected virtual void OnDetachingFrom(T bindable)
        {
        }
    }
}
