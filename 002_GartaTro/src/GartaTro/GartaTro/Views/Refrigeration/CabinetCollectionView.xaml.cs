/*
 * Compiled-XAML content view that exposes a cabinet height derived from the app's device width.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GartaTro.Models;
using MobileComponents;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinetCollectionView : ContentView
    {
        /// <summary>
        /// Recomputed on every read, so a width of 375 gives (375 - 25) / 2 = 175.
        /// </summary>
        public double CabinetViewHeight { get => (App.Instance.DeviceWidth - 25) / 2; }

        public CabinetCollectionView()
        {
            InitializeComponent();
        }
    }
}
