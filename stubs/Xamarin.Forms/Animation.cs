// Stand-in for Xamarin.Forms: animations. Nothing is drawn, so an animation waits its length in real time
// (never synchronously) and then sets the final values.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public interface IAnimatable
    {
        void BatchBegin();

        void BatchCommit();
    }

    public partial class VisualElement : IAnimatable
    {
        void IAnimatable.BatchBegin()
        {
        }

        void IAnimatable.BatchCommit()
        {
        }
    }

    internal static class AnimationClock
    {
        static readonly ConditionalWeakTable<object, CancellationTokenSource> running = new ConditionalWeakTable<object, CancellationTokenSource>();

        // The token that CancelAnimations on this owner cancels.
        public static CancellationToken TokenFor(object owner)
        {
            lock (running)
            {
                CancellationTokenSource source;
                if (!running.TryGetValue(owner, out source))
                {
                    source = new CancellationTokenSource();
                    running.Add(owner, source);
                }
                return source.Token;
            }
        }

        public static void Cancel(object owner)
        {
            lock (running)
            {
                CancellationTokenSource source;
                if (running.TryGetValue(owner, out source))
                {
                    running.Remove(owner);
                    source.Cancel();
                }
            }
        }

        // Waits for the animation's time, then runs the final step on the UI thread; true when cancelled.
        public static async Task<bool> Run(object owner, uint length, Action finish)
        {
            var token = TokenFor(owner);
            // Unlike Xamarin.Forms, which steps the property through eased values every frame,
            // this stub ignores easing and rate, waits the length (at least 1 ms) and sets only
            // the final value.
            await Task.Delay((int)Math.Max(1, length)).ConfigureAwait(false);
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Device.BeginInvokeOnMainThread(() =>
            {
                if (token.IsCancellationRequested)
                {
                    done.SetResult(true);
                    return;
                }
                try
                {
                    finish();
                    done.SetResult(false);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return await done.Task.ConfigureAwait(false);
        }
    }

    public static class ViewExtensions
    {
        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null)
        {
            return AnimationClock.Run(view, length, () => view.Scale = scale);
        }

        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null)
        {
            return AnimationClock.Run(view, length, () =>
            {
                view.TranslationX = x;
                view.TranslationY = y;
            });
        }

        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null)
        {
            return AnimationClock.Run(view, length, () => view.Opacity = opacity);
        }

        public static Task<bool> RotateTo(this VisualElement view, double rotation, uint length = 250, Easing easing = null)
        {
            return AnimationClock.Run(view, length, () => view.Rotation = rotation);
        }

        public static void CancelAnimations(this VisualElement view)
        {
            AnimationClock.Cancel(view);
        }
    }

    public class Animation
    {
        readonly Action<double> step;
        readonly double end;
        readonly List<Animation> children = new List<Animation>();

        public Animation()
        {
        }

        public Animation(Action<double> callback, double start = 0, double end = 1)
        {
            step = callback;
            this.end = end;
        }

        /// <summary>
        /// beginAt and finishAt are ignored here, unlike Xamarin.Forms, which runs the child over
        /// that share of the parent's time; here every child gets its end value when the parent
        /// finishes.
        /// </summary>
        public void Add(double beginAt, double finishAt, Animation animation)
        {
            children.Add(animation);
        }

        // Runs until the end values are set; again while repeat says so, until the owner's animations are cancelled.
        public void Commit(IAnimatable owner, string name, uint rate = 16, uint length = 250, Easing easing = null,
            Action<double, bool> finished = null, Func<bool> repeat = null)
        {
            RunAsync(owner, length, finished, repeat);
        }

        async void RunAsync(IAnimatable owner, uint length, Action<double, bool> finished, Func<bool> repeat)
        {
            bool again;
            do
            {
                var cancelled = await AnimationClock.Run(owner, length, Finish).ConfigureAwait(false);
                if (cancelled)
                {
                    finished?.Invoke(1, true);
                    return;
                }
                finished?.Invoke(1, false);
                again = repeat != null && repeat();
            }
            while (again);
        }

        void Finish()
        {
            // Only the end value is passed, whereas Xamarin.Forms calls the callback with each
            // value from start to end.
            step?.Invoke(end);
            foreach (var child in children)
            {
                child.Finish();
            }
        }
    }
}
