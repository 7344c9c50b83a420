/*
 * Starts the app by loading its XAML and making an AppShell the main page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WiFiToQR
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            MainPage = new AppShell();
        }
    }
}
