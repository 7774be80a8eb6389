// Stand-in for Xamarin.Forms: MessagingCenter and Command / Command<T>.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public interface IMessagingCenter
    {
        void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class;

        void Send<TSender>(TSender sender, string message) where TSender : class;

        void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback) where TSender : class;

        void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class;
    }

    // Subscribers are called on the sender's thread when a message with their sender (and argument) types is sent.
    public class MessagingCenter : IMessagingCenter
    {
        sealed class Subscription
        {
            public string Message;
            public Type SenderType;
            public Type ArgsType;
            /// <summary>
            /// Kept as a strong reference, unlike the weak references Xamarin.Forms holds, so a
            /// subscriber is never released while subscribed.
            /// </summary>
            public object Subscriber;
            public Action<object, object> Callback;
        }

        readonly List<Subscription> subscriptions = new List<Subscription>();

        public static IMessagingCenter Instance { get; } = new MessagingCenter();

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
        {
            Instance.Send(sender, message, args);
        }

        public static void Send<TSender>(TSender sender, string message) where TSender : class
        {
            Instance.Send(sender, message);
        }

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback) where TSender : class
        {
            Instance.Subscribe(subscriber, message, callback);
        }

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class
        {
            Instance.Subscribe(subscriber, message, callback);
        }

        void IMessagingCenter.Send<TSender, TArgs>(TSender sender, string message, TArgs args)
        {
            Deliver(message, typeof(TSender), typeof(TArgs), sender, args);
        }

        void IMessagingCenter.Send<TSender>(TSender sender, string message)
        {
            Deliver(message, typeof(TSender), null, sender, null);
        }

        void IMessagingCenter.Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback)
        {
            Add(subscriber, message, typeof(TSender), typeof(TArgs), (s, a) => callback((TSender)s, (TArgs)a));
        }

        void IMessagingCenter.Subscribe<TSender>(object subscriber, string message, Action<TSender> callback)
        {
            Add(subscriber, message, typeof(TSender), null, (s, a) => callback((TSender)s));
        }

        void Add(object subscriber, string message, Type senderType, Type argsType, Action<object, object> callback)
        {
            if (subscriber == null)
            {
                throw new ArgumentNullException(nameof(subscriber));
            }
            lock (subscriptions)
            {
                subscriptions.Add(new Subscription { Message = message, SenderType = senderType, ArgsType = argsType, Subscriber = subscriber, Callback = callback });
            }
        }

        void Deliver(string message, Type senderType, Type argsType, object sender, object args)
        {
            if (sender == null)
            {
                throw new ArgumentNullException(nameof(sender));
            }
            List<Subscription> matching;
            lock (subscriptions)
            {
                matching = subscriptions.Where(s => s.Message == message && s.SenderType == senderType && s.ArgsType == argsType).ToList();
            }
            foreach (var subscription in matching)
            {
                subscription.Callback(sender, args);
            }
        }
    }

    public class Command : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;

        public Command(Action<object> execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public Command(Action execute) : this(o => execute())
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }
        }

        public Command(Action<object> execute, Func<object, bool> canExecute) : this(execute)
        {
            this.canExecute = canExecute ?? throw new ArgumentNullException(nameof(canExecute));
        }

        /// <summary>
        /// Xamarin.Forms throws ArgumentNullException for a null argument here; this stub does not,
        /// and a null delegate fails only when the command runs.
        /// </summary>
        public Command(Action execute, Func<bool> canExecute) : this(o => execute(), o => canExecute())
        {
        }

        /// <summary>
        /// Never raised: this stub lacks the ChangeCanExecute method that Xamarin.Forms Command
        /// uses to raise it.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }

    public sealed class Command<T> : Command
    {
        /// <summary>
        /// Xamarin.Forms runs the action only for a null or T parameter, cast directly, and its
        /// CanExecute is true when no canExecute delegate is given; this stub also converts strings
        /// and IConvertible values and checks the parameter in CanExecute.
        /// </summary>
        public Command(Action<T> execute) : base(o => execute((T)Convert(o)), o => IsValid(o))
        {
        }

        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => execute((T)Convert(o)), o => IsValid(o) && canExecute((T)Convert(o)))
        {
        }

        static object Convert(object parameter)
        {
            return parameter == null ? default(T) : Internals.ValueConverter.ConvertValue(parameter, typeof(T));
        }

        static bool IsValid(object parameter)
        {
            if (parameter == null)
            {
                return !typeof(T).IsValueType || Nullable.GetUnderlyingType(typeof(T)) != null;
            }
            return parameter is T || parameter is string || parameter is IConvertible;
        }
    }
}
