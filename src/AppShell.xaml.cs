/*
 * Registers navigation routes and exposes two commands for the shell's markup: one opens a fixed
 * web address in the system-preferred browser, one navigates to the saved-codes page.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WiFiToQR
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
            // The shell binds to itself so its XAML can reach the command properties below.
            this.BindingContext = this;
            Routing.RegisterRoute("PageGenerator/PageResult", typeof(PageResult));
            Routing.RegisterRoute("PageSavedQR/PageEditQR", typeof(PageEditQR));
            Routing.RegisterRoute("PageSavedQR/PageEditQR/PageResultForUpdate", typeof(PageResultForUpdate));
            // This route name differs from the page type, and SettingsCommand navigates by it.
            Routing.RegisterRoute("PageHistoryList", typeof(PageSavedQR));
        }

        public System.Windows.Input.ICommand GoToGoogleCommand
        {
            // Each read of the property builds a new Command.
            get => new Command(async () => await Browser.OpenAsync("https://www.google.com", BrowserLaunchMode.SystemPreferred));
        }

        public System.Windows.Input.ICommand SettingsCommand
        {
            get => new Command(async () => await Shell.Current.GoToAsync("PageHistoryList"));
        }
    }
}
