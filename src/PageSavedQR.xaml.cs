/*
 * Broadcasts a LoadSavedQR message each time the page appears, and needs two back presses within
 * two seconds before default back handling runs.
 */
using System;
using WiFiToQR.DependencyServiceInterface;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WiFiToQR
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageSavedQR : ContentPage
    {
        private long lastPress;

        public PageSavedQR()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            MessagingCenter.Send(this, "LoadSavedQR");
        }

        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<PageSavedQR>(this, "LoadSavedQR");
        }

        protected override bool OnBackButtonPressed()
        {
            var millis = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;

            // lastPress starts at zero, so a first press, or one more than 2000 ms after the last,
            // shows the hint and returns true to swallow back.
            if (millis - lastPress > 2000)
            {
                DependencyService.Get<IMessageService>().ShortAlert("Press back again to exit");
                lastPress = millis;
                return true;
            }

            // A second press within the window returns false, so default back handling runs.
            return false;
        }
    }
}
