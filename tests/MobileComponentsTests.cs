// MobileComponents' controls, and the app's tab layout, cells and entry, driven through their own code, as the app uses them.
using System.Collections.Generic;
using System.Linq;
using GartaTro.Views;
using MobileComponents;
using Xamarin.Forms;
using Xunit;

namespace GartaTro.Tests
{
    public class MobileComponentsTests
    {
        [Fact]
        public void PinUnlockViewGivesTheTappedPinOnOk()
        {
            // A fresh application for each test, so resources set by one test never reach the
            // controls of another.
            Application.Current = new Application();
            var pinUnlockView = new PinUnlockView { TitleText = "Store PIN", InValidPinText = "Wrong PIN" };
            List<int> pin = null;
            pinUnlockView.OnOkTapped += (sender, e) => pin = ((PinOkEventArgs)e).pinList;

            // The keys sit in FlexLayout rows inside numPadContainerLayout; flattening the rows
            // lets a digit be found by its text and OK by its icon. The cast fails if the
            // container holds anything other than a FlexLayout.
            var keypad = pinUnlockView.FindByName<StackLayout>("numPadContainerLayout").Children
                .Cast<FlexLayout>().SelectMany(row => row.Children).ToList();
            foreach (var digit in new[] { "4", "0", "7", "1" })
            {
                keypad.OfType<Button>().Single(button => button.Text == digit).SendClicked();
            }
            var okIcon = keypad.OfType<SvgImageView>()
                .Single(icon => icon.ResourceId == "MobileComponents.platforms.common.correctIcon.svg");
            // Tapped through its one tap recognizer, the same path as a finger; Single fails if
            // the icon has none or several.
            okIcon.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(okIcon);

            Assert.Equal(new List<int> { 4, 0, 7, 1 }, pin);

            // A wrong PIN refused again while the first shake still runs shakes (and vibrates) once.
            var vibrations = Xamarin.Essentials.Vibration.Count;
            // Both calls come back to back, so the second arrives while the first shake still
            // runs.
            pinUnlockView.HandleIncorrectPin(true);
            pinUnlockView.HandleIncorrectPin(true);
            Assert.Equal(vibrations + 1, Xamarin.Essentials.Vibration.Count);
        }

        [Fact]
        public void CabinetCardKeepsItsStateColourWhenItsTemperatureChanges()
        {
            Application.Current = new Application();
            // The card reads these colours from the application's resources, so they are set
            // before the card is built.
            foreach (var colour in new[] { "primaryWhite", "disabledText", "alarmImageOutLineColor" })
            {
                Application.Current.Resources[colour] = Color.White;
            }
            var card = new CabinetCardView { State = RefrigerationState.Alarm };
            var temperature = new FormattedString();
            temperature.Spans.Add(new Span { Text = "9.5", TextColor = Color.Black });
            card.TempratureText = temperature;

            // The span was given in black and comes back red: the alarm state's colour wins over
            // the span's own.
            Assert.Equal(Color.Red, card.FindByName<Label>("tempratureLabel").FormattedText.Spans.Single().TextColor);
        }

        // The dashboard's controls: a card whose title and image are cleared, and the arc's command on a tap.
        [Fact]
        public void CardTakesANullTitleAndImageAndTheArcRunsItsCommand()
        {
            Application.Current = new Application();
            var card = new CardView { TitleText = "Delivery Check", Image = "delivery.png" };
            // Cleared after holding a value, so the change from a value to null is what runs.
            card.TitleText = null;
            card.Image = null;
            Assert.Null(card.FindByName<Label>("title").Text);

            object tapped = null;
            var arc = new CircularArcView { Command = new Command(parameter => tapped = parameter), CommandParameter = "dashboard" };
            arc.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(arc);
            Assert.Equal("dashboard", tapped);
        }

        // The app's cells and entry take a null text: it reads back null and clears the label.
        [Fact]
        public void CellsAndEntryTakeANullText()
        {
            Application.Current = new Application();
            // Styles the cells and the entry look up by key, in place before any of them is built.
            Application.Current.Resources["ListCellCard"] = new Style(typeof(Frame));
            Application.Current.Resources["CellTitle"] = new Style(typeof(Label));
            Application.Current.Resources["inputMultiLine"] = new Style(typeof(Editor));
            Application.Current.Resources["inputSingleLine"] = new Style(typeof(Entry));
            var trace = new GartaTro.Views.Cells.TraceabilityViewCell { TitleText = null, SubTitleText = null, TraceabilityTypeIconSource = null };
            // The chain is null only when all three are null.
            Assert.Null(trace.TitleText ?? trace.SubTitleText ?? trace.TraceabilityTypeIconSource);
            var sync = new GartaTro.Views.Cells.SyncingCell { TitleText = null };
            Assert.Null(sync.TitleText);
            var image = new GartaTro.Views.Cells.ImageTextCell { TitleText = "Chilled" };
            image.TitleText = null;
            Assert.Null(image.TitleText ?? image.FindByName<Label>("titleLabel").Text);
            Assert.Null(new GartaTro.Views.InputView { InputText = null }.InputText);
        }

        // Tabs added to a tab layout's own collection, as markup content adds them, are laid out there alone.
        [Fact]
        public void TabsAddedToOneTabLayoutAreLaidOutThereAlone()
        {
            Application.Current = new Application();
            Application.Current.Resources["selectedTabStyle"] = new Style(typeof(Tab));
            Application.Current.Resources["unselectedTabStyle"] = new Style(typeof(Tab));
            // A second layout whose Tabs must stay empty: the collection belongs to each layout,
            // not to all of them.
            var traceability = new TabLayout();
            var refrigeration = new TabLayout();
            traceability.Tabs.Add(new Tab { Text = "New" });
            traceability.Tabs.Add(new Tab { Text = "Existing" });

            Assert.Empty(refrigeration.Tabs);
            // Laid out in the order they were added.
            Assert.Equal(new[] { "New", "Existing" }, traceability.FindByName<Grid>("tabsGrid").Children.Cast<Tab>().Select(tab => tab.Text));
        }
    }
}
