/*
 * Backs the list of saved Wi-Fi records. WifiDetails is filled from the repository whenever a
 * PageSavedQR sends the LoadSavedQR message. Three commands act on the record passed as their
 * parameter: one views its QR, one opens the edit page and one deletes it.
 */
using System;
using System.Collections.Generic;
using WiFiToQR.DependencyServiceInterface;
using WiFiToQR.Standard.Models;
using WiFiToQR.Standard.Repository;
using WiFiToQR.Standard.Services;
using Xamarin.Forms;

namespace WiFiToQR.ViewModel
{
    public class PageSavedQRViewModel: BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Null until the first LoadSavedQR message or a successful delete loads it.
        /// </summary>
        private IEnumerable<WifiDetail> wifiDetails;
        private readonly IWifiDetailRepository wifiDetailRepository;


        #endregion

        #region Properties
        public IEnumerable<WifiDetail> WifiDetails
        {
            get => wifiDetails;
            set
            {
                wifiDetails = value;
                OnPropertyChanged(nameof(WifiDetails));
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Rebuilds the escaped WIFI: payload from the stored record and reuses the generator's
        /// result route, so nothing is saved here.
        /// </summary>
        public Command ViewWifiCommand
        {
            get
            {
                return new Command<WifiDetail>(async (WifiDetail SelectedWiFiDetail) =>
                {
                    var WifiQR = $"WIFI:S:{EscapeWifi(SelectedWiFiDetail.WiFiName)};T:{SelectedWiFiDetail.WiFiSecurity};P:{EscapeWifi(SelectedWiFiDetail.WiFiPassword)};{(SelectedWiFiDetail.IsHidden ? "H:true" : "")};";

                    await Shell.Current.GoToAsync($"{nameof(PageGenerator)}/{nameof(PageResult)}?WifiQR={Uri.EscapeDataString(WifiQR)}&WifiName={Uri.EscapeDataString(SelectedWiFiDetail.WiFiName)}");
                    return;
                });
            }
        }

        public Command UpdateWifiCommand
        {
            get
            {
                return new Command<WifiDetail>(async (WifiDetail SelectedWiFiDetail) =>
                {
                    // Passes only the record's Id, an int that needs no escaping, as WifiID in the
                    // query.
                    await Shell.Current.GoToAsync($"{nameof(PageSavedQR)}/{nameof(PageEditQR)}?WifiID={SelectedWiFiDetail.Id}");
                    return;
                });
            }
        }

        public Command DeleteWifiCommand
        {
            get
            {
                return new Command<WifiDetail>(async (WifiDetail SelectedWiFiDetail) =>
                {
                    var result = await Application.Current.MainPage.DisplayAlert("Delete Confirmation", "Would you like to delete this WiFi QR?", "Yes", "No");

                    if (!result)
                        return;

                    // RemoveWifiDetailAsync reports success as a bool. Only on true is the list
                    // reloaded, so the deleted entry disappears; on false the list is left as it
                    // is.
                    if(await wifiDetailRepository.RemoveWifiDetailAsync(SelectedWiFiDetail))
                    {
                        LoadSavedQR();
                        DependencyService.Get<IMessageService>().ShortAlert("Deleted Successfully");
                    }
                    else
                    {
                        DependencyService.Get<IMessageService>().ShortAlert("Failed to delete something went wrong");
                    }
                    return;
                });
            }
        }
        #endregion

        #region Methods
        public PageSavedQRViewModel()
        {
            wifiDetailRepository = new WifiDetailService();

            // The subscription is keyed to this instance and to the PageSavedQR sender type, so
            // only messages sent by that page trigger a reload.
            MessagingCenter.Subscribe<PageSavedQR>(this, "LoadSavedQR", (sender) =>
            {
                LoadSavedQR();
            });
        }

        private void LoadSavedQR()
        {
            WifiDetails = wifiDetailRepository.GetWifiDetails();
        }
        #endregion
    }
}
