/*
 * Drives the Create page through its two save buttons. Each test fills the form, clicks one
 * button, then checks the stored rows, the reset form, the toasts shown and, for the view button,
 * the result page with its QR payload and image.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace WiFiToQR.Tests
{
    public class CreateTests : Screen
    {
        [Fact]
        public void SaveStoresTheNetworkAndEmptiesTheForm()
        {
            Fill("Home", "s3cret", "WEP", "Yes");

            Click("Save Wifi QR");

            var stored = Assert.Single(Stored);
            Assert.Equal(("Home", "s3cret", "WEP", true), (stored.WiFiName, stored.WiFiPassword, stored.WiFiSecurity, stored.IsHidden));
            // After a save every Entry on the page is emptied.
            Assert.All(Descendants(Phone.ShownPage).OfType<Entry>(), entry => Assert.Equal("", entry.Text));
            var checkedRadios = Descendants(Phone.ShownPage).OfType<RadioButton>().Where(r => r.IsChecked).Select(r => r.Content);
            // The radios go back to the defaults WPA/WPA2 and No, whatever was checked before the
            // save.
            Assert.Equal(new object[] { "WPA/WPA2", "No" }, checkedRadios);
            Assert.Equal(new[] { "Wi-Fi QR Successfully Saved." }, Phone.Shown);
        }

        [Fact]
        public void EmptyNameIsRefusedByBothSaveButtons()
        {
            foreach (var button in new[] { "Save Wifi QR", "Save and View Wifi QR" })
            {
                // The form is filled again on each pass, because the first click may have changed
                // it.
                Fill("", "s3cret", "WEP", "Yes");

                Click(button);

                Assert.Empty(Stored);
                Assert.IsType<PageGenerator>(Phone.ShownPage);
            }
            // Two warnings, one for each button, and nothing stored.
            Assert.Equal(2, Phone.Shown.Count(s => s == "Required Field Validation: The Wi-Fi Name is a required field"));
        }

        [Fact]
        public async Task SaveAndViewShowsTheTypedNetworkAsAQRCodeAndStoresIt()
        {
            // The name carries characters that URL encoding would change, and the password adds
            // ';' and '"' as well.
            Fill("a&b=c+d%41#", "a&b=c+d%41#;\"", "None", "No");

            Click("Save and View Wifi QR");

            var result = Assert.IsType<PageResult>(Phone.ShownPage);
            Assert.Equal("a&b=c+d%41#", result.WifiName);
            // Only ';', '"' and '\' are escaped, each with a backslash; '&', '=', '+', '%' and '#'
            // stay as typed. With Hidden set to No, the payload has no H field and ends in ";;".
            Assert.Equal("WIFI:S:a&b=c+d%41#;T:None;P:a&b=c+d%41#\\;\\\";;", result.WifiQR);
            var image = (StreamImageSource)result.FindByName<Image>("Generator").Source;
            var bitmap = new BinaryReader(await image.Stream(CancellationToken.None)).ReadBytes(2);
            // "BM" is the header of a BMP file, so the image stream holds a bitmap.
            Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(bitmap));
            Assert.Equal("a&b=c+d%41#", Assert.Single(Stored).WiFiName);
        }
    }
}
