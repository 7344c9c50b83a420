using System;
using QRCoder;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.MessagingCenter;

namespace WiFiToQR
{
    [QueryProperty(nameof(WifiQR), nameof(WifiQR))]
    [QueryProperty(nameof(WifiName), nameof(WifiName))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageResultForUpdate : ContentPage
    {
        string wifiQR;
        string wifiName;
        
        public string WifiQR {
            get => wifiQR;
            set
            {
                // Shell has already decoded the query value once, so it is used as it is.
                // Setting WifiQR rebuilds the QR image at once, which works only because
                // InitializeComponent has already created Generator.
                wifiQR = value;
                Generator.Source = CreateQRCode();
            }
        }

        public string WifiName {
            get => wifiName;
            set {
                wifiName = value;
                QRWifiName.Text = wifiName;
            }
        }

        public PageResultForUpdate()
        {
            InitializeComponent();
        }

        private ImageSource CreateQRCode()
        {
            QRCodeGenerator qrGenerator = new QRCodeGenerator();
            QRCodeData qrCodeData = qrGenerator.CreateQrCode(wifiQR, QRCodeGenerator.ECCLevel.L);
            BitmapByteQRCode qrCode = new BitmapByteQRCode(qrCodeData);
            // Each QR module is drawn 20 pixels wide.
            byte[] qrCodeAsBitmapByteArray = qrCode.GetGraphic(20);

            return ImageSource.FromStream(() => new MemoryStream(qrCodeAsBitmapByteArray));
        }
    }
}
