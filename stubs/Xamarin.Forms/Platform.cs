// Stand-in for Xamarin.Forms: platform configuration (Application.On<Android>() and the soft input mode).
using System;

namespace Xamarin.Forms
{
    public interface IConfigPlatform
    {
    }

    public interface IPlatformElementConfiguration<out TPlatform, out TElement> where TPlatform : IConfigPlatform where TElement : Element
    {
        TElement Element { get; }
    }

    internal sealed class PlatformElementConfiguration<TPlatform, TElement> : IPlatformElementConfiguration<TPlatform, TElement>
        where TPlatform : IConfigPlatform where TElement : Element
    {
        public PlatformElementConfiguration(TElement element)
        {
            Element = element;
        }

        public TElement Element { get; }
    }
}

namespace Xamarin.Forms.PlatformConfiguration
{
    public sealed class Android : IConfigPlatform
    {
    }
}

namespace Xamarin.Forms.PlatformConfiguration.AndroidSpecific
{
    public enum WindowSoftInputModeAdjust
    {
        Pan,
        Resize,
        Unspecified
    }

    public static class ApplicationExtensions
    {
        public static readonly BindableProperty WindowSoftInputModeAdjustProperty =
            BindableProperty.Create("WindowSoftInputModeAdjust", typeof(WindowSoftInputModeAdjust), typeof(Xamarin.Forms.Application), WindowSoftInputModeAdjust.Pan);

        public static IPlatformElementConfiguration<Android, Xamarin.Forms.Application> SetWindowSoftInputModeAdjust(
            this IPlatformElementConfiguration<Android, Xamarin.Forms.Application> config, WindowSoftInputModeAdjust value)
        {
            config.Element.SetValue(WindowSoftInputModeAdjustProperty, value);
            return config;
        }
    }
}
