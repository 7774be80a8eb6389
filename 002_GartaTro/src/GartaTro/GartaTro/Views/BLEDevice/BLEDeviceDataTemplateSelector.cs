/*
 * Chooses between two externally assigned list templates for a thermal device item, using the
 * connected template when the item's IsReady flag is true and the disconnected one otherwise.
 */
using Xamarin.Forms;

using GartaTro.Models;

namespace GartaTro.Views.BLEDevice
{
    public class BLEDeviceDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate BLEDeviceConnected { get; set; }
        public DataTemplate BLEDeviceDisconnected { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            ThermalDeviceModel data = item as ThermalDeviceModel;
            if (data.IsReady)
            {
                return BLEDeviceConnected;
            }
            return BLEDeviceDisconnected;
        }
    }
}
