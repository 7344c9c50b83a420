using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WiFiToQR.ViewModel
{
    public class BaseViewModel:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills the name from the calling property when none is passed; the
        /// setters here pass it explicitly.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string name = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
        /// <summary>
        /// Puts a backslash before \ ; , : and " so that a scanner reads a name or password in a
        /// WIFI: payload as it was typed.
        /// </summary>
        public static string EscapeWifi(string value)
        {
            return value?.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace(":", "\\:").Replace("\"", "\\\"");
        }
    }
}
