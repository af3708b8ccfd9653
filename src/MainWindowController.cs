/*
 * Drives the main window: at startup it loads settings, rules and reference lists, then checks the
 * XML packages found in a configured folder, either on demand or every 60 seconds from a timer.
 * Each package is split into records, which go to insertHoso to be stored and to algorithmic to be
 * checked against the enabled rules. Failures are inserted through tb_checkedxml and gathered in
 * checkxml, and each file is then moved to an Out, Loi, Filter or Checkin subfolder. Other
 * commands import spreadsheet catalogues, export results to Excel, rewrite packages in place and
 * check records fetched from a web API. Every command requires State to be Idle.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using RestSharp;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Serialization;
using XMLBHYT.Classifies;
using XMLBHYT.Misc;
using XMLBHYT.Resources;

namespace XMLBHYT
{
    /// <summary>
    /// Holds the state shared by startup, the commands and the check passes: folder paths, lookup
    /// lists, the rule subsets, progress counters and the result bags. Each public property reads
    /// and writes its backing field, and every setter goes through SetProperty from ModelBase, so
    /// code here assigns the properties rather than the fields wherever the change should go
    /// through that path.
    /// </summary>
    class MainWindowController : ModelBase
    {
        
        /// <summary>
        /// Created in the constructor with a 60-second interval and started only by CommandTuDong,
        /// after which each tick may start an unattended check pass. It is never created if the
        /// version check shuts the application down, because the constructor returns before
        /// reaching this setup.
        /// </summary>
        public DispatcherTimer _timer;
        private String _direct;
        public String direct { get => _direct; set { SetProperty(ref _direct, value); } }
        /// <summary>
        /// When true, doTheard runs the rule sets after storing each record and after reading each
        /// check-in file. InitialStart sets it to true, and no code in this class sets it back to
        /// false.
        /// </summary>
        private Boolean _ktrahoso;
        public Boolean ktrahoso { get => _ktrahoso; set { SetProperty(ref _ktrahoso, value); } }
        /// <summary>
        /// Target folders under direct for the move step at the end of doTheard: Out takes passing
        /// packages, Loi takes any file with a failed record, Filter takes passing packages whose
        /// every record id is in the filter list, and Checkin takes passing check-in files.
        /// InitialStart derives all four from the Direct setting and creates any that are missing.
        /// </summary>
        private String _directOK;
        public String directOK { get => _directOK; set { SetProperty(ref _directOK, value); } }
        private String _directError;
        public String directError { get => _directError; set { SetProperty(ref _directError, value); } }
        private String _direFilter;
        public String direFilter { get => _direFilter; set { SetProperty(ref _direFilter, value); } }
        private String _direCheckin;
        public String direCheckin { get => _direCheckin; set { SetProperty(ref _direCheckin, value); } }
        private dcxml _conn;
        public dcxml conn { get => _conn; set { SetProperty(ref _conn, value); } }
        /// <summary>
        /// Read from the MACSKCB and Expiry settings during InitialStart; an Expiry value that is
        /// missing or not a valid Int64 becomes 0.
        /// </summary>
        private String _macoso;
        public String macoso { get => _macoso; set { SetProperty(ref _macoso, value); } }
        private Int64 _expirydate;
        public Int64 expirydate { get => _expirydate; set { SetProperty(ref _expirydate, value); } }
        /// <summary>
        /// Loaded in InitialStart and also copied into insertHoso's static lookups. An empty result
        /// only produces a warning message, and loading goes on with the empty array.
        /// </summary>
        private String[] _diachis;
        public String[] diachis { get => _diachis; set { SetProperty(ref _diachis, value); } }
        private String[] _makhoas;
        public String[] makhoas { get => _makhoas; set { SetProperty(ref _makhoas, value); } }
        /// <summary>
        /// Text shared by several commands: CommandAddFilter writes a comma-separated id list into
        /// it, CommandGetDeviceID writes the device serial, CommandRegister decodes it as a key and
        /// CommandGetX509Store checksums it. Whatever text it holds when doTheard starts is split
        /// on commas and used as the filter list, so the last command that wrote it decides the
        /// filter.
        /// </summary>
        private String _notifiOut;
        public String notifiOut { get => _notifiOut; set { SetProperty(ref _notifiOut, value); } }
        /// <summary>
        /// Rule subsets derived from Conditions by type id: 1 for check-in files, 2 for package
        /// records in doTheard, 3 for records fetched by doCheckEhc. Each is a lazy Where query
        /// over the collection held when it was built, so a rule's enabled flag is read each time
        /// the query is enumerated, not when it was assigned.
        /// </summary>
        private IEnumerable<tb_conditionxml> _ConditionCheckins;
        public IEnumerable<tb_conditionxml> ConditionCheckins { get { return _ConditionCheckins; } set { SetProperty(ref _ConditionCheckins, value); } }
        private IEnumerable<tb_conditionxml> _ConditionHosos;
        public IEnumerable<tb_conditionxml> ConditionHosos { get { return _ConditionHosos; } set { SetProperty(ref _ConditionHosos, value); } }
        private IEnumerable<tb_conditionxml> _ConditionEhcs;
        public IEnumerable<tb_conditionxml> ConditionEhcs { get { return _ConditionEhcs; } set { SetProperty(ref _ConditionEhcs, value); } }
        /// <summary>
        /// Gate for every command's canExecute: FirstLoading while InitialStart runs, Busy while a
        /// command or tick task works, Idle otherwise. The finally blocks reset it to Idle even
        /// when the work throws.
        /// </summary>
        private StateEnum _State;
        public StateEnum State { get { return _State; } set { SetProperty(ref _State, value); } }
        /// <summary>
        /// Progress pair: soluongtong is the number of items found before a parallel loop starts,
        /// and soluongthuchien is updated after each item from the Count of a concurrent bag, so
        /// workers never increment it directly.
        /// </summary>
        private Int32 _soluongtong;
        public Int32 soluongtong { get { return _soluongtong; } set { SetProperty(ref _soluongtong, value); } }
        private Int32 _soluongthuchien;
        public Int32 soluongthuchien { get { return _soluongthuchien; } set { SetProperty(ref _soluongthuchien, value); } }
        /// <summary>
        /// Failure rows from the latest doTheard pass. It is a ConcurrentBag because
        /// Parallel.ForEach workers for different files and records add to it at the same time;
        /// each pass replaces it with a new bag instead of clearing it.
        /// </summary>
        private ConcurrentBag<tb_checkedxml> _checkxml;
        public ConcurrentBag<tb_checkedxml> checkxml { get => _checkxml; set => SetProperty(ref _checkxml, value); }
        /// <summary>
        /// checkxmlehc collects doCheckEhc failures from its parallel workers; checkehc is an
        /// ObservableCollection copy of it that is built only after the loop has finished.
        /// </summary>
        private ConcurrentBag<tb_checkedxml> _checkxmlehc;
        public ConcurrentBag<tb_checkedxml> checkxmlehc { get => _checkxmlehc; set => SetProperty(ref _checkxmlehc, value); }
        private ObservableCollection<tb_checkedxml> _checkehc;
        public ObservableCollection<tb_checkedxml> checkehc { get => _checkehc; set => SetProperty(ref _checkehc, value); }
        /// <summary>
        /// One filexml per processed file, each carrying a bag of per-record pass or fail entries.
        /// doTheard reads it after its parallel loop returns to decide where every file is moved.
        /// </summary>
        private ConcurrentBag<filexml> _bagFiles;
        public ConcurrentBag<filexml> bagFiles { get => _bagFiles; set => SetProperty(ref _bagFiles, value); }
        /// <summary>
        /// Options for the department picker, with an id-0 entry inserted first by InitialStart.
        /// The selected department's id is sent as the khoa query value and is part of the checksum
        /// in doCheckEhc.
        /// </summary>
        private ObservableCollection<tb_department> _departments;
        public ObservableCollection<tb_department> departments { get => _departments; set => SetProperty(ref _departments, value); }
        private tb_department _department;
        public tb_department department { get => _department; set => SetProperty(ref _department, value); }
        /// <summary>
        /// yyyyMMddHHmm strings derived by the datefromvalue and datetovalue setters. A blank value
        /// disables CommandCheckEHC, and both are sent in the doCheckEhc query and checksum.
        /// </summary>
        private String _datefrom;
        public String datefrom { get => _datefrom; set => SetProperty(ref _datefrom, value); }
        private String _dateto;
        public String dateto { get => _dateto; set => SetProperty(ref _dateto, value); }
        /// <summary>
        /// Completion counter for doCheckEhc: one empty string is added per finished record, and
        /// its Count feeds soluongthuchien.
        /// </summary>
        private ConcurrentBag<String> slthehc;

        /// <summary>
        /// Every rule row loaded at startup, enabled or not. CommandChoseCondition passes the
        /// backing field by ref so the dialog can replace the collection.
        /// </summary>
        private IEnumerable<tb_conditionxml> _Conditions;
        public IEnumerable<tb_conditionxml> Conditions { get => _Conditions; set => SetProperty(ref _Conditions, value); }
        private String _datefromvalue;
        /// <summary>
        /// Stores the typed text, then re-derives datefrom: text accepted by
        /// Resources.Date.tryConvertDatetime becomes the parsed value formatted as yyyyMMddHHmm,
        /// and blank or unparseable text clears datefrom. Clearing it disables CommandCheckEHC
        /// until a valid date is typed. InitialStart seeds this with today's date as dd/MM/yyyy.
        /// </summary>
        public String datefromvalue { get => _datefromvalue; set { SetProperty(ref _datefromvalue, value); if (!String.IsNullOrWhiteSpace(value)) { if (Resources.Date.tryConvertDatetime(this.datefromvalue, out DateTime dx, "00:00")) { this.datefrom = dx.ToString("yyyyMMddHHmm"); } else { this.datefrom = ""; } } else { this.datefrom = ""; } } }
        private String _datetovalue;
        /// <summary>
        /// Same conversion as datefromvalue, for the end of the range. InitialStart seeds it with
        /// tomorrow's date, so the default range starts today and ends at the start of tomorrow.
        /// </summary>
        public String datetovalue { get => _datetovalue; set { SetProperty(ref _datetovalue, value); if (!String.IsNullOrWhiteSpace(value)) { if (Resources.Date.tryConvertDatetime(this.datetovalue, out DateTime dx, "00:00")) { this.dateto = dx.ToString("yyyyMMddHHmm"); } else { this.dateto = ""; } } else { this.dateto = ""; } } }
        /// <summary>
        /// Order matters here: the server version is checked first, then the timer is built, the
        /// login dialog is shown modally, and only after it closes does loading start. Outside
        /// design mode InitialStart runs in the background, and a loading failure shows its message
        /// on the UI context through the faulted continuation.
        /// </summary>
        public MainWindowController()
        {
            // Fetches JSON from the /xml/version endpoint under the Api115 setting. The ver field
            // must equal the fixed string exactly; any other value shows an update message, shuts
            // the application down, and returns before the timer or loading is set up.
            String info = Api115.Gethtml($"{ApplicationConfigs.getApplicationConfig("Api115")}/xml/version");
            tb_version tb_version = System.Text.Json.JsonSerializer.Deserialize<tb_version>(info);
            if (tb_version.ver != "1.0.0.250923") { MessageBox.Show("Cập nhật bản mới"); Application.Current.Shutdown(); return; }
            this._timer = new DispatcherTimer();
            this._timer.Interval = TimeSpan.FromSeconds(60);
            this._timer.Tick += _timer_Tick;
            WindowLogin windowLogin = new WindowLogin();
            windowLogin.ShowDialog();
            if (!WPFHelper.IsInDesignMode)
            {
                // StartNew on an async method yields a Task<Task>. Unwrap gives the inner task, so
                // the OnlyOnFaulted continuation fires when InitialStart itself throws, not only
                // when the outer task fails to start.
                var task = Task.Factory.StartNew(InitialStart).Unwrap();
                task.ContinueWith(t =>
                {
                    MessageBox.Show(t.Exception.InnerException.Message);
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }
        /// <summary>
        /// Loads everything the check passes depend on: folder paths, departments, default dates,
        /// settings, rules, and the reference lists copied into insertHoso's static fields. There
        /// is no catch, so an exception reaches the constructor's continuation, while the finally
        /// still sets Idle and enables the commands.
        /// </summary>
        async Task InitialStart()
        {
            try
            {
                // FirstLoading keeps every command disabled until the finally below sets Idle.
                State = StateEnum.FirstLoading;
                ktrahoso = true;
                
                this.direct = ApplicationConfigs.getApplicationConfig("Direct");
                this.directOK = Path.Combine(this.direct, "Out");
                // Each subfolder is created only if it is absent. A creation error is written to
                // the console and loading continues, so the remaining folders and data still load.
                if (!Directory.Exists(this.directOK)) { try { Directory.CreateDirectory(this.directOK); } catch (Exception ex) { Console.WriteLine("Lỗi: " + ex.Message); } }
                this.directError = Path.Combine(this.direct, "Loi");
                if (!Directory.Exists(this.directError)) { try { Directory.CreateDirectory(this.directError); } catch (Exception ex) { Console.WriteLine("Lỗi: " + ex.Message); } }
                this.direFilter = Path.Combine(this.direct, "Filter");
                if (!Directory.Exists(this.direFilter)) { try { Directory.CreateDirectory(this.direFilter); } catch (Exception ex) { Console.WriteLine("Lỗi: " + ex.Message); } }
                this.direCheckin = Path.Combine(this.direct, "Checkin");
                if (!Directory.Exists(this.direCheckin)) { try { Directory.CreateDirectory(this.direCheckin); } catch (Exception ex) { Console.WriteLine("Lỗi: " + ex.Message); } }

                // The entry with id 0 is inserted at index 0 and selected, so CommandCheckEHC has
                // a department from the start and sends khoa=0 until the user chooses another.
                this.departments = new ObservableCollection<tb_department>(await tb_department.getallAsync());
                this.departments.Insert(0, new tb_department { departmentid = 0, departmentname = "Tất cả" });
                this.department = this.departments.First();
                // Assigning the text properties runs their setters, which also fill datefrom and
                // dateto.
                this.datefromvalue = DateTime.Today.ToString("dd/MM/yyyy");
                this.datetovalue = DateTime.Today.AddDays(1).ToString("dd/MM/yyyy");

                this.conn = new dcxml();
                this.macoso = ApplicationConfigs.getApplicationConfig("MACSKCB");
                String _expirydate = ApplicationConfigs.getApplicationConfig("Expiry");
                // A missing or non-numeric Expiry setting becomes 0.
                if (Int64.TryParse(_expirydate, out Int64 _exp)) { this.expirydate = _exp; } else { this.expirydate = 0; }
                this.Conditions = await tb_conditionxml.getallAsync();
                // An empty rule list only shows a warning. Loading continues, and a later check
                // pass then finds no rules to run.
                if (!this.Conditions.Any())
                {
                    MessageBox.Show("Không lấy được ktra điều kiện!!!");
                }
                // The reference lists loaded from here on only warn when empty; each is still
                // assigned and used as it is.
                String[] BenhYHCTs = await tb_benhyhoccotruyen.selectallAsync();
                if (!BenhYHCTs.Any())
                {
                    MessageBox.Show("Không có dữ liệu ICD y học cổ truyền!!!");
                }
                this.diachis = await tb_diachiquocgia.selectallAsync();
                if (this.diachis.Length == 0)
                {
                    MessageBox.Show("Không có dữ liệu địa chỉ!!!");
                }
                this.makhoas = await tb_makhoa.selectallAsync();
                if (this.makhoas.Length == 0)
                {
                    MessageBox.Show("Không có dữ liệu mã khoa!!!");
                }
                var NVYTs = await tb_nhanvienyte.getallAsync();
                var ICDXs = await tb_icdx.getHLAsync();
                // These fields are set through the insertHoso type name, so they are static and
                // shared by every insertHoso instance. They must be filled before any check pass
                // builds one, which holds because the commands stay disabled until this method
                // finishes.
                insertHoso.madiachis = this.diachis;
                insertHoso.mayhcts = BenhYHCTs;
                insertHoso.makhoas = this.makhoas;
                insertHoso.nvyttennhanviens = NVYTs.Select(x => x.nhanvienname).ToArray();
                insertHoso.nvytmadinhdanhs = NVYTs.Select(x => x.nhanvienmabhxh).ToArray();
                // Staff with nhanvienvitri 2 are filtered twice, with the same predicate over the
                // same list in the same order, so the name array and the code array stay
                // index-aligned: element i of each belongs to the same person.
                insertHoso.truongkhoatennhanviens = NVYTs.Where(x => x.nhanvienvitri == 2).Select(x => x.nhanvienname).ToArray();
                insertHoso.truongkhoamadinhdanhs = NVYTs.Where(x => x.nhanvienvitri == 2).Select(x => x.nhanvienmabhxh).ToArray();
                insertHoso.icdxs = ICDXs.Select(x => x.icdxcode).ToArray();
                insertHoso.tthuocs = await tb_dm_thuoc.selectcheckthuocAsync();
                insertHoso.ttvattus = await tb_danhmucvattu.selectcheckvattuAsync();
                insertHoso.ttdvkts = await tb_danhmucdvkt.selectdvktAsync();
                insertHoso.ehcttdvkts = await tb_danhmucdvkt.selectdvktEHCAsync();
                insertHoso.ttdvktsnew = await tb_danhmucdvkt.selectdvktmoiAsync();
                // Type id 1 selects check-in rules, 2 package rules and 3 EHC rules. A rule whose
                // conditionxmltypeid holds several ids lands in several subsets, and disabled
                // rules are left out of all three.
                this.ConditionCheckins = this.Conditions.Where(x => x.conditionxmltypeid.Contains(1) && x.conditionxmlenable == true);
                this.ConditionHosos = this.Conditions.Where(x => x.conditionxmltypeid.Contains(2) && x.conditionxmlenable == true);
                this.ConditionEhcs = this.Conditions.Where(x => x.conditionxmltypeid.Contains(3) && x.conditionxmlenable == true);
                // Fresh collections, so the EHC results view has an empty list to show before the
                // first EHC check runs.
                this.checkxmlehc = new ConcurrentBag<tb_checkedxml>();
                this.checkehc = new ObservableCollection<tb_checkedxml>();
            }
            finally
            {
                // Runs on success and on failure, so the window never stays in FirstLoading.
                State = StateEnum.Idle;
            }
        }
        /// <summary>
        /// Fires every 60 seconds once CommandTuDong starts the timer. It updates the clock text,
        /// then on a pool task runs a check pass without Excel export when nothing else is running.
        /// The early return sits outside the try, so a skipped tick leaves State as it found it.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            CurrentTime = DateTime.Now.ToString();
            var task = Task.Factory.StartNew(() =>
            {
                if (this.State != StateEnum.Idle) return;
                try
                {
                    // State is checked again before it is set to Busy. doTheard(false) skips the
                    // Done message, the result workbook and the save dialog at the end of the
                    // pass.
                    if (this.State == StateEnum.Idle)
                    {
                        this.State = StateEnum.Busy;
                        this.doTheard(false);
                    }
                }
                finally
                {
                    this.State = StateEnum.Idle;
                }
            });
        }
        /// <summary>
        /// Clock text refreshed on each timer tick.
        /// </summary>
        private String _CurrentTime;
        public String CurrentTime { get => _CurrentTime; set => SetProperty(ref _CurrentTime, value); }
        private string _tabEHCPatientrecord;
        public string tabEHCPatientrecord { get => _tabEHCPatientrecord; set => SetProperty(ref _tabEHCPatientrecord, value); }
        /// <summary>
        /// Runs a full check pass on a pool task. Like the other commands, each read of this
        /// property builds a new RelayCommand whose canExecute requires Idle, and a faulted task
        /// shows its inner exception's message on the UI context.
        /// </summary>
        public ICommand CommandExecute
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            // exportExcel defaults to true, so a manual pass ends with the Done
                            // message, the result workbook and a save dialog.
                            this.doTheard();
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Shows the result of HardDriveValidator.showVail for the stored RegistrationKey setting,
        /// converted with ToString.
        /// </summary>
        public ICommand CommandCheckVaild
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            MessageBox.Show(HardDriveValidator.showVail(ApplicationConfigs.getApplicationConfig("RegistrationKey")).ToString());
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Lets the user pick the folder to scan. This task is scheduled on the current
        /// synchronization context, so the Windows Forms folder dialog is shown from the UI thread.
        /// A cancelled dialog or a blank path leaves direct unchanged. The Out, Loi, Filter and
        /// Checkin paths are not recomputed here, and the new folder is written to config.txt only
        /// by CommandSaveConfig or CommandRegister.
        /// </summary>
        public ICommand CommandGetDirect
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
                            {
                                System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                                if (result == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(dialog.SelectedPath))
                                {
                                    this.direct = dialog.SelectedPath;
                                }
                            }
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Replaces the address code list with rows from the first sheet of a chosen spreadsheet.
        /// Row 0 holds the headers, and the three code columns are found by their header text.
        /// </summary>
        public ICommand CommandUpdateDiachi
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            ISheet sheet;
                            OpenFileDialog dialog = new OpenFileDialog();
                            if (dialog.ShowDialog().Value)
                            {
                                // FileShare.ReadWrite lets the workbook be read while another
                                // program still has it open for writing. The stream is disposed at
                                // the end of the using block, after NPOI has loaded the workbook.
                                using (FileStream file = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    // A name ending in xlsx is read as an XSSF workbook and any
                                    // other name as a legacy HSSF workbook. EndsWith here is
                                    // case-sensitive, so a name ending in XLSX takes the HSSF
                                    // branch.
                                    if (dialog.FileName.EndsWith("xlsx"))
                                    {
                                        XSSFWorkbook workbook = new XSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                    else
                                    {
                                        HSSFWorkbook workbook = new HSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                }
                                IRow first_row = sheet.GetRow(0);
                                int MA_PX = Excel.getIndex(first_row, "Mã");
                                int MA_QH = Excel.getIndex(first_row, "Mã QH");
                                int MA_TP = Excel.getIndex(first_row, "Mã TP");
                                // delete runs once before any insert starts, so none of the new
                                // rows are inserted before it.
                                tb_diachiquocgia.delete();
                                // Parallel.For's upper bound is exclusive, so LastRowNum + 1
                                // includes the last row, and rows are inserted in no fixed order.
                                // Each stored value joins the three codes with no separator: ward
                                // 00001, district 001 and province 01 give 0000100101. The new
                                // list reaches insertHoso only at the next start, since
                                // InitialStart runs only from the constructor.
                                Parallel.For(1, sheet.LastRowNum + 1, rowindex =>
                                {
                                    IRow row = sheet.GetRow(rowindex);
                                    String maphuongxa = Excel.getCellString(row, MA_PX);
                                    String maquanhuyen = Excel.getCellString(row, MA_QH);
                                    String matinhthanh = Excel.getCellString(row, MA_TP);
                                    tb_diachiquocgia.inser(maphuongxa + maquanhuyen + matinhthanh);
                                });
                            }
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Imports disease codes from a sheet whose headers are on row index 4, the fifth row, with
        /// data from index 5. The header passed for the name column ends in a space. Nothing is
        /// deleted first.
        /// </summary>
        public ICommand CommandUpdateICDX
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            ISheet sheet;
                            OpenFileDialog dialog = new OpenFileDialog();
                            if (dialog.ShowDialog().Value)
                            {
                                using (FileStream file = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    if (dialog.FileName.EndsWith("xlsx"))
                                    {
                                        XSSFWorkbook workbook = new XSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                    else
                                    {
                                        HSSFWorkbook workbook = new HSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                }
                                IRow first_row = sheet.GetRow(4);
                                int MA = Excel.getIndex(first_row, "Mã");
                                int TEN_BENH = Excel.getIndex(first_row, "Tên bệnh ");
                                int NHOM_BENH = Excel.getIndex(first_row, "Nhóm bệnh");
                                int MAN_TINH = Excel.getIndex(first_row, "Mãn tính");
                                int BENH_CUA = Excel.getIndex(first_row, "Bệnh của");
                                int THUONG_GAP = Excel.getIndex(first_row, "Thường gập");
                                int BENH_NAM = Excel.getIndex(first_row, "Bệnh năm");
                                int KHONG_BH = Excel.getIndex(first_row, "Không BH");
                                int NGOAI_DS = Excel.getIndex(first_row, "Ngoài DS");
                                int CHUYEN_KHOA = Excel.getIndex(first_row, "Chuyên khoa");
                                int MO_TA = Excel.getIndex(first_row, "Mô tả");
                                int HIEU_LUC = Excel.getIndex(first_row, "Hiệu lực");
                                // Rows 5 to LastRowNum are handled by parallel workers, each
                                // reading its own row and inserting independently.
                                Parallel.For(5, sheet.LastRowNum + 1, rowindex =>
                                {
                                    IRow row = sheet.GetRow(rowindex);
                                    tb_icdx tb_icdx = new tb_icdx()
                                    {
                                        icdxcode = Excel.getCellString(row, MA),
                                        icdxname = Excel.getCellString(row, TEN_BENH),
                                        icdxgroup = Excel.getCellString(row, NHOM_BENH),
                                        icdxmantinh = Excel.getCellString(row, MAN_TINH),
                                        icdxgioitinh = Excel.getCellString(row, BENH_CUA),
                                        icdxthuonggap = Excel.getCellString(row, THUONG_GAP),
                                        icdxbenhnam = Excel.getCellString(row, BENH_NAM),
                                        icdxkhongbh = Excel.getCellString(row, KHONG_BH),
                                        icdxngoaids = Excel.getCellString(row, NGOAI_DS),
                                        icdxchuyenkhoa = Excel.getCellString(row, CHUYEN_KHOA),
                                        icdxmota = Excel.getCellString(row, MO_TA),
                                        icdxhieuluc = Excel.getCellString(row, HIEU_LUC)
                                    };
                                    // Rows with a blank code are skipped, so spacer or footer rows
                                    // with an empty code cell are not inserted.
                                    if (!String.IsNullOrWhiteSpace(tb_icdx.icdxcode))
                                    {
                                        tb_icdx.insert(tb_icdx);
                                    }
                                });
                            }
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Queues the getDanhMucBHYT dialog onto the UI dispatcher. BeginInvoke returns at once, so
        /// the finally resets State to Idle while the dialog may still be open.
        /// </summary>
        public ICommand CommandUpdateBHXH
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                getDanhMucBHYT getDanhMucBHYT = new getDanhMucBHYT();
                                getDanhMucBHYT.ShowDialog();
                            }));
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Adds codes to tb_benhyhoccotruyen from the Mã column, with headers on row index 4 and
        /// data from index 5. Every row in that range is passed to inser, with no delete beforehand
        /// and no blank check.
        /// </summary>
        public ICommand CommandUpdateYHCT
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            ISheet sheet;
                            OpenFileDialog dialog = new OpenFileDialog();
                            if (dialog.ShowDialog().Value)
                            {
                                using (FileStream file = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    if (dialog.FileName.EndsWith("xlsx"))
                                    {
                                        XSSFWorkbook workbook = new XSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                    else
                                    {
                                        HSSFWorkbook workbook = new HSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                }
                                IRow first_row = sheet.GetRow(4);
                                int MA = Excel.getIndex(first_row, "Mã");
                                Parallel.For(5, sheet.LastRowNum + 1, rowindex =>
                                {
                                    IRow row = sheet.GetRow(rowindex);
                                    String ma = Excel.getCellString(row, MA);
                                    tb_benhyhoccotruyen.inser(ma);
                                });
                            }
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Reads the MA column under a header row at index 0, calls tb_makhoa.delete once, then
        /// inserts each data row from parallel workers. insertHoso.makhoas keeps the list loaded at
        /// startup until the application restarts.
        /// </summary>
        public ICommand CommandUpdateMakhoa
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            ISheet sheet;
                            OpenFileDialog dialog = new OpenFileDialog();
                            if (dialog.ShowDialog().Value)
                            {
                                using (FileStream file = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    if (dialog.FileName.EndsWith("xlsx"))
                                    {
                                        XSSFWorkbook workbook = new XSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                    else
                                    {
                                        HSSFWorkbook workbook = new HSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                }
                                IRow first_row = sheet.GetRow(0);
                                int MA = Excel.getIndex(first_row, "MA");
                                tb_makhoa.delete();
                                Parallel.For(1, sheet.LastRowNum + 1, rowindex =>
                                {
                                    IRow row = sheet.GetRow(rowindex);
                                    String ma = Excel.getCellString(row, MA);
                                    tb_makhoa.inser(ma);
                                });
                            }
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Imports service catalogue rows with headers on row 0. Numeric cells are cast to Int32,
        /// which truncates toward zero, so a price cell holding 12345.6 is stored as 12345.
        /// </summary>
        public ICommand CommandUpdateDMDVKT
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            ISheet sheet;
                            OpenFileDialog dialog = new OpenFileDialog();
                            if (dialog.ShowDialog().Value)
                            {
                                using (FileStream file = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    if (dialog.FileName.EndsWith("xlsx"))
                                    {
                                        XSSFWorkbook workbook = new XSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                    else
                                    {
                                        HSSFWorkbook workbook = new HSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                }
                                IRow first_row = sheet.GetRow(0);
                                int MA_TUONG_DUONG = Excel.getIndex(first_row, "MA_TUONG_DUONG");
                                int TEN_DVKT_PHEDUYET = Excel.getIndex(first_row, "TEN_DVKT_PHEDUYET");
                                int TEN_DVKT_GIA = Excel.getIndex(first_row, "TEN_DVKT_GIA");
                                int PHAN_LOAI_PTTT = Excel.getIndex(first_row, "PHAN_LOAI_PTTT");
                                int DON_GIA = Excel.getIndex(first_row, "DON_GIA");
                                int TUNGAY = Excel.getIndex(first_row, "TUNGAY");
                                int DENNGAY = Excel.getIndex(first_row, "DENNGAY");
                                Parallel.For(1, sheet.LastRowNum + 1, rowindex =>
                                {
                                    IRow row = sheet.GetRow(rowindex);
                                    tb_danhmucdvkt tb_danhmucdvkt = new tb_danhmucdvkt
                                    {
                                        madvkt = Excel.getCellString(row, MA_TUONG_DUONG),
                                        tendvkt = Excel.getCellString(row, TEN_DVKT_PHEDUYET),
                                        giadvkt = (Int32)(Excel.getCellNumber(row, DON_GIA)),
                                        tendvkt_gia = Excel.getCellString(row, TEN_DVKT_GIA),
                                        tungay = (Int32)Excel.getCellNumber(row, TUNGAY),
                                        denngay = (Int32)Excel.getCellNumber(row, DENNGAY),
                                    };
                                    // Each row is inserted as soon as it is read, so a failure
                                    // part way leaves the rows already inserted in place.
                                    tb_danhmucdvkt.inser(tb_danhmucdvkt);

                                });
                            }
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Imports drug rows, finding each column by its header on row 0. Prices and the from and
        /// to values are cast to Int64, dropping any fraction: a price of 1500.75 is stored as
        /// 1500.
        /// </summary>
        public ICommand CommandUpdateDMThuoc
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            ISheet sheet;
                            OpenFileDialog dialog = new OpenFileDialog();
                            if (dialog.ShowDialog().Value)
                            {
                                using (FileStream file = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    if (dialog.FileName.EndsWith("xlsx"))
                                    {
                                        XSSFWorkbook workbook = new XSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                    else
                                    {
                                        HSSFWorkbook workbook = new HSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                }
                                IRow first_row = sheet.GetRow(0);
                                int MA_THUOC = Excel.getIndex(first_row, "MA_THUOC");
                                int MA_HC_AX = Excel.getIndex(first_row, "MA_HC_AX");
                                int TEN_HOAT_CHAT = Excel.getIndex(first_row, "TEN_HOAT_CHAT");
                                int TEN_HOAT_CHAT_AX = Excel.getIndex(first_row, "TEN_HOAT_CHAT_AX");
                                int TEN_THUOC_AX = Excel.getIndex(first_row, "TEN_THUOC_AX");
                                int TEN_THUOC = Excel.getIndex(first_row, "TEN_THUOC");
                                int DON_VI_TINH = Excel.getIndex(first_row, "DON_VI_TINH");
                                int HAM_LUONG = Excel.getIndex(first_row, "HAM_LUONG");
                                int DUONG_DUNG = Excel.getIndex(first_row, "DUONG_DUNG");
                                int MA_DUONG_DUNG = Excel.getIndex(first_row, "MA_DUONG_DUNG");
                                int DANG_BAO_CHE = Excel.getIndex(first_row, "DANG_BAO_CHE");
                                int SO_DANG_KY = Excel.getIndex(first_row, "SO_DANG_KY");
                                int DON_GIA = Excel.getIndex(first_row, "DON_GIA");
                                int DON_GIA_BH = Excel.getIndex(first_row, "DON_GIA_BH");
                                int QUY_CACH = Excel.getIndex(first_row, "QUY_CACH");
                                int NHA_SX = Excel.getIndex(first_row, "NHA_SX");
                                int NUOC_SX = Excel.getIndex(first_row, "NUOC_SX");
                                int NHA_THAU = Excel.getIndex(first_row, "NHA_THAU");
                                int TT_THAU = Excel.getIndex(first_row, "TT_THAU");
                                int TU_NGAY = Excel.getIndex(first_row, "TU_NGAY");
                                int DEN_NGAY = Excel.getIndex(first_row, "DEN_NGAY");
                                Parallel.For(1, sheet.LastRowNum + 1, rowindex =>
                                {
                                    IRow row = sheet.GetRow(rowindex);
                                    tb_danhmucthuoc tb_danhmucthuoc = new tb_danhmucthuoc
                                    {
                                        mathuoc = Excel.getCellString(row, MA_THUOC),
                                        tenhoatchat = Excel.getCellString(row, TEN_HOAT_CHAT),
                                        tenthuoc = Excel.getCellString(row, TEN_THUOC),
                                        donvitinh = Excel.getCellString(row, DON_VI_TINH),
                                        hamluong = Excel.getCellString(row, HAM_LUONG),
                                        duongdung = Excel.getCellString(row, DUONG_DUNG),
                                        maduongdung = Excel.getCellString(row, MA_DUONG_DUNG),
                                        sodangky = Excel.getCellString(row, SO_DANG_KY),
                                        dongia = (Int64)Excel.getCellNumber(row, DON_GIA),
                                        dongiabh = (Int64)Excel.getCellNumber(row, DON_GIA_BH),
                                        ttthau = Excel.getCellString(row, TT_THAU),
                                        tungay = (Int64)Excel.getCellNumber(row, TU_NGAY),
                                        denngay = (Int64)Excel.getCellNumber(row, DEN_NGAY),
                                        mahoatchatax = Excel.getCellString(row, MA_HC_AX),
                                        tenhoatchatax = Excel.getCellString(row, TEN_HOAT_CHAT_AX),
                                        tenthuocax = Excel.getCellString(row, TEN_THUOC_AX),
                                    };
                                    tb_danhmucthuoc.inser(tb_danhmucthuoc);

                                });
                            }
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Imports supply rows with Vietnamese headers on row 0. Numeric columns keep
        /// getCellNumber's result without a cast, unlike the Int32 and Int64 casts in the other
        /// catalogue imports.
        /// </summary>
        public ICommand CommandUpdateDMVattu
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            ISheet sheet;
                            OpenFileDialog dialog = new OpenFileDialog();
                            if (dialog.ShowDialog().Value)
                            {
                                using (FileStream file = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    if (dialog.FileName.EndsWith("xlsx"))
                                    {
                                        XSSFWorkbook workbook = new XSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                    else
                                    {
                                        HSSFWorkbook workbook = new HSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                }
                                IRow first_row = sheet.GetRow(0);

                                int manhom = Excel.getIndex(first_row, "Mã nhóm");
                                int tenthuongmai = Excel.getIndex(first_row, "Tên thương mại");
                                int quycach = Excel.getIndex(first_row, "Quy cách");
                                int nuocsx = Excel.getIndex(first_row, "Nước SX");
                                int nhasx = Excel.getIndex(first_row, "Nhà SX");
                                int dvt = Excel.getIndex(first_row, "ĐVT");
                                int gia = Excel.getIndex(first_row, "Giá");
                                int giabhyt = Excel.getIndex(first_row, "Giá BHYT");
                                int dinhmuc = Excel.getIndex(first_row, "Định mức");
                                int soluong = Excel.getIndex(first_row, "Số lượng");
                                int loaithau = Excel.getIndex(first_row, "Loại thầu");
                                int mahieu = Excel.getIndex(first_row, "Mã Hiệu");
                                int tyle = Excel.getIndex(first_row, "Tỷ lệ");
                                int quyetdinh = Excel.getIndex(first_row, "Quyết định");
                                int nhathau = Excel.getIndex(first_row, "Nhà thầu");
                                int manhom5937 = Excel.getIndex(first_row, "Mã nhóm 5937");
                                int hinhthucdauthau = Excel.getIndex(first_row, "Hình thức đấu thầu");
                                int donvidauthau = Excel.getIndex(first_row, "Đơn vị đấu thầu");
                                int mavtytbv = Excel.getIndex(first_row, "Mã VTYT BV");
                                int tenvtytbv = Excel.getIndex(first_row, "Tên VTYT BV");
                                int tungay = Excel.getIndex(first_row, "Từ ngày");
                                int denngay = Excel.getIndex(first_row, "Đến ngày");
                                int ttthau = Excel.getIndex(first_row, "Thông tin thầu");
                                // Each worker reads only its own row and calls inser for it
                                // independently, so insert order does not follow sheet order.
                                Parallel.For(1, sheet.LastRowNum + 1, rowindex =>
                                {
                                    IRow row = sheet.GetRow(rowindex);
                                    tb_danhmucvattu tb_danhmucvattu = new tb_danhmucvattu()
                                    {
                                        manhom = Excel.getCellString(row, manhom),
                                        tenthuongmai = Excel.getCellString(row, tenthuongmai),
                                        quycach = Excel.getCellString(row, quycach),
                                        nuocsx = Excel.getCellString(row, nuocsx),
                                        nhasx = Excel.getCellString(row, nhasx),
                                        dvt = Excel.getCellString(row, dvt),
                                        gia = Excel.getCellNumber(row, gia),
                                        giabhyt = Excel.getCellNumber(row, giabhyt),
                                        dinhmuc = Excel.getCellNumber(row, dinhmuc),
                                        soluong = Excel.getCellNumber(row, soluong),
                                        loaithau = Excel.getCellString(row, loaithau),
                                        mahieu = Excel.getCellString(row, mahieu),
                                        tyle = Excel.getCellString(row, tyle),
                                        quyetdinh = Excel.getCellString(row, quyetdinh),
                                        nhathau = Excel.getCellString(row, nhathau),
                                        manhom5937 = Excel.getCellString(row, manhom5937),
                                        hinhthucdauthau = Excel.getCellString(row, hinhthucdauthau),
                                        donvidauthau = Excel.getCellString(row, donvidauthau),
                                        mavtytbv = Excel.getCellString(row, mavtytbv),
                                        tenvtytbv = Excel.getCellString(row, tenvtytbv),
                                        tungay = Excel.getCellNumber(row, tungay),
                                        denngay = Excel.getCellNumber(row, denngay),
                                        ttthau = Excel.getCellString(row, ttthau),
                                    };
                                    tb_danhmucvattu.inser(tb_danhmucvattu);

                                });
                                // Reached only after every parallel insert has returned, since
                                // Parallel.For blocks until all of its workers finish.
                                MessageBox.Show("Done");
                            }
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Writes config.txt in the working directory as JSON passed through
        /// CompressString.LZMACompress. Every setting is re-read from ApplicationConfigs except
        /// Direct, which takes the folder currently in direct, so a folder picked with
        /// CommandGetDirect is kept for the next start.
        /// </summary>
        public ICommand CommandSaveConfig
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            File.WriteAllText("config.txt", CompressString.LZMACompress(System.Text.Json.JsonSerializer.Serialize(new ApplicationConfigs()
                            {
                                Database = ApplicationConfigs.getApplicationConfig("Database"),
                                Host = ApplicationConfigs.getApplicationConfig("Host"),
                                Password = ApplicationConfigs.getApplicationConfig("Password"),
                                Port = ApplicationConfigs.getApplicationConfig("Port"),
                                RegistrationKey = ApplicationConfigs.getApplicationConfig("RegistrationKey"),
                                UserId = ApplicationConfigs.getApplicationConfig("UserId"),
                                Direct = this.direct,
                                Api115 = ApplicationConfigs.getApplicationConfig("Api115"),
                                Egw = ApplicationConfigs.getApplicationConfig("Egw"),
                                Portal = ApplicationConfigs.getApplicationConfig("Portal")
                            }
                            )));
                            MessageBox.Show("Saved");
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Decodes notifiOut with CompressString.decodekey into a HardDrive. A blank SerialNo shows
        /// an error and returns, and the finally still resets State. Otherwise config.txt is
        /// rewritten as in CommandSaveConfig, except that RegistrationKey becomes the compressed
        /// JSON of the decoded HardDrive.
        /// </summary>
        public ICommand CommandRegister
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            HardDrive drive = CompressString.decodekey(this.notifiOut);
                            if (String.IsNullOrWhiteSpace(drive.SerialNo)) { MessageBox.Show("Lỗi key"); return; }
                            File.WriteAllText("config.txt", CompressString.LZMACompress(System.Text.Json.JsonSerializer.Serialize(new ApplicationConfigs()
                            {
                                Database = ApplicationConfigs.getApplicationConfig("Database"),
                                Host = ApplicationConfigs.getApplicationConfig("Host"),
                                Password = ApplicationConfigs.getApplicationConfig("Password"),
                                Port = ApplicationConfigs.getApplicationConfig("Port"),
                                RegistrationKey = CompressString.LZMACompress(System.Text.Json.JsonSerializer.Serialize(drive)),
                                UserId = ApplicationConfigs.getApplicationConfig("UserId"),
                                Direct = this.direct,
                                Api115 = ApplicationConfigs.getApplicationConfig("Api115"),
                                Egw = ApplicationConfigs.getApplicationConfig("Egw"),
                                Portal = ApplicationConfigs.getApplicationConfig("Portal")
                            }
                            )));
                            MessageBox.Show("Saved");
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Puts the serial from HardDriveValidator.getSerialNumber between two separator lines in
        /// notifiOut, so it can be copied. This replaces any filter list held there, and a check
        /// pass started afterwards splits this text as its filter.
        /// </summary>
        public ICommand CommandGetDeviceID
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            this.notifiOut = "\r\n=======================================\r\n" + HardDriveValidator.getSerialNumber() + "\r\n=======================================\r\n";
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Exports the rows returned by tb_checkedxml.selectToday to a new xlsx workbook. Headers
        /// go in row index 4 and data from index 5, each starting at column index 1, so rows 0 to 3
        /// and column A stay empty.
        /// </summary>
        public ICommand CommandExportToday
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            var _checkxml = tb_checkedxml.selectToday();
                            XSSFWorkbook hssfworkbook = new XSSFWorkbook();
                            ISheet sheet = hssfworkbook.CreateSheet();
                            IRow first_row = sheet.CreateRow(4);
                            String[] ROW = new String[] { "CheckID",
                        "patientrecordid",
                        "checkedxmldate",
                        "conditionxmlid",
                        "conditionxmlerror",
                        "checkedxmlnotification"};
                            for (var i = 0; i < ROW.Length; ++i)
                            {
                                // The i + 1 offset places the first header in column B; the data
                                // loop below uses the same offset, so values stay under their
                                // headers.
                                first_row.CreateCell(i + 1).SetCellValue(ROW[i]);
                            }
                            Int32 startrowindex = 5;
                            foreach (var iv in _checkxml)
                            {
                                var second_row = sheet.CreateRow(startrowindex);
                                Object[] objects = { iv.checkedxmlid,
                            iv.patientrecordid,
                            iv.checkedxmldate.ToString("dd/MM/yyyy HH:mm"),
                            iv.conditionxmlid,
                            iv.conditionxmlerror,
                            iv.checkedxmlnotification };
                                for (var i = 0; i < objects.Length; ++i)
                                {
                                    Excel.setCellValue(second_row.CreateCell(i + 1), objects[i]);
                                }
                                startrowindex++;
                            }
                            // Cancelling the save dialog discards the workbook. After a save the
                            // file is closed and then opened with Process.Start.
                            SaveFileDialog sfd = new SaveFileDialog();
                            sfd.Filter = "Excel file (*.xlsx)|*.xlsx";
                            if (sfd.ShowDialog().Value)
                            {
                                FileStream sw = new FileStream(sfd.FileName, FileMode.Create, FileAccess.Write);
                                hssfworkbook.Write(sw, false);
                                sw.Close();
                                Process.Start(sfd.FileName);
                            }
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Builds the filter list in notifiOut from the Mã liên kết column, reading rows 1 to
        /// LastRowNum one after another in a plain loop, so the ids keep sheet order. notifiOut is
        /// cleared once a file is chosen, so a failed read leaves the filter empty.
        /// </summary>
        public ICommand CommandAddFilter
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            OpenFileDialog dialog = new OpenFileDialog();
                            if (dialog.ShowDialog().Value)
                            {
                                this.notifiOut = "";
                                ISheet sheet;
                                using (FileStream file = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    if (dialog.FileName.EndsWith("xlsx"))
                                    {
                                        XSSFWorkbook workbook = new XSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                    else
                                    {
                                        HSSFWorkbook workbook = new HSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                }
                                String x = "";
                                IRow first_row = sheet.GetRow(0);
                                int MA = Excel.getIndex(first_row, "Mã liên kết");
                                for (Int32 rowindex = 1; rowindex < sheet.LastRowNum + 1; rowindex++)
                                {
                                    IRow row = sheet.GetRow(rowindex);
                                    // Each cell is appended after a comma: cells A1 and B2 give
                                    // ,A1,B2, and the leading comma is removed below to leave
                                    // A1,B2. A blank first cell gives ,,B2, which the trim turns
                                    // into ,B2, and that splits into an empty first entry.
                                    x = x + "," + Excel.getCellString(row, MA);
                                }
                                this.notifiOut = x.StartsWith(",") ? x.Substring(1) : x;
                            }
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Starts the 60-second timer. No command in this class stops it, and each tick only runs a
        /// pass when State is Idle.
        /// </summary>
        public ICommand CommandTuDong
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    this._timer.Start();
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Opens the rule picker with the Conditions backing field passed by ref, so the dialog can
        /// replace the collection. After it closes, the three subsets are rebuilt over the current
        /// collection, with the enabled flag applied again.
        /// </summary>
        public ICommand CommandChoseCondition
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    WindowCheckBoxsVM windowCheckBoxsVM = new WindowCheckBoxsVM(ref this._Conditions);
                    windowCheckBoxsVM.ShowDiaglog();
                    this.ConditionCheckins = this.Conditions.Where(x => x.conditionxmltypeid.Contains(1) && x.conditionxmlenable == true);
                    this.ConditionHosos = this.Conditions.Where(x => x.conditionxmltypeid.Contains(2) && x.conditionxmlenable == true);
                    this.ConditionEhcs = this.Conditions.Where(x => x.conditionxmltypeid.Contains(3) && x.conditionxmlenable == true);
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Reads rows for tb_servicedata_pttt from a sheet with headers on row 0, tries to parse
        /// each listvaitro cell as EKip JSON, and writes a report workbook with two extra columns.
        /// </summary>
        public ICommand CommandExportEkip
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    var _task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            ConcurrentBag<tb_servicedata_pttt> tb_servicedata_pttts = new ConcurrentBag<tb_servicedata_pttt>();
                            ISheet sheet;
                            OpenFileDialog dialog = new OpenFileDialog();
                            if (dialog.ShowDialog().Value)
                            {
                                using (FileStream file = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    if (dialog.FileName.EndsWith("xlsx"))
                                    {
                                        XSSFWorkbook workbook = new XSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                    else
                                    {
                                        HSSFWorkbook workbook = new HSSFWorkbook(file);
                                        sheet = workbook.GetSheetAt(0);
                                    }
                                }
                                IRow first_row = sheet.GetRow(0);
                                int SERVICEDATA_PTTTID = Excel.getIndex(first_row, "servicedata_ptttid");
                                int PATIENTRECORDID = Excel.getIndex(first_row, "patientrecordid");
                                int NGUOINHAP = Excel.getIndex(first_row, "nguoinhap");
                                int SERVICEDATAID = Excel.getIndex(first_row, "servicedataid");
                                int DM_PTTT_PHUONGPHAPTEXT = Excel.getIndex(first_row, "dm_pttt_phuongphaptext");
                                int LISTVAITRO = Excel.getIndex(first_row, "listvaitro");
                                Parallel.For(1, sheet.LastRowNum + 1, rowindex =>
                                {
                                    IRow row = sheet.GetRow(rowindex);
                                    tb_servicedata_pttt tb_servicedata_pttt = new tb_servicedata_pttt
                                    {
                                        servicedata_ptttid = (Int32)Excel.getCellNumber(row, SERVICEDATA_PTTTID),
                                        patientrecordid = (Int32)Excel.getCellNumber(row, PATIENTRECORDID),
                                        nguoinhap = (Int32)Excel.getCellNumber(row, NGUOINHAP),
                                        servicedataid = (Int32)Excel.getCellNumber(row, SERVICEDATAID),
                                        dm_pttt_phuongphaptext = Excel.getCellString(row, DM_PTTT_PHUONGPHAPTEXT),
                                        listvaitro = Excel.getCellString(row, LISTVAITRO)
                                    };
                                    try
                                    {
                                        // A cell that is not valid JSON for EKip makes Deserialize
                                        // throw. The catch stores null instead, so one bad row
                                        // does not stop the others.
                                        tb_servicedata_pttt.eKip = System.Text.Json.JsonSerializer.Deserialize<EKip>(tb_servicedata_pttt.listvaitro);
                                    }
                                    catch
                                    {
                                        tb_servicedata_pttt.eKip = null;
                                    }
                                    tb_servicedata_pttts.Add(tb_servicedata_pttt);
                                });

                                // The report uses row 0 for headers and data from row 1, unlike
                                // the result exports, which start at rows 4 and 5.
                                XSSFWorkbook workbook1 = new XSSFWorkbook();
                                ISheet sheet1 = workbook1.CreateSheet();
                                IRow first_row1 = sheet1.CreateRow(0);
                                String[] ROW = new String[] { "servicedata_ptttid",
                                        "patientrecordid",
                                        "nguoinhap",
                                        "servicedataid",
                                        "dm_pttt_phuongphaptext",
                                        "listvaitro","Không Ekip","PareEkip"};
                                for (var i = 0; i < ROW.Length; ++i)
                                {
                                    first_row1.CreateCell(i + 1).SetCellValue(ROW[i]);
                                }
                                Int32 startrowindex1 = 1;
                                // The bag is enumerated in its own order, not sheet order, so
                                // report rows can come out in a different order from the input
                                // rows.
                                foreach (var iv in tb_servicedata_pttts)
                                {
                                    var second_row = sheet1.CreateRow(startrowindex1);
                                    // Không Ekip is true only when eKip parsed and every entry in
                                    // its data has UserID 0. An empty data list also gives true,
                                    // since All over no items is true. PareEkip holds the
                                    // re-serialized JSON, or Cant pare when parsing failed.
                                    Object[] objects1 = { iv.servicedata_ptttid,
                                        iv.patientrecordid,
                                        iv.nguoinhap,
                                        iv.servicedataid,
                                        iv.dm_pttt_phuongphaptext,
                                        iv.listvaitro,iv.eKip != null && iv.eKip.data.All(x => x.UserID == 0),
                               iv.eKip == null ? "Cant pare" : System.Text.Json.JsonSerializer.Serialize(iv.eKip)};
                                    for (var i = 0; i < objects1.Length; ++i)
                                    {
                                        Excel.setCellValue(second_row.CreateCell(i + 1), objects1[i]);
                                    }
                                    startrowindex1++;
                                }
                                SaveFileDialog sfd = new SaveFileDialog();
                                sfd.Filter = "Excel file (*.xlsx)|*.xlsx";
                                if (sfd.ShowDialog().Value)
                                {
                                    FileStream sw = new FileStream(sfd.FileName, FileMode.Create, FileAccess.Write);
                                    workbook1.Write(sw, false);
                                    sw.Close();
                                    Process.Start(sfd.FileName);
                                }
                            }
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    _task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Runs the in-place package rewrite directly on the thread that executes the command,
        /// without a task and without setting State to Busy.
        /// </summary>
        public ICommand CommandFixXML
        {
            get
            {
                return new RelayCommand(obj =>
                {
                    this.doFixXML();
                }, arg => State == StateEnum.Idle);
            }
        }
        /// <summary>
        /// Runs doCheckEhc on a pool task. canExecute also needs a selected department and
        /// non-blank datefrom and dateto, which the date setters clear whenever the typed text
        /// cannot be parsed.
        /// </summary>
        public ICommand CommandCheckEHC
        {
            get
            {
                return new RelayCommand(async obj =>
                {
                    Task task = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            this.State = StateEnum.Busy;
                            this.doCheckEhc();
                        }
                        finally
                        {
                            this.State = StateEnum.Idle;
                        }
                    });
                    task.ContinueWith(t =>
                    {
                        MessageBox.Show(t.Exception.InnerException.Message);
                    }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
                }, arg => State == StateEnum.Idle && this.department != null && !String.IsNullOrWhiteSpace(this.datefrom) && !String.IsNullOrWhiteSpace(this.dateto));
            }
        }
        /// <summary>
        /// Shows the Crc16Ccitt checksum of notifiOut, the same function doCheckEhc uses to build
        /// its sec query value.
        /// </summary>
        public ICommand CommandGetX509Store
        {
            get
            {
                return new RelayCommand(async obj =>
                {
                    MessageBox.Show(Crypt.Crc16Ccitt(this.notifiOut));
                }, arg => State == StateEnum.Idle);
            }
        }


        /// <summary>
        /// Opens its own Npgsql connection from the HoaDon setting and returns, as JSON, the ten
        /// tb_bill rows with billtypeid 1 that have the highest billid. Dapper opens and closes the
        /// connection itself when it is handed a closed one.
        /// </summary>
        public String gethoadon()
        {
            using (var con = new Npgsql.NpgsqlConnection(ApplicationConfigs.getApplicationConfig("HoaDon")))
            {
                var sql = "select billtypeid, billid from tb_bill where billtypeid = @types order by billid desc limit 10 ;";
                var programNameList = Dapper.SqlMapper.Query(con, sql, new { types = 1 });
                return System.Text.Json.JsonSerializer.Serialize(programNameList);
            }
        }
        /// <summary>
        /// Rewrites non-check-in packages in direct in place: in each embedded XML1 a blank
        /// LY_DO_VV becomes a single dot, and in each XML3 every detail row's TT_THAU goes through
        /// fixed substring replacements. Embedded documents are base64 strings inside the outer
        /// package, so each edited one is re-serialized, re-encoded and stored back before the
        /// outer package overwrites the file it was read from.
        /// </summary>
        private void doFixXML()
        {
            this.bagFiles = new ConcurrentBag<filexml>();
            String[] files = Directory.GetFiles(this.direct, "*.xml", SearchOption.TopDirectoryOnly);
            this.soluongtong = files.Length;
            this.soluongthuchien = 0;
            // Files are handled in parallel. soluongthuchien follows the bag's Count, which only
            // grows for files that reach the end of the loop body, so skipped files never count as
            // done.
            Parallel.ForEach(files, file =>
            {
                // A file counts as a check-in file when its full path contains the lowercase text
                // checkin. The test is case-sensitive and also covers the directory part of the
                // path.
                filexml _file = new filexml()
                {
                    filename = file,
                    filetypeid = file.Contains("checkin") ? 1 : 2,
                    bagFiles = new ConcurrentBag<filevalue>()
                };
                if (_file.filetypeid == 2)
                {
                    // An unparseable package is skipped: return leaves this file's lambda, so the
                    // file is neither rewritten nor counted.
                    if (!filexml.tryParseXML(File.ReadAllText(file), out GIAMDINHHS giamdinhhs))
                    {
                        return;
                    }
                    foreach (GIAMDINHHSTHONGTINHOSOHOSOFILEHOSO[] hosoxmls in giamdinhhs.THONGTINHOSO.DANHSACHHOSO)
                    {
                        foreach (GIAMDINHHSTHONGTINHOSOHOSOFILEHOSO hosoxml in hosoxmls)
                        {
                            byte[] noidungfile = Convert.FromBase64String(hosoxml.NOIDUNGFILE);
                            switch (hosoxml.LOAIHOSO)
                            {
                                case "XML1":
                                {
                                    // The return here leaves the whole file's lambda, not just
                                    // this entry, so a bad inner XML1 stops the file before
                                    // anything is written back.
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out TONG_HOP xx))
                                    {
                                        return;
                                    }
                                    // Only a blank LY_DO_VV triggers re-serialization; otherwise
                                    // NOIDUNGFILE keeps the bytes it was read with.
                                    if (String.IsNullOrWhiteSpace(xx.LY_DO_VV))
                                    {
                                            xx.LY_DO_VV = ".";
                                            XmlSerializer xmlSerializer = new XmlSerializer(xx.GetType());
                                        using (var sw = new Utf8StringWriter())
                                        {
                                            xmlSerializer.Serialize(sw, xx);
                                            // XmlSerializer adds xsi and xsd namespace
                                            // declarations to the root element by default, and
                                            // removing that exact text drops them from the
                                            // embedded document. The result is stored back as
                                            // base64 of its UTF-8 bytes.
                                            hosoxml.NOIDUNGFILE = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(sw.ToString().Replace(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "")));
                                        }
                                    }
                                }
                                break;
                                case "XML3":
                                {
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out CHITIEU_CHITIET_DVKT_VTYT chitieu_chitiet_dvkt_vtyt))
                                    {
                                        return;
                                    }
                                    foreach (CHITIEU_CHITIET_DVKT_VTYTCHI_TIET_DVKT x in chitieu_chitiet_dvkt_vtyt.DSACH_CHI_TIET_DVKT)
                                    {
                                        String TT_THAU = x.TT_THAU;
                                        // The replacements run in this order on each value. A
                                        // value containing 2,024 first becomes 2024, so the next
                                        // pattern, which ends in 2024, can then match it. Values
                                        // that match none of the patterns stay the same, but the
                                        // XML3 entry is still re-serialized.
                                        TT_THAU = TT_THAU.Replace("2,024", "2024");
                                        TT_THAU = TT_THAU.Replace("1773/QĐ-FENLELIN;01;N0;2024", "1773/QĐ-FENLELIN;G1;N0;2024");
                                        TT_THAU = TT_THAU.Replace("299/QĐ-SYT;01;2019", "299/QĐ-SYT;G0;N0;2019");
                                        TT_THAU = TT_THAU.Replace("1218/QĐ-FENLELIN;01;2021", "1218/QĐ-FENLELIN;G1;N0;2021");
                                        // This runs after the previous line, which already turned
                                        // the 01 form of the 1218 pattern into G1;N0. That result
                                        // no longer contains G1 followed directly by 2021, so only
                                        // values that arrived with G1 and no N0 get N0 inserted
                                        // here.
                                        TT_THAU = TT_THAU.Replace("1218/QĐ-FENLELIN;G1;2021", "1218/QĐ-FENLELIN;G1;N0;2021");
                                        x.TT_THAU = TT_THAU;
                                    }
                                    XmlSerializer xmlSerializer = new XmlSerializer(chitieu_chitiet_dvkt_vtyt.GetType());
                                    using (var sw = new Utf8StringWriter())
                                    {
                                        xmlSerializer.Serialize(sw, chitieu_chitiet_dvkt_vtyt);
                                        hosoxml.NOIDUNGFILE = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(sw.ToString().Replace(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "")));
                                    }
                                }
                                break;
                            }
                        }
                    }
                    // The outer package is serialized and written even when none of its inner
                    // entries changed.
                    XmlSerializer xmlSerializer2 = new XmlSerializer(giamdinhhs.GetType());
                    using (var sw = new Utf8StringWriter())
                    {
                        xmlSerializer2.Serialize(sw, giamdinhhs);
                        // Combining direct with the bare file name points back at the file just
                        // read, since GetFiles listed only the top directory, so that file is
                        // overwritten.
                        File.WriteAllText(System.IO.Path.Combine(this.direct, System.IO.Path.GetFileName(file)), sw.ToString());
                    }
                }
                // Check-in files skip the rewrite block and are only counted.
                this.bagFiles.Add(_file);
                this.soluongthuchien = this.bagFiles.Count;
            });
        }

        /// <summary>
        /// Main check pass over the .xml files in direct. Package records are stored and checked
        /// against ConditionHosos, and check-in files are checked against ConditionCheckins; every
        /// failure is inserted through tb_checkedxml and kept in checkxml. Once all files finish,
        /// each one is moved according to its records' results, and with exportExcel true the
        /// failures are exported. Callers set Busy around the call.
        /// </summary>
        private void doTheard(Boolean exportExcel = true)
        {
            this.checkxml = new ConcurrentBag<tb_checkedxml>();
            var SOHOSO_FILTERS = new String[0];
            if (!String.IsNullOrWhiteSpace(this.notifiOut))
            {
                // Entries are split on commas without trimming. Each failure row's infiller flag
                // and the Filter folder choice compare record ids against them exactly.
                SOHOSO_FILTERS = this.notifiOut.Split(',');
                MessageBox.Show("Số lượng filter: " + SOHOSO_FILTERS.Length.ToString());
            }
            this.bagFiles = new ConcurrentBag<filexml>();
            String[] files = Directory.GetFiles(this.direct, "*.xml", SearchOption.TopDirectoryOnly);
            this.soluongtong = files.Length;
            this.soluongthuchien = 0;
            // Files run in parallel, and records inside a package also run in parallel, so rows
            // reach checkxml and bagFiles in no fixed order.
            Parallel.ForEach(files, file =>
            {
                filexml _file = new filexml()
                {
                    filename = file,
                    filetypeid = file.Contains("checkin") ? 1 : 2,
                    bagFiles = new ConcurrentBag<filevalue>()
                };
                if (_file.filetypeid == 2)
                {
                    if (!filexml.tryParseXML(File.ReadAllText(file), out GIAMDINHHS giamdinhhs))
                    {
                        // An unparseable package gets one failure row keyed by its file name. The
                        // lambda then returns before the file joins bagFiles, so the move step
                        // never touches it and it stays in direct for the next pass.
                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                        {
                            conditionxmlid = 0,
                            conditionxmlvalue = "ParseXML",
                            conditionxmlerror = "Can't Parse XML",
                            keyid = 0,
                            patientrecordid = Path.GetFileName(_file.filename),
                            checkedxmlnotification = "Can't Parse XML"
                        };
                        // insert's return value becomes checkedxmlid. The date is then set here,
                        // in memory, for the export.
                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                        this.checkxml.Add(tb_checkedxml1);
                        return;
                    }
                    // Each DANHSACHHOSO element is one record made of several embedded documents.
                    // Every record gets its own insertHoso built from the outer package and tagged
                    // with the file path.
                    Parallel.ForEach(giamdinhhs.THONGTINHOSO.DANHSACHHOSO, hosoxmls =>
                    {
                        //Xử lý hồ sơ
                        insertHoso _xmlbhyt = new insertHoso(giamdinhhs);
                        _xmlbhyt.keyfilename = file;
                        // Entries are fed in listed order. A failure row reads patientrecordid
                        // from _xmlbhyt at that moment, so it reflects only the entries fed so
                        // far.
                        foreach (GIAMDINHHSTHONGTINHOSOHOSOFILEHOSO hosoxml in hosoxmls)
                        {
                            byte[] noidungfile = Convert.FromBase64String(hosoxml.NOIDUNGFILE);
                            switch (hosoxml.LOAIHOSO)
                            {
                                case "XML1":
                                {
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out TONG_HOP xx))
                                    {
                                        // On a parse failure the record is marked failed, and
                                        // return leaves this record's lambda. That skips its
                                        // remaining entries, the database insert and the rule
                                        // checks, while the file's other records carry on.
                                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                        {
                                            conditionxmlid = 0,
                                            conditionxmlvalue = "ParseXML",
                                            conditionxmlerror = "Can't Parse XML 1",
                                            keyid = 0,
                                            patientrecordid = _xmlbhyt.patientrecordid,
                                            checkedxmlnotification = Path.GetFileName(_file.filename),
                                        };
                                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                        this.checkxml.Add(tb_checkedxml1);
                                        _file.bagFiles.Add(new filevalue { patientrecordid = _xmlbhyt.patientrecordid, ktradung = false });
                                        return;
                                    }
                                        _xmlbhyt.xml1(xx);  
                                }
                                // continue moves to the next entry of the record; it is how each
                                // successful case leaves the switch.
                                continue;
                                case "XML2":
                                {
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out CHITIEU_CHITIET_THUOC chitieu_chitiet_thuoc))
                                    {
                                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                        {
                                            conditionxmlid = 0,
                                            conditionxmlvalue = "ParseXML",
                                            conditionxmlerror = "Can't Parse XML 2",
                                            keyid = 0,
                                            patientrecordid = _xmlbhyt.patientrecordid,
                                            checkedxmlnotification = Path.GetFileName(_file.filename),
                                        };
                                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                        this.checkxml.Add(tb_checkedxml1);
                                        _file.bagFiles.Add(new filevalue { patientrecordid = _xmlbhyt.patientrecordid, ktradung = false });
                                        return;
                                    }
                                    _xmlbhyt.xml2(chitieu_chitiet_thuoc);
                                }
                                continue;
                                case "XML3":
                                {
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out CHITIEU_CHITIET_DVKT_VTYT chitieu_chitiet_dvkt_vtyt))
                                    {
                                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                        {
                                            conditionxmlid = 0,
                                            conditionxmlvalue = "ParseXML",
                                            conditionxmlerror = "Can't Parse XML 3",
                                            keyid = 0,
                                            patientrecordid = _xmlbhyt.patientrecordid,
                                            checkedxmlnotification = Path.GetFileName(_file.filename),
                                        };
                                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                        this.checkxml.Add(tb_checkedxml1);
                                        _file.bagFiles.Add(new filevalue { patientrecordid = _xmlbhyt.patientrecordid, ktradung = false });
                                        return;
                                    }
                                    _xmlbhyt.xml3(chitieu_chitiet_dvkt_vtyt);
                                }
                                continue;
                                case "XML4":
                                {
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out CHITIEU_CHITIET_DICHVUCANLAMSANG chitieu_chitiet_dichvucanlamsang))
                                    {
                                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                        {
                                            conditionxmlid = 0,
                                            conditionxmlvalue = "ParseXML",
                                            conditionxmlerror = "Can't Parse XML 4",
                                            keyid = 0,
                                            patientrecordid = _xmlbhyt.patientrecordid,
                                            checkedxmlnotification = Path.GetFileName(_file.filename),
                                        };
                                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                        this.checkxml.Add(tb_checkedxml1);
                                        _file.bagFiles.Add(new filevalue { patientrecordid = _xmlbhyt.patientrecordid, ktradung = false });
                                        return;
                                    }
                                    _xmlbhyt.xml4(chitieu_chitiet_dichvucanlamsang);
                                }
                                continue;
                                case "XML5":
                                {
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out CHITIEU_CHITIET_DIENBIENLAMSANG chitieu_chitiet_dienbienlamsang))
                                    {
                                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                        {
                                            conditionxmlid = 0,
                                            conditionxmlvalue = "ParseXML",
                                            conditionxmlerror = "Can't Parse XML 5",
                                            keyid = 0,
                                            patientrecordid = _xmlbhyt.patientrecordid,
                                            checkedxmlnotification = Path.GetFileName(_file.filename),
                                        };
                                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                        this.checkxml.Add(tb_checkedxml1);
                                        _file.bagFiles.Add(new filevalue { patientrecordid = _xmlbhyt.patientrecordid, ktradung = false });
                                        return;
                                    }
                                    _xmlbhyt.xml5(chitieu_chitiet_dienbienlamsang);
                                }
                                continue;
                                case "XML7":
                                {
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out CHI_TIEU_DU_LIEU_GIAY_RA_VIEN chi_tieu_du_lieu_giay_ra_vien))
                                    {
                                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                        {
                                            conditionxmlid = 0,
                                            conditionxmlvalue = "ParseXML",
                                            conditionxmlerror = "Can't Parse XML 7",
                                            keyid = 0,
                                            patientrecordid = _xmlbhyt.patientrecordid,
                                            checkedxmlnotification = Path.GetFileName(_file.filename),
                                        };
                                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                        this.checkxml.Add(tb_checkedxml1);
                                        _file.bagFiles.Add(new filevalue { patientrecordid = _xmlbhyt.patientrecordid, ktradung = false });
                                        return;
                                    }
                                    _xmlbhyt.xml7(chi_tieu_du_lieu_giay_ra_vien);
                                }
                                continue;
                                case "XML8":
                                {
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out CHI_TIEU_DU_LIEU_TOM_TAT_HO_SO_BENH_AN chi_tieu_du_lieu_tom_tat_ho_so_benh_an))
                                    {
                                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                        {
                                            conditionxmlid = 0,
                                            conditionxmlvalue = "ParseXML",
                                            conditionxmlerror = "Can't Parse XML 8",
                                            keyid = 0,
                                            patientrecordid = _xmlbhyt.patientrecordid,
                                            checkedxmlnotification = Path.GetFileName(_file.filename),
                                        };
                                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                        this.checkxml.Add(tb_checkedxml1);
                                        _file.bagFiles.Add(new filevalue { patientrecordid = _xmlbhyt.patientrecordid, ktradung = false });
                                        return;
                                    }
                                    _xmlbhyt.xml8(chi_tieu_du_lieu_tom_tat_ho_so_benh_an);
                                }
                                continue;
                                case "XML9":
                                {
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINH chi_tieu_du_lieu_giay_chung_sinh))
                                    {
                                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                        {
                                            conditionxmlid = 0,
                                            conditionxmlvalue = "ParseXML",
                                            conditionxmlerror = "Can't Parse XML 9",
                                            keyid = 0,
                                            patientrecordid = _xmlbhyt.patientrecordid,
                                            checkedxmlnotification = Path.GetFileName(_file.filename),
                                        };
                                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                        this.checkxml.Add(tb_checkedxml1);
                                        _file.bagFiles.Add(new filevalue { patientrecordid = _xmlbhyt.patientrecordid, ktradung = false });
                                        return;
                                    }
                                    _xmlbhyt.xml9(chi_tieu_du_lieu_giay_chung_sinh);
                                }
                                continue;
                                case "XML13":
                                {
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out CHI_TIEU_GIAYCHUYENTUYEN chi_tieu_giaychuyentuyen))
                                    {
                                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                        {
                                            conditionxmlid = 0,
                                            conditionxmlvalue = "ParseXML",
                                            conditionxmlerror = "Can't Parse XML 13",
                                            keyid = 0,
                                            patientrecordid = _xmlbhyt.patientrecordid,
                                            checkedxmlnotification = Path.GetFileName(_file.filename),
                                        };
                                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                        this.checkxml.Add(tb_checkedxml1);
                                        _file.bagFiles.Add(new filevalue { patientrecordid = _xmlbhyt.patientrecordid, ktradung = false });
                                        return;
                                    }
                                    _xmlbhyt.xml13(chi_tieu_giaychuyentuyen);
                                }
                                continue;
                                case "XML14":
                                {
                                    if (!filexml.tryParseXML(System.Text.Encoding.UTF8.GetString(noidungfile), out CHI_TIEU_GIAYHEN_KHAMLAI chi_tieu_giayhen_khamlai))
                                    {
                                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                        {
                                            conditionxmlid = 0,
                                            conditionxmlvalue = "ParseXML",
                                            conditionxmlerror = "Can't Parse XML 14",
                                            keyid = 0,
                                            patientrecordid = _xmlbhyt.patientrecordid,
                                            checkedxmlnotification = Path.GetFileName(_file.filename),
                                        };
                                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                        this.checkxml.Add(tb_checkedxml1);
                                        _file.bagFiles.Add(new filevalue { patientrecordid = _xmlbhyt.patientrecordid, ktradung = false });
                                        return;
                                    }
                                    _xmlbhyt.xml14(chi_tieu_giayhen_khamlai);
                                }
                                continue;
                                // An unknown LOAIHOSO only shows a message naming the type and the
                                // file. break leaves the switch and the loop goes on, so the
                                // record is still stored and checked.
                                default:
                                    MessageBox.Show(hosoxml.LOAIHOSO + "\n" + file);
                                    break;
                            }
                        }
                        // A record whose entries never set patientrecordid is marked failed
                        // without being stored or checked, which sends the whole file to Loi.
                        if (String.IsNullOrWhiteSpace(_xmlbhyt.patientrecordid)) { MessageBox.Show("patientrecordid"); _file.bagFiles.Add(new filevalue { ktradung = false }); return; }
                        // The record is stored before the rules run, and keyid links each failure
                        // row to it. Every insert call in this class passes true as the second
                        // argument.
                        Int64 keyid = insertHoso.insert(_xmlbhyt, true);

                        filevalue _filevalue = new filevalue()
                        {
                            patientrecordid = _xmlbhyt.patientrecordid,
                            ktradung = true
                        };

                            if (this.ktrahoso)
                            {
                            // One algorithmic per record is reused for every package rule.
                            algorithmic _algorithmic = new algorithmic(_xmlbhyt);
                            foreach (tb_conditionxml _conditionxml in this.ConditionHosos)
                            {
                                // execute returns false when the rule fails; outerror becomes the
                                // row's notification and outputLog its remember text. Each failing
                                // rule adds its own row, and any failure marks the record as not
                                // passed.
                                if (!_algorithmic.execute(_conditionxml.conditionxmlvalue, out string outerror, out String outputLog, _xmlbhyt.patientrecordid, out bool remember))
                                {
                                    tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                    {
                                        remember = outputLog.Trim(),
                                        conditionxmlid = _conditionxml.conditionxmlid,
                                        conditionxmlvalue = _conditionxml.conditionxmlvalue,
                                        conditionxmlerror = _conditionxml.conditionxmlerror,
                                        keyid = keyid,
                                        patientrecordid = _xmlbhyt.patientrecordid,
                                        checkedxmlnotification = outerror.Trim(),
                                    };
                                    tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                    tb_checkedxml1.checkedxmldate = DateTime.Now;
                                    tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                    this.checkxml.Add(tb_checkedxml1);
                                    _filevalue.ktradung = false;
                                }
                            }
                        }
                        _file.bagFiles.Add(_filevalue);
                    });
                }
                // A check-in file holds a single status document that is fed to xml0. Failure rows
                // use patientrecordid while the pass or fail entry uses xml0checkinma_lk, and
                // keyid stays 0 because nothing is stored through insertHoso.insert.
                if (_file.filetypeid == 1)
                {
                    if (!filexml.tryParseXML(File.ReadAllText(file), out CHI_TIEU_TRANG_THAI_KCB chi_tieu_trang_thai_kcb))
                    {
                        // As in the package case, no filexml is added after this, so the move step
                        // skips the file and it stays in direct.
                        tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                        {
                            conditionxmlid = 0,
                            conditionxmlvalue = "ParseXML",
                            conditionxmlerror = "Can't Parse XML",
                            keyid = 0,
                            patientrecordid = Path.GetFileName(_file.filename),
                            checkedxmlnotification = "Can't Parse XML"
                        };
                        tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                        tb_checkedxml1.checkedxmldate = DateTime.Now;
                        tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                        this.checkxml.Add(tb_checkedxml1);
                        return;
                    }

                    insertHoso _xmlbhyt = new insertHoso();
                    _xmlbhyt.keyfilename = file;
                    _xmlbhyt.xml0(chi_tieu_trang_thai_kcb);
                    filevalue _filevalue = new filevalue()
                    {
                        patientrecordid = _xmlbhyt.xml0checkinma_lk,
                        ktradung = true
                    };
                    if (this.ktrahoso)
                    {
                        algorithmic _algorithmic = new algorithmic(_xmlbhyt);
                        foreach (tb_conditionxml _conditionxml in this.ConditionCheckins)
                        {
                            if (!_algorithmic.execute(_conditionxml.conditionxmlvalue, out string outerror, out String outputLog, _xmlbhyt.patientrecordid, out bool remember))
                            {
                                tb_checkedxml tb_checkedxml1 = new tb_checkedxml()
                                {
                                    remember = outputLog.Trim(),
                                    conditionxmlid = _conditionxml.conditionxmlid,
                                    conditionxmlvalue = _conditionxml.conditionxmlvalue,
                                    conditionxmlerror = _conditionxml.conditionxmlerror,
                                    keyid = 0,
                                    patientrecordid = _xmlbhyt.patientrecordid,
                                    checkedxmlnotification = outerror.Trim(),
                                };
                                tb_checkedxml1.checkedxmlid = tb_checkedxml.insert(tb_checkedxml1, true);
                                tb_checkedxml1.checkedxmldate = DateTime.Now;
                                tb_checkedxml1.infiller = SOHOSO_FILTERS.Contains(tb_checkedxml1.patientrecordid);
                                this.checkxml.Add(tb_checkedxml1);
                                _filevalue.ktradung = false;
                            }
                        }
                    }
                    _file.bagFiles.Add(_filevalue);

                }
                // Added only after the file's record loop has returned, so the move step sees
                // complete result bags.
                this.bagFiles.Add(_file);
                this.soluongthuchien = this.bagFiles.Count;
            });

            // Runs after Parallel.ForEach returns, so every processed file is complete. A file
            // with an empty result bag passes, since All over no items is true.
            foreach (filexml filexml in this.bagFiles)
            {
                if (filexml.bagFiles.All(x => x.ktradung == true))
                {
                    if (filexml.filetypeid == 2)
                    {
                        // Filter receives passing packages whose every record id is in the filter
                        // list. With no filter, a package that has records fails this test and
                        // goes to Out, while a package with no records passes it and goes to
                        // Filter.
                        if (filexml.bagFiles.All(x => SOHOSO_FILTERS.Contains(x.patientrecordid)))
                        {
                            var toFile = Path.Combine(this.direFilter, Path.GetFileName(filexml.filename));
                            // File.Move throws when the target already exists, so any older file
                            // with the same name is deleted first.
                            if (File.Exists(toFile)) { File.Delete(toFile); }
                            File.Move(filexml.filename, toFile);
                        }
                        else
                        {
                            var toFile = Path.Combine(this.directOK, Path.GetFileName(filexml.filename));
                            if (File.Exists(toFile)) { File.Delete(toFile); }
                            File.Move(filexml.filename, toFile);
                        }
                    }
                    // A passing check-in file goes to Checkin; the filter list plays no part for
                    // this type.
                    if (filexml.filetypeid == 1)
                    {
                        var toFile = Path.Combine(this.direCheckin, Path.GetFileName(filexml.filename));
                        if (File.Exists(toFile)) { File.Delete(toFile); }
                        File.Move(filexml.filename, toFile);
                    }
                }
                else
                {
                    // Any file with at least one failed record goes to Loi, whatever its type and
                    // filter status.
                    var toFile = Path.Combine(this.directError, Path.GetFileName(filexml.filename));
                    if (File.Exists(toFile)) { File.Delete(toFile); }
                    File.Move(filexml.filename, Path.Combine(this.directError, Path.GetFileName(filexml.filename)));
                }
            }
            // Manual runs end with a Done message and a workbook of checkxml laid out like
            // CommandExportToday's, plus remember and filler columns. Timer runs pass false and
            // skip all of this.
            if (exportExcel)
            {
                MessageBox.Show("Done");
                XSSFWorkbook hssfworkbook = new XSSFWorkbook();
                ISheet sheet = hssfworkbook.CreateSheet();
                IRow first_row = sheet.CreateRow(4);
                String[] ROW = new String[] { "CheckID",
                        "patientrecordid",
                        "checkedxmldate",
                        "conditionxmlid",
                        "conditionxmlerror",
                        "checkedxmlnotification",
                        "remember",
                        "filler"};
                for (var i = 0; i < ROW.Length; ++i)
                {
                    first_row.CreateCell(i + 1).SetCellValue(ROW[i]);
                }
                Int32 startrowindex = 5;
                foreach (tb_checkedxml iv in checkxml)
                {
                    var second_row = sheet.CreateRow(startrowindex);
                    Object[] objects = { iv.checkedxmlid,
                            iv.patientrecordid,
                            iv.checkedxmldate.ToString("dd/MM/yyyy HH:mm"),
                            iv.conditionxmlid,
                            iv.conditionxmlerror,
                            iv.checkedxmlnotification,
                    iv.remember,
                iv.infiller};
                    for (var i = 0; i < objects.Length; ++i)
                    {
                        Excel.setCellValue(second_row.CreateCell(i + 1), objects[i]);
                    }
                    startrowindex++;
                }
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "Excel file (*.xlsx)|*.xlsx";
                if (sfd.ShowDialog().Value)
                {
                    FileStream sw = new FileStream(sfd.FileName, FileMode.Create, FileAccess.Write);
                    hssfworkbook.Write(sw, false);
                    sw.Close();
                    Process.Start(sfd.FileName);
                }
            }
        }
        /// <summary>
        /// Fetches complete records for the selected department and date range from the web API,
        /// checks each one against ConditionEhcs, and exports the failures. Nothing is moved or
        /// stored in the database; failures are kept only in checkxmlehc and its checkehc copy.
        /// </summary>
        private void doCheckEhc()
        {
            // sec is the Crc16Ccitt text of the department id followed directly by datefrom and
            // dateto, with no separators. Department 5 gives 5 followed by the two 12-digit
            // stamps. The same three values are sent again in the query string.
            String sec = Crypt.Crc16Ccitt($"{this.department.departmentid}{this.datefrom}{this.dateto}");
            this.checkxmlehc = new ConcurrentBag<tb_checkedxml>();
            this.slthehc = new ConcurrentBag<string>();
            this.soluongthuchien = 0;
            RestClient client = new RestClient();
            // RestRequest defaults to GET. The full URL is passed in because the client is built
            // without a base address.
            RestRequest request = new RestRequest($"{ApplicationConfigs.getApplicationConfig("Api115")}/xmlfull?khoa={department.departmentid}&datefrom={this.datefrom}&dateto={this.dateto}&sec={sec}");
            MessageBox.Show($"Kiểm tra khoa [{department.departmentid}]-{department.departmentname}");
            RestResponse response = client.Execute(request);
            // A null body shows the request URL and returns after setting Idle; the caller's
            // finally then sets Idle again.
            if (response.Content == null)
            {
                MessageBox.Show($"Content null {ApplicationConfigs.getApplicationConfig("Api115")}/xmlfull?khoa={department.departmentid}&datefrom={this.datefrom}&dateto={this.dateto}&sec={sec}");
                this.State = StateEnum.Idle;
                return;
            }
            // Newtonsoft parses the body as an array of xmlfull, and its length becomes the
            // progress total.
            var xml = JsonConvert.DeserializeObject<xmlfull[]>(response.Content);
            this.soluongtong = xml.Length;
            this.soluongthuchien = 0;
            Parallel.ForEach(xml, xmlfull =>
            {
                //Xử lý hồ sơ
                insertHoso _xmlbhyt = new insertHoso();
                // Only the first xml1 element is used, and xml7 is fed only when its array is not
                // empty. The xml2, xml3 and xml9 arrays are wrapped in their container types, so
                // the same insertHoso methods that take parsed package documents can take them.
                _xmlbhyt.xml1(xmlfull.xml1[0]);
                _xmlbhyt.xml2(new CHITIEU_CHITIET_THUOC() { DSACH_CHI_TIET_THUOC = xmlfull.xml2 });
                _xmlbhyt.xml3(new CHITIEU_CHITIET_DVKT_VTYT() { DSACH_CHI_TIET_DVKT = xmlfull.xml3 });
                if (xmlfull.xml7.Length != 0)
                {
                    _xmlbhyt.xml7(xmlfull.xml7[0]);
                }
                _xmlbhyt.xml9(new CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINH() { DSACH_GIAYCHUNGSINH = xmlfull.xml9 });
                foreach (tb_conditionxml _conditionxml in this.ConditionEhcs)
                {
                    // Unlike doTheard, a new algorithmic is built for every rule of every record.
                    algorithmic _algorithmic = new algorithmic(_xmlbhyt);
                    if (!_algorithmic.execute(_conditionxml.conditionxmlvalue, out string outerror, out String outputLog, _xmlbhyt.patientrecordid, out bool remember))
                    {
                        // These rows are never inserted, and checkedxmlid and checkedxmldate are
                        // not assigned here. infiller is true when probj is exactly the string 1
                        // and is exported under the Bảo hiểm header.
                        var tb_checkedxml1 = new tb_checkedxml()
                        {
                            remember = outputLog.Trim(),
                            conditionxmlid = _conditionxml.conditionxmlid,
                            conditionxmlvalue = _conditionxml.conditionxmlvalue,
                            conditionxmlerror = _conditionxml.conditionxmlerror,
                            patientrecordid = _xmlbhyt.patientrecordid,
                            infiller = _xmlbhyt.probj=="1",
                            checkedxmlnotification = outerror.Trim(),
                        };
                        this.checkxmlehc.Add(tb_checkedxml1);
                    }
                }
                // One placeholder is added per finished record; its Count gives a progress number
                // that is safe to read across workers.
                this.slthehc.Add("");
                this.soluongthuchien = this.slthehc.Count;
            });
            // The observable copy is built once, after the parallel loop, so the bound list is
            // replaced in a single assignment.
            this.checkehc = new ObservableCollection<tb_checkedxml>(this.checkxmlehc);
            MessageBox.Show("Done");
            // Same layout as doTheard's export, with memory and Bảo hiểm as the last two headers.
            // It always runs, and the save dialog decides whether anything is written; after
            // saving, the file is opened with Process.Start.
            XSSFWorkbook hssfworkbook = new XSSFWorkbook();
            ISheet sheet = hssfworkbook.CreateSheet();
            IRow first_row = sheet.CreateRow(4);
            String[] ROW = new String[] { "CheckID",
                        "patientrecordid",
                        "checkedxmldate",
                        "conditionxmlid",
                        "conditionxmlerror",
                        "checkedxmlnotification",
                        "memory",
                        "Bảo hiểm"};
            for (var i = 0; i < ROW.Length; ++i)
            {
                first_row.CreateCell(i + 1).SetCellValue(ROW[i]);
            }
            Int32 startrowindex = 5;
            foreach (tb_checkedxml iv in checkxmlehc)
            {
                var second_row = sheet.CreateRow(startrowindex);
                Object[] objects = { iv.checkedxmlid,
                            iv.patientrecordid,
                            iv.checkedxmldate.ToString("dd/MM/yyyy HH:mm"),
                            iv.conditionxmlid,
                            iv.conditionxmlerror,
                            iv.checkedxmlnotification,
                    iv.remember,
                iv.infiller};
                for (var i = 0; i < objects.Length; ++i)
                {
                    Excel.setCellValue(second_row.CreateCell(i + 1), objects[i]);
                }
                startrowindex++;
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Excel file (*.xlsx)|*.xlsx";
            if (sfd.ShowDialog().Value)
            {
                FileStream sw = new FileStream(sfd.FileName, FileMode.Create, FileAccess.Write);
                hssfworkbook.Write(sw, false);
                sw.Close();
                Process.Start(sfd.FileName);
            }
        }
    }
}
