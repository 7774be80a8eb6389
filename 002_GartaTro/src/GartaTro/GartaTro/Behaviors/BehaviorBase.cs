using System;
using Xamarin.Forms;

namespace GartaTro.Behaviors
{
    /// <summary>
    /// A behavior that shares the binding context of the element it is attached to, so its properties can be bound.
    /// </summary>
    public class BehaviorBase<T> : Behavior<T> where T : BindableObject
    {
        /// <summary>
        /// Takes over the element's binding context and follows its later changes, so bindings on
        /// the behavior's own properties resolve against the same view model.
        /// </summary>
        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindableBindingContextChanged;
        }

        /// <summary>
        /// Unsubscribing stops the element from holding a detached behavior and updating its
        /// context.
        /// </summary>
        protected override void OnDetachingFrom(T bindable)
        {
            bindable.BindingContextChanged -= OnBindableBindingContextChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindableBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = ((T)sender).BindingContext;
        }
    }
}
