/*
 * Checks the shell as the app starts: which flyout items it has, which page it opens on, how the
 * back button behaves, and where the Settings menu item leads. Each test inherits Screen, so it
 * begins on the Create page with an empty store and an empty Shown list.
 */
using System.Linq;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace WiFiToQR.Tests
{
    public class AppTests : Screen
    {
        [Fact]
        public void StartsOnTheCreatePageWithBothFlyoutItems()
        {
            Assert.Equal(new[] { "Create WiFi QR Code", "Saved WiFi QR Codes" }, Shell.Items.OfType<FlyoutItem>().Select(i => i.Title));
            // The flyout item title spells "WiFi", while the page's own title spells "Wi-Fi".
            Assert.Equal("Create Wi-Fi QR Code", Assert.IsType<PageGenerator>(Phone.ShownPage).Title);
        }

        [Fact]
        public void FirstBackPressWarnsAndSecondLetsTheAppClose()
        {
            foreach (var title in new[] { "Create WiFi QR Code", "Saved WiFi QR Codes" })
            {
                SelectFlyoutItem(title);
                Phone.Shown.Clear();

                // True means the shell handled the press and kept the app open; the false on the
                // second press lets the app close.
                Assert.True(Shell.SendBackButtonPressed());
                Assert.Equal(new[] { "Press back again to exit" }, Phone.Shown);
                Assert.False(Shell.SendBackButtonPressed());
            }
        }

        [Fact]
        public void SettingsMenuItemShowsTheSavedListAtPageHistoryList()
        {
            Add("Home", "pw", "WEP", false);
            Add("Office", "pw2", "None", true);

            // Settings is matched by its menu item text, not by a flyout item title.
            SelectFlyoutItem("Settings");

            Assert.IsType<PageSavedQR>(Phone.ShownPage);
            Assert.EndsWith("/PageHistoryList", Shell.CurrentState.Location.ToString());
            Assert.Equal(new[] { "Home", "Office" }, Listed);
        }
    }
}
