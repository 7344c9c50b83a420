/*
 * Edit page whose Shell query parameter WifiID, once set, replaces the binding context with a new
 * view model built for that Wi-Fi entry.
 */
using WiFiToQR.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WiFiToQR
{
    [QueryProperty("WifiID", "WifiID")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageEditQR : ContentPage
    {
        private int wifiID;
        public int WifiID {
            get { return this.wifiID; }
            set {
                this.wifiID = value;
                // The field is assigned first because the getter used here reads it back.
                this.BindingContext = new PageEditQRViewModel(WifiID);
            }
        }

        public PageEditQR()
        {
            InitializeComponent();
        }
    }
}
