/*
 * Makes the page's back button need two presses within two seconds to exit, showing a short alert
 * through the platform message service on the first.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WiFiToQR.ViewModel;
using WiFiToQR.Standard;
using WiFiToQR.DependencyServiceInterface;

namespace WiFiToQR
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageGenerator : ContentPage
    {
        /// <summary>
        /// Time in ms of the last alerted press; starting at 0 makes the first press alert.
        /// </summary>
        long lastPress;
        public PageGenerator()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // A second press within 2000 ms returns false and lets the default back handling
            // leave the app.
            long Now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            if (Now - lastPress > 2000)
            {
                DependencyService.Get<IMessageService>().ShortAlert("Press back again to exit");
                lastPress = Now;
                return true;
            }
            return false;
        }
    }
}
