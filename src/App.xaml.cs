using System.IO;
using System.Windows;

namespace XMLBHYT
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Reads config.txt into Properties, then checks the registration key, which sets MACSKCB
        /// and Expiry only for a key of this machine.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            ApplicationConfigs configs = System.Text.Json.JsonSerializer.Deserialize<ApplicationConfigs>(CompressString.LZMADecompress(File.ReadAllText("config.txt")));
            foreach (var property in typeof(ApplicationConfigs).GetProperties())
            {
                Properties[property.Name] = property.GetValue(configs);
            }
            new HardDriveValidator();
            HardDriveValidator.checkValid(configs.RegistrationKey);
            base.OnStartup(e);
        }
    }
}
