/*
 * Covers the saved list and what each row offers. Rows are stored either through the Create page
 * or directly with Add, and the flyout then opens the list. Tap runs a row's VIEW, UPDATE or
 * DELETE command. The tests check the QR payload on the result pages, the values the edit page
 * loads, the stored row after an update, and the confirmation and failure paths of a delete.
 */
using System.Linq;
using System.Threading.Tasks;
using StandIn;
using WiFiToQR.Standard.Services;
using Xamarin.Forms;
using Xunit;

namespace WiFiToQR.Tests
{
    public class SavedTests : Screen
    {
        [Fact]
        public void SavedNetworksAreListed()
        {
            // These rows are saved through the Create page itself, not with Add.
            Fill("Home", "pw", "WEP", "Yes");
            Click("Save Wifi QR");
            Fill("Office", "pw2", "None", "No");
            Click("Save Wifi QR");

            SelectFlyoutItem("Saved WiFi QR Codes");

            // The list shows the rows in the order they were saved.
            Assert.Equal(new[] { "Home", "Office" }, Listed);
        }

        [Fact]
        public void ViewShowsTheListedNetworksQRCode()
        {
            Add("Home", "pw", "WEP", false);
            // A ';' in the name must be escaped in the payload.
            Add("a&b=c+d%41#;", "x#y:z", "WPA/WPA2", true);
            SelectFlyoutItem("Saved WiFi QR Codes");

            Tap("a&b=c+d%41#;", "VIEW QR");

            var result = Assert.IsType<PageResult>(Phone.ShownPage);
            Assert.Equal("a&b=c+d%41#;", result.WifiName);
            // ':' in the password is escaped as well, and a hidden network adds "H:true;" to the
            // end.
            Assert.Equal("WIFI:S:a&b=c+d%41#\\;;T:WPA/WPA2;P:x#y\\:z;H:true;", result.WifiQR);
        }

        [Fact]
        public void UpdateShowsTheStoredValuesAndStoresTheChanges()
        {
            Add("Home", "pw", "WEP", true);
            SelectFlyoutItem("Saved WiFi QR Codes");

            Tap("Home", "UPDATE QR");

            var edit = Assert.IsType<PageEditQR>(Phone.ShownPage);
            // The edit page opens with the stored name and password in its two entries, in that
            // order.
            Assert.Equal(new[] { "Home", "pw" }, Descendants(edit).OfType<Entry>().Select(e => e.Text));
            Assert.Equal(new object[] { "WEP", "Yes" }, Descendants(edit).OfType<RadioButton>().Where(r => r.IsChecked).Select(r => r.Content));

            // Fill works on the edit page too, because its first two entries are the name and the
            // password.
            Fill("Home 2", "pw2", "None", "No");
            Click("Update WiFi QR");

            var stored = Assert.Single(Stored);
            Assert.Equal(("Home 2", "pw2", "None", false), (stored.WiFiName, stored.WiFiPassword, stored.WiFiSecurity, stored.IsHidden));
            // The update replaces the values in place: there is still one row, and the update
            // toast is the only message shown.
            Assert.Equal(new[] { "Wi-Fi QR Successfully Updated." }, Phone.Shown);
        }

        [Fact]
        public void UpdateAndViewShowsTheNewValues()
        {
            Add("Home", "pw", "WEP", false);
            SelectFlyoutItem("Saved WiFi QR Codes");
            Tap("Home", "UPDATE QR");
            Fill("a&b=c+d%41#", "p+w,\\", "WPA/WPA2", "Yes");

            Click("Update and View Wifi QR");

            // An update followed by viewing opens PageResultForUpdate, not PageResult.
            var result = Assert.IsType<PageResultForUpdate>(Phone.ShownPage);
            Assert.Equal("a&b=c+d%41#", result.WifiName);
            // ',' and '\' in the password are escaped; "p+w,\" becomes "p+w\,\\".
            Assert.Equal("WIFI:S:a&b=c+d%41#;T:WPA/WPA2;P:p+w\\,\\\\;H:true;", result.WifiQR);
            Assert.Equal("a&b=c+d%41#", Assert.Single(Stored).WiFiName);
        }

        [Fact]
        public void UpdateWithAnEmptyNameChangesNothing()
        {
            Add("Home", "pw", "WEP", false);
            SelectFlyoutItem("Saved WiFi QR Codes");
            Tap("Home", "UPDATE QR");
            Fill("", "pw2", "None", "Yes");

            // Both update buttons are tried on the same empty name.
            Click("Update WiFi QR");
            Click("Update and View Wifi QR");

            // Neither button leaves the edit page or changes the stored row.
            Assert.IsType<PageEditQR>(Phone.ShownPage);
            var stored = Assert.Single(Stored);
            Assert.Equal(("Home", "pw", "WEP", false), (stored.WiFiName, stored.WiFiPassword, stored.WiFiSecurity, stored.IsHidden));
            Assert.Equal(2, Phone.Shown.Count(s => s == "Required Field Validation: The Wi-Fi Name is a required field"));
        }

        [Fact]
        public async Task DeleteRemovesTheNetworkOnlyWhenConfirmed()
        {
            Add("Home", "pw", "WEP", false);
            Add("Office", "pw2", "None", false);
            SelectFlyoutItem("Saved WiFi QR Codes");

            // Only the next confirmation alert is cancelled; the alert after it is accepted again.
            Phone.CancelNextAlert();
            Tap("Home", "DELETE QR");
            // The cancelled delete leaves the list unchanged.
            Assert.Equal(new[] { "Home", "Office" }, Listed);

            Tap("Home", "DELETE QR");
            Assert.Equal(new[] { "Office" }, Listed);
            Assert.Equal("Office", Assert.Single(Stored).WiFiName);
            Assert.Equal("Deleted Successfully", Phone.Shown.Last());

            // The row is removed from the store behind the page, so the list still shows Office
            // but deleting it finds nothing.
            await new WifiDetailService().RemoveWifiDetailAsync(Stored.Single());
            Tap("Office", "DELETE QR");
            // When the store reports that nothing was removed, the failure message is shown.
            Assert.Equal("Failed to delete something went wrong", Phone.Shown.Last());
        }
    }
}
