// Stand-in for the phone: the UI thread (Android's main looper). Xamarin.Forms' Device posts to it, and
// awaits in code running on it come back to it.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace DeviceHost
{
    public sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        int running;

        public UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "UI thread" };
            thread.Start();
        }

        public Thread Thread
        {
            get { return thread; }
        }

        public bool IsIdle
        {
            get { return queue.Count == 0 && Volatile.Read(ref running) == 0; }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            Invoke(() => d(state));
        }

        public void Post(Action action)
        {
            queue.Add(action);
        }

        // Runs the action on the UI thread and waits for it.
        public void Invoke(Action action)
        {
            Invoke(() =>
            {
                action();
                return true;
            });
        }

        public T Invoke<T>(Func<T> func)
        {
            if (Thread.CurrentThread == thread)
            {
                return func();
            }
            var result = new TaskCompletionSource<T>();
            queue.Add(() =>
            {
                try
                {
                    result.SetResult(func());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            return result.Task.GetAwaiter().GetResult();
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                Interlocked.Exchange(ref running, 1);
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // An exception from a queued action is only written to standard error, and the
                    // loop goes on to the next action; on Android, an unhandled exception on the
                    // main thread ends the app instead.
                    Console.Error.WriteLine("Unhandled exception on the UI thread: " + e);
                }
                finally
                {
                    Interlocked.Exchange(ref running, 0);
                }
            }
        }
    }
}
