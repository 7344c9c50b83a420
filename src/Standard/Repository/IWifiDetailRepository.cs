using System.Collections.Generic;
using System.Threading.Tasks;
using WiFiToQR.Standard.Models;

namespace WiFiToQR.Standard.Repository
{
    /// <summary>
    /// Storage for the saved Wi-Fi entries.
    /// </summary>
    public interface IWifiDetailRepository
    {
        Task AddWifiDetailAsync(WifiDetail wifiDetail);
        Task UpdateWifiDetailAsync(WifiDetail wifiDetail);
        /// <summary>
        /// True when the entry was found and removed.
        /// </summary>
        Task<bool> RemoveWifiDetailAsync(WifiDetail wifiDetail);
        IEnumerable<WifiDetail> GetWifiDetails();
        WifiDetail GetWifiDetailById(int id);
    }
}
