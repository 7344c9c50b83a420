using SQLite;

namespace WiFiToQR.Standard.Models
{
    /// <summary>
    /// One saved Wi-Fi network; the database gives the id when the entry is added.
    /// </summary>
    public class WifiDetail
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string WiFiName { get; set; }
        public string WiFiPassword { get; set; }
        public string WiFiSecurity { get; set; }
        public bool IsHidden { get; set; }
    }
}
