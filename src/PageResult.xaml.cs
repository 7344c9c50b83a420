using QRCoder;
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WiFiToQR
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty("WifiQR", "WifiQR")]
    [QueryProperty("WifiName", "WifiName")]
    public partial class PageResult : ContentPage
    {
        string wifiQR;
        string wifiName;

        public string WifiQR
        {
            get { return wifiQR; }
            // Shell has already decoded the query value once; the QR is rebuilt every time this
            // property is set.
            set { wifiQR = value; Generator.Source = CreateQRCode(); }
        }

        public string WifiName
        {
            get { return wifiName; }
            set { wifiName = value; QRWifiName.Text = wifiName; }
        }

        public PageResult()
        {
            InitializeComponent();
        }

        private ImageSource CreateQRCode()
        {
            // Generate QR code
            QRCodeGenerator qrGenerator = new QRCodeGenerator();
            // ECC level L gives the smallest symbol for a given payload length.
            QRCodeData qrCodeData = qrGenerator.CreateQrCode(wifiQR, QRCodeGenerator.ECCLevel.L);

            // Convert to bitmap
            BitmapByteQRCode qrCode = new BitmapByteQRCode(qrCodeData);
            // Each QR module is drawn 20 pixels wide.
            byte[] qrCodeAsBitmapByteArray = qrCode.GetGraphic(20);

            // Load bitmap to image
            // The factory creates a new stream on each call, so the image source can be reloaded.
            return ImageSource.FromStream(() => new MemoryStream(qrCodeAsBitmapByteArray));
        }
    }
}
