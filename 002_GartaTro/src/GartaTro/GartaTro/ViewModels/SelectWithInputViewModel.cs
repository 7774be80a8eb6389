using GartaTro.Commands;
using GartaTro.Extensions;
using GartaTro.Modules;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace GartaTro.ViewModels
{
    #region Select With Input View Model
    // SelectWithInputViewModel is a view model for the selection based page. Holds ObservableCollections for
    // various selection types based on a data differentiation based on a KeyValue pair. Also holds the
    // input text property. Provided a save log function, which will add the data to the total logs
    public class SelectWithInputViewModel : BaseInstructionViewModel
    {
        #region Property region
        private string inputText;
        private bool addButtonEnabled;
        private ObservableCollection<string> inputList;
        private KeyValuePair<string, ObservableCollection<SelectionCard>> cards;
        private ObservableCollection<SelectionCard> noInputCards;

        public string InputText
        {
            get => inputText;
            set
            {
                inputText = value;

                NotifyPropertyChanged(nameof(InputText));

                // With IsOtherText or IsInputOptional, Add stays enabled even for empty text, so
                // empty entries can be added. Both flags are read only here, so they must be set
                // before InputText changes.
                if (IsOtherText || IsInputOptional)
                {
                    AddButtonEnabled = true;
                    return;
                }

                AddButtonEnabled = !string.IsNullOrEmpty(InputText);
            }
        }

        public ObservableCollection<string> InputList
        {
            get
            {
                // Created on first read, so InputList is never null. The setter raises no
                // notification.
                if(inputList is null)
                {
                    inputList = new ObservableCollection<string>();
                }

                return inputList;
            }
            set => inputList = value;
        }

        public KeyValuePair<string, ObservableCollection<SelectionCard>> Cards
        {
            get => cards;
            set
            {
                cards = value;
                NotifyPropertyChanged(nameof(Cards));
            }
        }

        public ObservableCollection<SelectionCard> NoInputCards
        {
            get => noInputCards;
            set
            {
                noInputCards = value;
                NotifyPropertyChanged(nameof(NoInputCards));
            }
        }

        public bool IsOtherText { get; set; }

        public bool IsInputOptional { get; set; }

        public ICommand AddButtonCommand { get; set; }

        public bool AddButtonEnabled
        {
            get => addButtonEnabled;
            set
            {
                addButtonEnabled = value;

                NotifyPropertyChanged(nameof(AddButtonEnabled));
            }
        }
        #endregion

        public SelectWithInputViewModel(ObservableCollection<SelectionCard> cards)
        {
            AddButtonCommand = new Command(() =>
            {
                InputList.Add(InputText);

                // clear the input text so the user can input more
                InputText = string.Empty;

                // Clearing InputText re-runs its setter, which may re-enable the button. This line
                // forces it off regardless of the flags.
                AddButtonEnabled = false;
            });

            // Populates the Cards for the first page
            NoInputCards = cards;
            // All cards stay in NoInputCards, but only one SelectionType group becomes Cards. No
            // cards gives a default pair with a null key and null value. A null SelectionType
            // throws in ToDictionary.
            Cards = cards.GroupBy(x => x.SelectionType).ToDictionary(g => g.Key, g => g.ToList().ToObservable()).FirstOrDefault();
        }

        // Save the data to logs
        internal void SaveInputs()
        {
            // ["a", "b"] is saved as "a, b". A single entry is saved as itself, and an empty list
            // saves null.
            SaveLog(InputList.Count > 1 ? string.Join(", ", InputList) : InputList.FirstOrDefault());
        }
    }
    #endregion
}
