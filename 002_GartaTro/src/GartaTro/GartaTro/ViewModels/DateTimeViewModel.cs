using System;

namespace GartaTro.ViewModels
{
    #region Date Time View Model

    // DateTimeViewModel is a view model for the DateTimePage. Holds the Date & Time properties and a save data
    // function to be called from the Page, which populates the Save Log method
    public class DateTimeViewModel : BaseInstructionViewModel
    {
        #region Property region
        private DateTime inputDate;
        private TimeSpan inputTime;

        public DateTime InputDate
        {
            get => inputDate;
            set
            {
                inputDate = value;
                NotifyPropertyChanged(nameof(InputDate));
            }
        }

        public TimeSpan InputTime
        {
            get => inputTime;
            set
            {
                inputTime = value;
                NotifyPropertyChanged(nameof(InputTime));
            }
        }
        #endregion

        public DateTimeViewModel()
        {
            InputDate = DateTime.Now;
        }

        // Save the data to Logs
        internal void SaveData()
        {
            DateTime dateTime = InputDate;

            // Changing the date time to only avail time 
            if (CurrentInstruction.IsOnlyTime)
            {
                // Only the date part of InputDate is kept, and InputTime supplies the time.
                // Fractional seconds are dropped: an InputTime of 14:05:30.7 gives 14:05:30. The
                // Days part of the TimeSpan is ignored.
                dateTime = new DateTime(InputDate.Year, InputDate.Month, InputDate.Day,
                                        InputTime.Hours, InputTime.Minutes, InputTime.Seconds);
            }

            // Without IsOnlyTime, InputDate is saved as is, including the time of day it took from
            // DateTime.Now.
            SaveLog(dateTime);
        }
    }
    #endregion
}
