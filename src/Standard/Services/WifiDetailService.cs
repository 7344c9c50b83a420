using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SQLite;
using WiFiToQR.Standard.Models;
using WiFiToQR.Standard.Repository;

namespace WiFiToQR.Standard.Services
{
    /// <summary>
    /// Keeps the entries in one SQLite file in the app's own data folder, so every instance sees
    /// what another saved.
    /// </summary>
    public class WifiDetailService : IWifiDetailRepository
    {
        #region Fields

        private readonly SQLiteConnection database;

        #endregion

        #region Methods
        public WifiDetailService()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            database = new SQLiteConnection(Path.Combine(folder, "WiFiToQR.db3"));
            database.CreateTable<WifiDetail>();
        }

        /// <summary>
        /// The work is short and done at once; the tasks only let the callers await it.
        /// </summary>
        public Task AddWifiDetailAsync(WifiDetail wifiDetail)
        {
            database.Insert(wifiDetail);
            return Task.CompletedTask;
        }

        public Task UpdateWifiDetailAsync(WifiDetail wifiDetail)
        {
            database.Update(wifiDetail);
            return Task.CompletedTask;
        }

        public Task<bool> RemoveWifiDetailAsync(WifiDetail wifiDetail)
        {
            return Task.FromResult(database.Delete(wifiDetail) > 0);
        }

        public IEnumerable<WifiDetail> GetWifiDetails()
        {
            return database.Table<WifiDetail>().ToList();
        }

        public WifiDetail GetWifiDetailById(int id)
        {
            return database.Get<WifiDetail>(id);
        }
        #endregion
    }
}
