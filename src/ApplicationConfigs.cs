using System.Windows;

namespace XMLBHYT
{
    /// <summary>
    /// The settings kept in config.txt (the LZMA text of this class's JSON). At start-up App puts
    /// each one into Application.Current.Properties under its property name.
    /// </summary>
    public class ApplicationConfigs
    {
        public string Database { get; set; }
        public string Host { get; set; }
        public string Password { get; set; }
        public string Port { get; set; }
        public string RegistrationKey { get; set; }
        public string UserId { get; set; }
        public string Direct { get; set; }
        /// <summary>
        /// The hospital's web service.
        /// </summary>
        public string Api115 { get; set; } = "http://192.168.20.115:88";
        /// <summary>
        /// The insurance gateway.
        /// </summary>
        public string Egw { get; set; } = "https://egw.baohiemxahoi.gov.vn";
        /// <summary>
        /// The insurance portal that getDanhMucBHYT opens.
        /// </summary>
        public string Portal { get; set; } = "https://203.0.113.10/";
        /// <summary>
        /// The connection string of the billing database that gethoadon reads.
        /// </summary>
        public string HoaDon { get; set; }

        /// <summary>
        /// The setting of that name, or null when it is not set.
        /// </summary>
        public static string getApplicationConfig(string name)
        {
            return Application.Current.Properties[name]?.ToString();
        }
    }
}
