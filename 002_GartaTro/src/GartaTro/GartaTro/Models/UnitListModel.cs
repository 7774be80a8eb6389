using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace GartaTro.Models
{
    /// <summary>
    /// A refrigeration unit (cabinet) with its sensors; FirstSensor, TempratureText and AreNotificationsAvailable are filled in by the app for its card.
    /// </summary>
    public class UnitListModel : BaseNotifyPropertyChanged
    {
        private bool areNotificationsAvailable;

        public string UnitId { get; set; }

        public string Description { get; set; }

        public GatewayModel Gateway { get; set; }

        public List<SensorModel> Sensors { get; set; }

        public SensorModel FirstSensor { get; set; }

        [JsonIgnore]
        public FormattedString TempratureText { get; set; }

        public bool AreNotificationsAvailable
        {
            get => areNotificationsAvailable;
            set
            {
                areNotificationsAvailable = value;
                NotifyPropertyChanged(nameof(AreNotificationsAvailable));
            }
        }
    }
}
