/*
 * A selectable traceability record for a product batch, with photos and audit fields. Title is the
 * backing text for DisplayText, and SubTitle and OUBDString format the two dates in local time
 * each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GartaTro.Enums;

namespace GartaTro.Models
{
    public class Traceability : BaseNotifyPropertyChanged, IBaseListDisplayModel
    {
        private bool isCellItemSelected;
        private string title;

        public int TraceabilityID { get; set; }

        public string ListItemId { get; set; }

        public TraceabilityStatus TraceabilityStatusID { get; set; }

        public TraceabilityStatus NewTraceabilityStatusId { get; set; }

        public string StatusName { get; set; }

        public int ProductID { get; set; }

        public string ProductName { get; set; }

        public string BatchNumber { get; set; }

        public DateTime NUBD { get; set; }

        public DateTime? OUBD { get; set; }

        /// <summary>
        /// Photos come in two shapes: plain strings here, and PhotoData objects in the observable
        /// collection below.
        /// </summary>
        public List<string> PhotoList { get; set; }

        public ObservableCollection<PhotoData> PhotoDataList { get; set; }

        public string CreatedBy { get; set; }

        public int CreatedByID { get; set; }

        public DateTime CreatedOn { get; set; }

        public string ModifiedBy { get; set; }

        public int ModifiedByID { get; set; }

        public DateTime ModifiedOn { get; set; }

        public string Title
        {
            get => title;
            set
            {
                title = value;
                // Announces DisplayText, the property that forwards to this field; no notification
                // is raised under the name Title.
                NotifyPropertyChanged(nameof(DisplayText));
            }
        }

        /// <summary>
        /// NUBD goes through ToLocalTime first, which treats an Unspecified kind as UTC; for
        /// example, a UTC time of 23:30 shown in a zone two hours ahead displays the next day's
        /// date.
        /// </summary>
        public string SubTitle => $"{GlobalConstants.LoggingConstants.NUBD}: {NUBD.ToLocalTime().ToString(GlobalConstants.DateTimeFormatConstants.DateFormat)}";

        /// <summary>
        /// Null when OUBD has no value, so no label text is produced.
        /// </summary>
        public string OUBDString => OUBD == null ? null : $"{GlobalConstants.LoggingConstants.OUBD}: {OUBD.Value.ToLocalTime().ToString(GlobalConstants.DateTimeFormatConstants.DateFormat)}";

        public string DisplayText
        {
            get => Title;
            set => Title = value;
        }

        public bool IsCellItemSelected
        {
            get => isCellItemSelected;
            set
            {
                isCellItemSelected = value;
                NotifyPropertyChanged(nameof(IsCellItemSelected));
            }
        }
    }
}
