/*
 * Backs the page that edits one saved Wi-Fi record. The constructor that takes an id loads the
 * record through the repository and copies it into bindable properties, including the Yes/No and
 * Wpa/Wep/None flags that mirror the hidden and security values. The page edits those properties.
 * Both commands rebuild a WifiDetail from them with the same Id and write it back with
 * UpdateWifiDetailAsync. UpdateAndViewCommand also builds the WIFI: payload and navigates to the
 * result page with the payload and the name in the query string.
 */
using System;
using WiFiToQR.DependencyServiceInterface;
using WiFiToQR.Standard.Models;
using WiFiToQR.Standard.Repository;
using WiFiToQR.Standard.Services;
using Xamarin.Forms;

namespace WiFiToQR.ViewModel
{
    public class PageEditQRViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Id of the record being edited; it is copied into each WifiDetail so that the update
        /// targets the same record.
        /// </summary>
        private int id;
        /// <summary>
        /// These defaults hold only until InitializeFields overwrites them with the loaded record.
        /// </summary>
        private string wifiName = "";
        private string wifiPassword = "";
        private string wifiSecurity = "WPA/WPA2";
        private bool isHidden;

        /// <summary>
        /// Yes and No are a pair derived from IsHidden by InitializeFields, and exactly one of them
        /// is true after loading.
        /// </summary>
        private bool yes;
        private bool no;

        /// <summary>
        /// Security flags set by InitializeFields so that exactly one of them matches WifiSecurity
        /// after loading.
        /// </summary>
        private bool wpa;
        private bool wep;
        private bool none;

        private readonly IWifiDetailRepository wifiDetailRepository;

        #endregion

        #region Properties
        public int Id
        {
            get => id;
            set => id = value;
        }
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
        public bool IsHidden
        {
            get => isHidden;
            set
            {
                isHidden = value;
                OnPropertyChanged(nameof(IsHidden));
            }
        }
        /// <summary>
        /// Recomputed on every read from the current properties. For name Cafe;1, password a:b,
        /// WPA/WPA2 and not hidden it gives WIFI:S:Cafe\;1;T:WPA/WPA2;P:a\:b;; while a hidden
        /// network ends in ;H:true; instead. WifiSecurity is inserted without escaping.
        /// </summary>
        public string WiFiQR => $"WIFI:S:{EscapeWifi(WifiName)};T:{WifiSecurity};P:{EscapeWifi(WifiPassword)};{(IsHidden ? "H:true" : "")};";
        public bool Yes
        {
            get => yes;
            set
            {
                yes = value;
                OnPropertyChanged(nameof(Yes));
            }
        }
        public bool No
        {
            get => no;
            set
            {
                no = value;
                OnPropertyChanged(nameof(No));
            }
        }
        public bool Wpa
        {
            get => wpa;
            set
            {
                wpa = value;
            }
        }
        public bool Wep
        {
            get => wep;
            set
            {
                wep = value;
            }
        }
        public bool None
        {
            get => none;
            set
            {
                none = value;
            }
        }
        #endregion
        #region Commands
        /// <summary>
        /// Each read of the property creates a new Command. Only an exactly empty name is rejected,
        /// and after its alert nothing is saved; otherwise the record is updated and a short toast
        /// confirms it.
        /// </summary>
        public Command UpdateCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var detail = new WifiDetail
                    {
                        Id = Id,
                        WiFiName = WifiName,
                        WiFiPassword = WifiPassword,
                        WiFiSecurity = WifiSecurity,
                        IsHidden = IsHidden
                    };

                    if (WifiName == string.Empty)
                    {
                        await Application.Current.MainPage.DisplayAlert("Required Field Validation", "The Wi-Fi Name is a required field", "Ok");
                        return;
                    }

                    // The toast runs only after the awaited update completes, so an update that
                    // throws skips it.
                    await wifiDetailRepository.UpdateWifiDetailAsync(detail);

                    DependencyService.Get<IMessageService>().ShortAlert("Wi-Fi QR Successfully Updated.");
                    return;
                });
            }
        }

        public Command UpdateAndViewCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var detail = new WifiDetail
                    {
                        Id = Id,
                        WiFiName = WifiName,
                        WiFiPassword = WifiPassword,
                        WiFiSecurity = WifiSecurity,
                        IsHidden = IsHidden
                    };

                    if (WifiName == string.Empty)
                    {
                        await Application.Current.MainPage.DisplayAlert("Required Field Validation", "The Wi-Fi Name is a required field", "Ok");
                        return;
                    }
                    // Same payload as WiFiQR, but built from the detail snapshot taken at the
                    // start of this command.
                    var WifiQR = $"WIFI:S:{EscapeWifi(detail.WiFiName)};T:{detail.WiFiSecurity};P:{EscapeWifi(detail.WiFiPassword)};{(detail.IsHidden ? "H:true" : "")};";

                    // Navigation runs before the save, so the result page opens even if the update
                    // later throws. The query values are escaped, so '&' or '=' in a name or
                    // password cannot split the query string.
                    await Shell.Current.GoToAsync($"{nameof(PageSavedQR)}/{nameof(PageEditQR)}/{nameof(PageResultForUpdate)}?WifiQR={Uri.EscapeDataString(WifiQR)}&WifiName={Uri.EscapeDataString(detail.WiFiName)}");

                    await wifiDetailRepository.UpdateWifiDetailAsync(detail);

                    DependencyService.Get<IMessageService>().ShortAlert("Wi-Fi QR Successfully Updated.");
                    return;
                });
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates an empty view model with no repository and no loaded record.
        /// </summary>
        public PageEditQRViewModel()
        {

        }
        /// <summary>
        /// Loads the record synchronously with GetWifiDetailById, so the properties hold its values
        /// as soon as construction returns.
        /// </summary>
        public PageEditQRViewModel(int WifiID)
        {
            wifiDetailRepository = new WifiDetailService();

            var wifiDetail = wifiDetailRepository.GetWifiDetailById(WifiID);

            InitializeFields(wifiDetail);
        }

        /// <summary>
        /// Copies the record's values through the property setters, so each one raises
        /// PropertyChanged, and then sets the paired flags.
        /// </summary>
        void InitializeFields(WifiDetail wifiDetail)
        {
            Id = wifiDetail.Id;
            WifiName = wifiDetail.WiFiName;
            WifiPassword = wifiDetail.WiFiPassword;
            WifiSecurity = wifiDetail.WiFiSecurity;
            IsHidden = wifiDetail.IsHidden;

            if (IsHidden)
            {
                No = false;
                Yes = true;
            }
            else
            {
                No = true;
                Yes = false;
            }

            // Maps the security text to one flag: WPA/WPA2 sets Wpa, WEP sets Wep, and any other
            // value, including null, sets None.
            if (WifiSecurity == "WPA/WPA2")
            {
                Wpa = true;
                Wep = false;
                None = false;
            }
            else if (WifiSecurity == "WEP")
            {
                Wpa = false;
                Wep = true;
                None = false;
            }
            else
            {
                Wpa = false;
                Wep = false;
                None = true;
            }
        }
        #endregion
    }
}
