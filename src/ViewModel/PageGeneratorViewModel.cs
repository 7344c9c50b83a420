/*
 * Backs the page that creates a new Wi-Fi record from user input. The properties hold the entered
 * name, password and security text, plus a hidden flag kept as a string. Both commands snapshot
 * these into a WifiDetail, reject an empty name and store the record with AddWifiDetailAsync.
 * ResetFields then clears the inputs and shows a saved toast. SaveAndViewCommand also opens the
 * result page with the escaped WIFI: payload and name before storing.
 */
using System;
using WiFiToQR.DependencyServiceInterface;
using WiFiToQR.Standard.Models;
using WiFiToQR.Standard.Repository;
using WiFiToQR.Standard.Services;
using Xamarin.Forms;

namespace WiFiToQR.ViewModel
{
    public class PageGeneratorViewModel: BaseViewModel
    {
        #region Fields

        private string wifiName = "";
        private string wifiPassword = "";
        private string wifiSecurity = "WPA/WPA2";
        /// <summary>
        /// Kept as text and read with bool.Parse, so it must hold true or false in any letter case;
        /// any other text makes WiFiQR and the commands throw FormatException.
        /// </summary>
        private string isHidden = "false";

        private readonly IWifiDetailRepository wifiDetailRepository;

        #endregion

        #region Properties
        public string WifiName
        {
            get => wifiName;
            set
            {
                wifiName = value;
                OnPropertyChanged(nameof(WifiName));
            }
        }
        public string WifiPassword
        {
            get => wifiPassword;
            set
            {
                wifiPassword = value;
                OnPropertyChanged(nameof(WifiPassword));
            }
        }
        public string WifiSecurity
        {
            get => wifiSecurity;
            set
            {
                wifiSecurity = value;
                OnPropertyChanged(nameof(WifiSecurity));
            }
        }
        public string IsHidden
        {
            get => isHidden;
            set
            {
                isHidden = value;
                OnPropertyChanged(nameof(IsHidden));
            }
        }
        /// <summary>
        /// Same layout as the edit page's payload, recomputed on each read; when IsHidden is "true"
        /// it ends in ;H:true; and otherwise in ;;.
        /// </summary>
        public string WiFiQR => $"WIFI:S:{EscapeWifi(WifiName)};T:{WifiSecurity};P:{EscapeWifi(WifiPassword)};{(bool.Parse(isHidden) ? "H:true" : "")};";
        #endregion

        #region Commands
        /// <summary>
        /// Each read creates a new Command. The WifiDetail is built, and IsHidden parsed, before
        /// the empty-name check, so text that bool.Parse rejects throws even when the name is
        /// empty.
        /// </summary>
        public Command SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var detail = new WifiDetail
                    {
                        WiFiName = WifiName,
                        WiFiPassword = WifiPassword,
                        WiFiSecurity = WifiSecurity,
                        IsHidden = bool.Parse(IsHidden)
                    };

                    if (WifiName == string.Empty)
                    {
                        await Application.Current.MainPage.DisplayAlert("Required Field Validation","The Wi-Fi Name is a required field","Ok");
                        return;
                    }
                    // ResetFields runs only after the add completes, so the inputs stay filled if
                    // the add throws.
                    await wifiDetailRepository.AddWifiDetailAsync(detail);

                    ResetFields();
                    return;
                });
            }
        }

        public Command SaveAndViewCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var detail = new WifiDetail
                    {
                        WiFiName = WifiName,
                        WiFiPassword = WifiPassword,
                        WiFiSecurity = WifiSecurity,
                        IsHidden = bool.Parse(IsHidden)
                    };

                    if (WifiName == string.Empty)
                    {
                        await Application.Current.MainPage.DisplayAlert("Required Field Validation", "The Wi-Fi Name is a required field", "Ok");
                        return;
                    }
                    // Built from the snapshot rather than the live properties, so it matches the
                    // record that will be stored.
                    var WifiQR = $"WIFI:S:{EscapeWifi(detail.WiFiName)};T:{detail.WiFiSecurity};P:{EscapeWifi(detail.WiFiPassword)};{(detail.IsHidden ? "H:true" : "")};";

                    // Opens the result page before the record is stored; values are escaped so
                    // that & = + % # reach it as typed.
                    await Shell.Current.GoToAsync($"{nameof(PageGenerator)}/{nameof(PageResult)}?WifiQR={ Uri.EscapeDataString(WifiQR) }&WifiName={Uri.EscapeDataString(detail.WiFiName)}");

                    await wifiDetailRepository.AddWifiDetailAsync(detail);

                    ResetFields();
                    return;
                });
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates its own WifiDetailService as the repository.
        /// </summary>
        public PageGeneratorViewModel()
        {
            wifiDetailRepository = new WifiDetailService();
        }        

        /// <summary>
        /// Restores the same defaults as the field initializers through the setters, so bound
        /// inputs clear. It shows the saved toast from here, so both save commands confirm the same
        /// way.
        /// </summary>
        private void ResetFields()
        {
            WifiName = string.Empty;
            WifiPassword = string.Empty;
            WifiSecurity = "WPA/WPA2";
            IsHidden = "false";
            DependencyService.Get<IMessageService>().ShortAlert("Wi-Fi QR Successfully Saved.");
        }
        #endregion
    }
}
