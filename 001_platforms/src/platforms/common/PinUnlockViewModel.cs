/*
 * Holds the PIN view's state: up to four entered digits in PinKeyList, a title and an error text
 * with change notification, and the commands the view's buttons bind to. A digit press and a
 * single-digit clear each report through the pinEvent callback with the 1-based position affected
 * and a flag: false when a digit was added, true when one is being removed. ClearAllPinCommand
 * empties the list without any callback. CloseCommand raises OnCloseIconCommand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace MobileComponents
{
    class PinUnlockViewModel : INotifyPropertyChanged
    {
        string pageTitle;
        string pinInvalidText;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event EventHandler OnCloseIconCommand;

        /// <summary>
        /// Internal so PinUnlockView can hand this list to OK handlers.
        /// </summary>
        internal List<int> PinKeyList = new List<int>();

        /// <summary>
        /// Both OnPinKeyPressed and ClearPinCommand call pinEvent directly, so callers must supply
        /// a callback.
        /// </summary>
        public PinUnlockViewModel(Action<int, bool> pinEvent = null)
        {
            PinKeyPressedCommand = new Command(key =>
            {
                OnPinKeyPressed(key.ToString(), pinEvent);
            });

            ClearPinCommand = new Command(() =>
            {
                if (PinKeyList.Count > 0)
                {
                    // Reports the count before removal, which is the position being cleared. For
                    // [1,2,3] it reports (3,true) and then removes index 2.
                    pinEvent.Invoke(PinKeyList.Count, true);
                    PinKeyList.RemoveAt(PinKeyList.Count - 1);
                }
            });

            ClearAllPinCommand = new Command(() =>
            {
                PinKeyList.Clear();
            });

            CloseCommand = new Command(() =>
            {
                OnCloseIconCommand?.Invoke(this, new EventArgs());
            });
            
            SvgAssembly = typeof(PinUnlockViewModel).Assembly;
        }

        public string PageTitle
        {
            get => pageTitle;
            set
            {
                pageTitle = value;
                OnPropertyChanged(nameof(PageTitle));
            }
        }

        public string PinInvalidText
        {
            get => pinInvalidText;
            set
            {
                pinInvalidText = value;
                OnPropertyChanged(nameof(PinInvalidText));
            }
        }

        public Assembly SvgAssembly { get; set; }
        public Command PinKeyPressedCommand { get; }
        public Command CloseCommand { get; }
        public Command ClearPinCommand { get; }
        public Command ClearAllPinCommand { get; }

        private void OnPinKeyPressed(string key, Action<int, bool> pinEvent)
        {
            // A fifth press is ignored. The key is trimmed and read with int.Parse, so non-numeric
            // text throws FormatException. For example, with [5,2] a press of "7" gives [5,2,7]
            // and the callback (3,false).
            if (PinKeyList.Count < 4 && !string.IsNullOrWhiteSpace(key))
            {
                PinKeyList.Add(int.Parse(key.Trim()));
                pinEvent.Invoke(PinKeyList.Count, false);
            }
        }
    }
}
