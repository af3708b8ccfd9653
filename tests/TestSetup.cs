using System.IO;
using System.Windows;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace XMLBHYT.Tests
{
    /// <summary>
    /// Puts the shipped config.txt into Application.Current.Properties as App does at start-up,
    /// and opens the program's shared connection as InitialStart does.
    /// </summary>
    static class TestSetup
    {
        static TestSetup()
        {
            ApplicationConfigs configs = System.Text.Json.JsonSerializer.Deserialize<ApplicationConfigs>(CompressString.LZMADecompress(File.ReadAllText("config.txt")));
            foreach (var property in typeof(ApplicationConfigs).GetProperties())
            {
                Application.Current.Properties[property.Name] = property.GetValue(configs);
            }
            new dcxml();
        }

        public static void Start() { }

        public static string Data(string name) => Path.Combine("data", name);
    }
}
