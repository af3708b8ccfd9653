using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Dapper;
using Microsoft.Win32;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace XMLBHYT.Tests
{
    /// <summary>
    /// Puts the shipped config.txt into Application.Current.Properties as App does at start-up,
    /// and opens the program's shared connection as InitialStart does, for the tests that call the
    /// program's classes directly.
    /// </summary>
    static class TestSetup
    {
        static TestSetup()
        {
            ApplicationConfigs configs = System.Text.Json.JsonSerializer.Deserialize<ApplicationConfigs>(CompressString.LZMADecompress(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "config.txt"))));
            foreach (var property in typeof(ApplicationConfigs).GetProperties())
            {
                Application.Current.Properties[property.Name] = property.GetValue(configs);
            }
            new dcxml();
        }

        public static void Start() { }

        public static string Data(string name) => Path.Combine(AppContext.BaseDirectory, "data", name);

        internal static tb_conditionxml AddRule(int type, string value, string error)
        {
            using var db = dcxml.Connect();
            db.Execute("INSERT INTO tb_conditionxml(conditionxmltypeid, conditionxmlvalue, conditionxmlerror) VALUES (@type, @value, @error);", new { type = new[] { type }, value, error });
            return tb_conditionxml.getallAsync().Result.Last(x => x.conditionxmltypeid.Contains(type) && x.conditionxmlvalue == value);
        }

        /// <summary>
        /// The first sheet of an .xlsx file.
        /// </summary>
        internal static ISheet Read(string fileName)
        {
            using FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            return new XSSFWorkbook(file).GetSheetAt(0);
        }
    }

    /// <summary>
    /// The program as a user has it: a folder of its own holding the shipped config.txt, whose
    /// XML folder is "xml" beside it, and no rules but the test's. Start runs it as WPF runs App
    /// and types the login into WindowLogin; Press presses a button of the main window.
    /// </summary>
    sealed class TheProgram : IDisposable
    {
        readonly string previous = Environment.CurrentDirectory;
        public readonly string Folder = Directory.CreateTempSubdirectory("xmlbhyt").FullName;
        public MainWindowController Controller;
        public bool ShutDown;
        public bool LoginShown;
        /// <summary>
        /// What the user does in a modal window other than the login.
        /// </summary>
        public Action<Window> InDialog;

        public TheProgram()
        {
            TestSetup.Start();
            File.Copy(Path.Combine(AppContext.BaseDirectory, "config.txt"), Path.Combine(Folder, "config.txt"));
            Directory.CreateDirectory(Xml);
            Environment.CurrentDirectory = Folder;
            using var db = dcxml.Connect();
            db.Execute("DELETE FROM tb_conditionxml;");
        }

        public string Xml => Path.Combine(Folder, "xml");

        /// <summary>
        /// Sets one setting of the program's config.txt.
        /// </summary>
        public void Configure(string name, string value)
        {
            var config = System.Text.Json.Nodes.JsonNode.Parse(CompressString.LZMADecompress(File.ReadAllText("config.txt")));
            config[name] = value;
            File.WriteAllText("config.txt", CompressString.LZMACompress(config.ToJsonString()));
        }

        /// <summary>
        /// Runs the program; with loads, waits until its start has loaded and it is Idle.
        /// </summary>
        public void Start(string nhanviencode = "NV001", string password = "matkhau123", bool loads = true)
        {
            MessageBox.Shown.Clear();
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            Window.DialogShown = window =>
            {
                if (window is WindowLogin login)
                {
                    LoginShown = true;
                    login.nhanviencode.Text = nhanviencode;
                    login.password.Password = password;
                    login.PressLogin();
                }
                else InDialog?.Invoke(window);
            };
            App app = new App();
            app.Exit += (sender, e) => ShutDown = true;
            app.InitializeComponent();
            app.Run();
            Controller = (MainWindowController)app.MainWindow.DataContext;
            if (loads) Assert.True(SpinWait.SpinUntil(() => Controller.State == StateEnum.Idle, TimeSpan.FromSeconds(60)));
        }

        /// <summary>
        /// CanExecute, then Execute as the button does; a command that works in the background is
        /// waited for until the program is Idle again.
        /// </summary>
        public void Press(ICommand command, bool background = true)
        {
            Assert.True(command.CanExecute(null));
            WaitIdle(() => command.Execute(null), background);
        }

        public void WaitIdle(Action action, bool background = true)
        {
            using var idle = new ManualResetEventSlim(!background);
            void changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (e.PropertyName == nameof(Controller.State) && Controller.State == StateEnum.Idle) idle.Set();
            }
            Controller.PropertyChanged += changed;
            action();
            Assert.True(idle.Wait(TimeSpan.FromSeconds(60)));
            Controller.PropertyChanged -= changed;
        }

        /// <summary>
        /// The path that the next file dialog answers.
        /// </summary>
        public string Answer(string name)
        {
            string fileName = Path.Combine(Folder, name);
            FileDialog.Answers.Enqueue(fileName);
            return fileName;
        }

        /// <summary>
        /// An .xlsx file with the header at headerRow and the rows below it, answered by the next
        /// open dialog.
        /// </summary>
        public void Workbook(int headerRow, string[] headers, params object[][] rows)
        {
            var workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet();
            IRow header = sheet.CreateRow(headerRow);
            for (int i = 0; i < headers.Length; i++) header.CreateCell(i).SetCellValue(headers[i]);
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(headerRow + 1 + r);
                for (int i = 0; i < rows[r].Length; i++)
                    if (rows[r][i] != null) Excel.setCellValue(row.CreateCell(i), rows[r][i]);
            }
            using var output = File.Create(Answer(Guid.NewGuid() + ".xlsx"));
            workbook.Write(output, false);
        }

        public void Dispose()
        {
            Window.DialogShown = null;
            FileDialog.Answers.Clear();
            Environment.CurrentDirectory = previous;
        }
    }
}
