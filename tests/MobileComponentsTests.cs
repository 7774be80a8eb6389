// MobileComponents' controls driven through their own code, as the app uses them.
using System.Collections.Generic;
using System.Linq;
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
            Application.Current = new Application();
            var pinUnlockView = new PinUnlockView { TitleText = "Store PIN", InValidPinText = "Wrong PIN" };
            List<int> pin = null;
            pinUnlockView.OnOkTapped += (sender, e) => pin = ((PinOkEventArgs)e).pinList;

            var keypad = pinUnlockView.FindByName<StackLayout>("numPadContainerLayout").Children
                .Cast<FlexLayout>().SelectMany(row => row.Children).ToList();
            foreach (var digit in new[] { "4", "0", "7", "1" })
            {
                keypad.OfType<Button>().Single(button => button.Text == digit).SendClicked();
            }
            var okIcon = keypad.OfType<SvgImageView>()
                .Single(icon => icon.ResourceId == "MobileComponents.platforms.common.correctIcon.svg");
            okIcon.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(okIcon);

            Assert.Equal(new List<int> { 4, 0, 7, 1 }, pin);
        }
    }
}
