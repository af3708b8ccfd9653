/*
 * Drives the main window through TheProgram: each test starts the program, presses one
 * MainWindowController command and then reads the database, the XML folder, the exported sheet and
 * MessageBox.Shown. Claim files come from tests/data, inputs for imports are queued with Workbook,
 * save paths with Answer and folder choices through FolderBrowserDialog.Answers. Rules are added
 * with TestSetup.AddRule before Start, because the start is what loads them into the controller.
 * config.txt sits in the working folder and outlives a test, which is why the failing-load test
 * copies the shipped one back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Xml.Linq;
using Dapper;
using NPOI.SS.UserModel;
using Xunit;

namespace XMLBHYT.Tests
{
    /// <summary>
    /// The jobs of the main window, each through its button on the program started as App starts
    /// it, against PostgreSQL and the stand-in server that the test command starts.
    /// </summary>
    public sealed class ProgramTests : IDisposable
    {
        /// <summary>
        /// One program per test instance; xUnit calls Dispose after each test.
        /// </summary>
        readonly TheProgram program = new TheProgram();

        public void Dispose() => program.Dispose();

        MainWindowController Controller => program.Controller;

        /// <summary>
        /// A claim file of tests/data written into the XML folder as name, after change.
        /// </summary>
        void Claim(string name, Action<XDocument> change = null)
        {
            // Loads the two-record claim file; change edits it before it is saved.
            XDocument document = XDocument.Load(TestSetup.Data("giamdinh.xml"));
            change?.Invoke(document);
            document.Save(Path.Combine(program.Xml, name));
        }

        /// <summary>
        /// Leaves the claim file only its first record, HS0001, which the rules of these tests pass.
        /// </summary>
        static void FirstRecordOnly(XDocument document) => document.Descendants("HOSO").Last().Remove();

        /// <summary>
        /// Reads one number; the run test notes the highest ids with it so that only rows added by
        /// the run are compared.
        /// </summary>
        static long Max(string sql)
        {
            using var db = dcxml.Connect();
            return db.QuerySingle<long>(sql);
        }

        /// <summary>
        /// The rows of an exported sheet from row 5 on, each as the texts of its cells 1 to 8.
        /// </summary>
        static List<string[]> Results(string fileName)
        {
            ISheet sheet = TestSetup.Read(fileName);
            // Range(5, LastRowNum - 4) covers rows 5 to LastRowNum, e.g. 5, 6, 7 when LastRowNum
            // is 7; a missing cell becomes an empty text so x[0] always stands for cell 1.
            return Enumerable.Range(5, sheet.LastRowNum - 4).Select(r => Enumerable.Range(1, 8).Select(i => sheet.GetRow(r).GetCell(i)?.ToString() ?? "").ToArray()).ToList();
        }

        [Fact]
        public void AGoodLoginLoadsDepartmentsRulesAndCatalogues()
        {
            // A type 2 rule that always holds; the login must put it in ConditionHosos and leave
            // ConditionCheckins empty.
            tb_conditionxml rule = TestSetup.AddRule(2, "1 1 ==", "Luôn đúng");
            // Resetting the department codes lets the test see the login load exactly K01 into
            // insertHoso.makhoas.
            tb_makhoa.delete();
            tb_makhoa.inser("K01");
            program.Start();
            Assert.False(program.ShutDown);
            // The list opens with the all-departments entry before the departments from the
            // database.
            Assert.Equal(new[] { "Tất cả", "Khoa Nội", "Khoa Ngoại" }, Controller.departments.Select(x => x.departmentname));
            Assert.Equal(rule.conditionxmlid, Controller.ConditionHosos.Single().conditionxmlid);
            Assert.Empty(Controller.ConditionCheckins);
            Assert.Equal(new[] { "K01" }, insertHoso.makhoas);
            Assert.Equal("Trần Thị Bình", Application.Current.Properties["hovaten"]);
            // The start also creates the Checkin subfolder of the XML folder.
            Assert.True(Directory.Exists(Path.Combine(program.Xml, "Checkin")));
            // No key: the key check leaves the facility code unset.
            Assert.Null(Controller.macoso);
        }

        [Fact]
        public void AWrongPasswordShowsItsMessageAndShutsTheProgramDown()
        {
            program.Start(password: "matkhau124");
            Assert.Contains("Sai mã nhân viên hoặc mật khẩu", MessageBox.Shown);
            Assert.True(program.ShutDown);
        }

        [Fact]
        public void AnotherVersionOnTheServerEndsTheStartBeforeTheLogin()
        {
            // A local listener answers every request with one version text, so the start finds a
            // version other than its own.
            using var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:5116/");
            server.Start();
            Task.Run(() =>
            {
                byte[] version = Encoding.UTF8.GetBytes("{\"ver\": \"1.0.0.251001\"}");
                // Serves until the listener is disposed at the end of the test.
                while (server.IsListening)
                {
                    HttpListenerContext context = server.GetContext();
                    context.Response.OutputStream.Write(version);
                    context.Response.Close();
                }
            });
            // Api115 must point at the listener before Start reads the settings.
            program.Configure("Api115", "http://127.0.0.1:5116");
            program.Start(loads: false);
            Assert.Contains("Cập nhật bản mới", MessageBox.Shown);
            Assert.True(program.ShutDown);
            // The version check ends the start before the login window appears.
            Assert.False(program.LoginShown);
        }

        [Fact]
        public void AFailingLoadAtTheStartShowsItsError()
        {
            // A database name that does not exist makes the load fail with an error quoting that
            // name.
            program.Configure("Database", "absent");
            program.Start();
            // The error arrives after Start returns, so the list of messages is polled for up to
            // ten seconds.
            Assert.True(SpinWait.SpinUntil(() => MessageBox.Shown.Any(x => x.Contains("\"absent\" does not exist")), TimeSpan.FromSeconds(10)));
            // Back to the shipped settings for the tests that follow.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "config.txt"), "config.txt", true);
            program.Start();
        }

        [Fact]
        public void TheChosenFolderIsSavedAndTheNextStartWorksThere()
        {
            program.Start();
            string chosen = Directory.CreateDirectory(Path.Combine(program.Folder, "chosen")).FullName;
            // The next folder dialog returns this path.
            FolderBrowserDialog.Answers.Enqueue(chosen);
            program.Press(Controller.CommandGetDirect);
            // Saving writes config.txt as LZMA text that holds the chosen folder under Direct.
            program.Press(Controller.CommandSaveConfig);
            Assert.Contains("Saved", MessageBox.Shown);
            Assert.Contains($"\"Direct\":\"{chosen}\"", CompressString.LZMADecompress(File.ReadAllText("config.txt")));
            // A new start reads the saved folder and creates its Out subfolder.
            program.Start();
            Assert.Equal(chosen, Controller.direct);
            Assert.True(Directory.Exists(Path.Combine(chosen, "Out")));
        }

        [Fact]
        public void CheckXmlBhytStoresChecksMovesAndExportsEachFile()
        {
            // Two type 2 rules on the claim summary and one type 1 rule on the registration place
            // of a check-in file.
            tb_conditionxml total = TestSetup.AddRule(2, "num(xml1tonghopt_tongchi_bv) 0 >", "Tổng chi bằng 0");
            tb_conditionxml card = TestSetup.AddRule(2, ServerTests.CheckThe, "Thẻ không hợp lệ");
            tb_conditionxml dkbd = TestSetup.AddRule(1, "xml0checkinma_dkbd ars(40021) in", "Nơi đăng ký ngoài danh sách");
            program.Start();
            // The one-code workbook becomes the filter, which AddFilter echoes into notifiOut.
            program.Workbook(0, new[] { "Mã liên kết" }, new object[] { "HS0001" });
            program.Press(Controller.CommandAddFilter);
            Assert.Equal("HS0001", Controller.notifiOut);

            // Five inputs: the full claim, a copy holding only HS0001, a check-in file, the same
            // check-in with another registration place, and a cut file.
            Claim("giamdinh.xml");
            Claim("hs0001.xml", FirstRecordOnly);
            File.Copy(TestSetup.Data("checkin.xml"), Path.Combine(program.Xml, "checkin.xml"));
            // Registration place 40099 is outside the list of the type 1 rule.
            File.WriteAllText(Path.Combine(program.Xml, "checkin_40099.xml"), File.ReadAllText(TestSetup.Data("checkin.xml")).Replace("<MA_DKBD>40021<", "<MA_DKBD>40099<"));
            // The XML stops after its opening tags and cannot be parsed.
            File.WriteAllText(Path.Combine(program.Xml, "cutoff.xml"), "<GIAMDINHHS><THONGTINHOSO><DANHSACHHOSO>");
            long keyid = Max("SELECT coalesce(max(keyid), 0) FROM xmlkey"), checkedxmlid = Max("SELECT coalesce(max(checkedxmlid), 0) FROM tb_checkedxml");
            // Queues the path that the run asks for when it saves the result sheet, and returns
            // it.
            string excel = program.Answer("ketqua.xlsx");
            program.Press(Controller.CommandExecute);

            Assert.Contains("Số lượng filter: 1", MessageBox.Shown);
            Assert.Contains("Done", MessageBox.Shown);
            using (var db = dcxml.Connect())
            {
                // Only claim records are stored: HS0001 and HS0002 from the full file and HS0001
                // again from the copy.
                Assert.Equal(new[] { "HS0001", "HS0001", "HS0002" }, db.Query<string>("SELECT patientrecordid FROM xmlkey WHERE keyid > @keyid ORDER BY patientrecordid", new { keyid }));
                Assert.Equal(new[] { "HS0001", "HS0001", "HS0002" }, db.Query<string>("SELECT ma_lk FROM xml1tonghop WHERE xlmkeyid > @keyid ORDER BY ma_lk", new { keyid }));
            }
            // One row per failing rule: the rejected check-in under CI0001, HS0002 for the zero
            // total and for the card, and the cut file by name with rule 0; HS0001 passes every
            // rule and adds none.
            var expected = new[] { $"CI0001 {dkbd.conditionxmlid}", $"HS0002 {total.conditionxmlid}", $"HS0002 {card.conditionxmlid}", "cutoff.xml 0" };
            Assert.Equal(expected, tb_checkedxml.selectToday().Where(x => x.checkedxmlid > checkedxmlid).Select(x => $"{x.patientrecordid} {x.conditionxmlid}").OrderBy(x => x, StringComparer.Ordinal));
            // A file with a failure goes to Loi, the file of the filtered record to Filter and a
            // passing check-in to Checkin; the cut file stays where it was.
            Assert.True(File.Exists(Path.Combine(program.Xml, "Loi", "giamdinh.xml")));
            Assert.True(File.Exists(Path.Combine(program.Xml, "Filter", "hs0001.xml")));
            Assert.True(File.Exists(Path.Combine(program.Xml, "Checkin", "checkin.xml")));
            Assert.True(File.Exists(Path.Combine(program.Xml, "Loi", "checkin_40099.xml")));
            Assert.True(File.Exists(Path.Combine(program.Xml, "cutoff.xml")));

            List<string[]> rows = Results(excel);
            Assert.Equal(expected, rows.Select(x => $"{x[1]} {x[3]}").OrderBy(x => x, StringComparer.Ordinal));
            string[] cutoff = rows.Single(x => x[1] == "cutoff.xml");
            // In the sheet the cut file carries the parse message and an empty cell 7.
            Assert.Equal("Can't Parse XML", cutoff[4]);
            Assert.Equal("", cutoff[6]);
        }

        [Fact]
        public void AutoChecksANewFileAtEachTickWithoutAnExcel()
        {
            program.Start();
            // Auto mode is switched on and its timer ticks are then raised by hand.
            program.Press(Controller.CommandTuDong, background: false);
            Claim("hs0001.xml", FirstRecordOnly);
            // A tick while a check runs leaves the file and the state to that check.
            Controller.State = StateEnum.Busy;
            Controller._timer.RaiseTick();
            // Gives a tick that wrongly started a check time to move the file.
            Thread.Sleep(1000);
            Assert.Equal(StateEnum.Busy, Controller.State);
            Assert.True(File.Exists(Path.Combine(program.Xml, "hs0001.xml")));
            Controller.State = StateEnum.Idle;
            // Once Idle, the tick checks the file and the passing file ends in Out.
            program.WaitIdle(Controller._timer.RaiseTick);
            Assert.True(File.Exists(Path.Combine(program.Xml, "Out", "hs0001.xml")));
            // An automatic check shows no Done message and asks for no sheet path.
            Assert.DoesNotContain("Done", MessageBox.Shown);
        }

        [Fact]
        public void ARuleUntickedInTheRuleWindowNoLongerRuns()
        {
            tb_conditionxml rule = TestSetup.AddRule(2, "num(xml1tonghopt_tongchi_bv) 0 >", "Tổng chi bằng 0");
            program.Start();
            // Runs while the rule window is open and unticks the new rule in its list.
            program.InDialog = window => ((ListBox)window.Content).ItemsSource.Cast<tb_conditionxml>().Single(x => x.conditionxmlid == rule.conditionxmlid).conditionxmlenable = false;
            program.Press(Controller.CommandChoseCondition, background: false);
            // With the rule off, no claim rule is loaded, so the full claim passes and moves to
            // Out.
            Assert.Empty(Controller.ConditionHosos);
            Claim("giamdinh.xml");
            program.Answer("ketqua.xlsx");
            program.Press(Controller.CommandExecute);
            Assert.True(File.Exists(Path.Combine(program.Xml, "Out", "giamdinh.xml")));
        }

        [Fact]
        public void FixXmlFillsTheReasonOfAdmissionAndMendsTheBidInfo()
        {
            program.Start();
            Claim("giamdinh.xml");
            // FixXML rewrites the claim file in place.
            program.Press(Controller.CommandFixXML, background: false);
            XDocument written = XDocument.Load(Path.Combine(program.Xml, "giamdinh.xml"));
            // Each NOIDUNGFILE holds one part of a record as Base64 of UTF-8 XML.
            string[] contents = written.Descendants("NOIDUNGFILE").Select(x => Encoding.UTF8.GetString(Convert.FromBase64String(x.Value))).ToArray();
            // After the fix the two summaries carry these reasons of admission, in record order.
            Assert.Equal(new[] { "Ho, sốt", "." }, contents.Where(x => x.Contains("<TONG_HOP")).Select(x => XDocument.Parse(x).Root.Element("LY_DO_VV").Value));
            // Every service and supply part carries this bid info after the fix.
            Assert.All(contents.Where(x => x.Contains("<CHITIEU_CHITIET_DVKT_VTYT")), x => Assert.Contains("<TT_THAU>299/QĐ-SYT;G0;N0;2019</TT_THAU>", x));
        }

        [Fact]
        public void EhcChecksTheRecordsOfTheServerByTheRulesOfType3()
        {
            TestSetup.AddRule(3, "num(xml3dvktso_luongs) 0 >", "Số lượng DVKT bằng 0");
            program.Start();
            // The range is read as dd/MM/yyyy.
            Controller.datefromvalue = "01/12/2024";
            Controller.datetovalue = "31/12/2024";
            string excel = program.Answer("ehc.xlsx");
            program.Press(Controller.CommandCheckEHC);
            Assert.Contains("Kiểm tra khoa [0]-Tất cả", MessageBox.Shown);
            // Only one server record fails the type 3 rule; its row gives the record code, the
            // message, the failing position and TRUE.
            string[] row = Assert.Single(Results(excel));
            Assert.Equal(new[] { "EHC002", "Số lượng DVKT bằng 0", ", 1", "TRUE" }, new[] { row[1], row[4], row[5], row[7] });

            // An impossible day makes the range invalid, which disables the command.
            Controller.datefromvalue = "31/02/2024";
            Assert.False(Controller.CommandCheckEHC.CanExecute(null));
        }

        [Fact]
        public void TodaysResultsAreExportedWithTheResultThatHasNoRecord()
        {
            program.Start();
            Claim("hs0001.xml", FirstRecordOnly);
            // A copy of HS0001 whose first part ends in the middle of its XML.
            Claim("cutxml1.xml", document =>
            {
                FirstRecordOnly(document);
                document.Descendants("NOIDUNGFILE").First().Value = Convert.ToBase64String(Encoding.UTF8.GetBytes("<TONG_HOP><MA_LK>HS0001"));
            });
            string excel = program.Answer("ketqua.xlsx");
            program.Press(Controller.CommandExecute);
            // The broken part gives a row with no record code, the parse message followed by 1 and
            // the file name; hs0001.xml passes and adds no row.
            Assert.Equal(new[] { "", "Can't Parse XML 1", "cutxml1.xml" }, Results(excel).Select(x => new[] { x[1], x[4], x[5] }).Single());
            Assert.True(File.Exists(Path.Combine(program.Xml, "Loi", "cutxml1.xml")));

            excel = program.Answer("homnay.xlsx");
            program.Press(Controller.CommandExportToday);
            // The export of the day keeps the row that has no record code.
            Assert.Contains(Results(excel), x => x[1] == "" && x[4] == "Can't Parse XML 1" && x[5] == "cutxml1.xml");
        }

        [Fact]
        public void EkipRowsSayWhetherTheTeamIsEmptyOrUnreadable()
        {
            program.Start();
            // A team whose only member has UserID 0 counts as empty.
            string empty = "{\"data\":[{\"DM_PTTT_ViTriID\":1,\"DM_PTTT_VaiTroCode\":\"PTV\",\"DM_PTTT_VaiTroName\":\"Phẫu thuật viên\",\"UserID\":0,\"STT\":1,\"ChiTra\":0}]}";
            // Three service rows: an empty team, a team with a member, and a list that is not
            // JSON.
            program.Workbook(0, new[] { "servicedata_ptttid", "patientrecordid", "nguoinhap", "servicedataid", "dm_pttt_phuongphaptext", "listvaitro" },
                new object[] { 1, 101, 5, 1001, "Mổ mở", empty },
                new object[] { 2, 102, 5, 1002, "Mổ nội soi", empty.Replace("\"UserID\":0", "\"UserID\":15") },
                new object[] { 3, 103, 5, 1003, "Mổ mở", "không phải json" });
            string excel = program.Answer("ekip.xlsx");
            program.Press(Controller.CommandExportEkip);
            ISheet sheet = TestSetup.Read(excel);
            // Sorted by the number in cell 1 so the rows follow the three inputs whatever order
            // they were written in.
            var rows = Enumerable.Range(1, 3).Select(sheet.GetRow).OrderBy(x => x.GetCell(1).NumericCellValue).ToArray();
            // Cell 7 is true only for the empty team; cell 8 holds the raw list, or Cant pare when
            // it cannot be read.
            Assert.Equal(new[] { true, false, false }, rows.Select(x => x.GetCell(7).BooleanCellValue));
            Assert.Contains("\"UserID\":15", rows[1].GetCell(8).StringCellValue);
            Assert.Equal("Cant pare", rows[2].GetCell(8).StringCellValue);
        }

        [Fact]
        public async Task EachCatalogueImportStoresTheRowsOfItsWorkbook()
        {
            program.Start();
            program.Workbook(0, new[] { "Tên", "Mã", "Mã QH", "Mã TP" }, new object[] { "Phường Phúc Xá", "00001", "001", "01" }, new object[] { "Phường Trúc Bạch", "00004", "001", "01" });
            program.Press(Controller.CommandUpdateDiachi);
            // Each ward is stored as its own code followed by district and province codes, e.g.
            // 00001 + 001 + 01.
            Assert.Equal(new[] { "0000100101", "0000400101" }, (await tb_diachiquocgia.selectallAsync()).OrderBy(x => x));

            program.Workbook(4, new[] { "Mã", "Tên bệnh", "Hiệu lực" }, new object[] { "A00", "Bệnh tả", "Có" }, new object[] { "A01", "Thương hàn", "Không" }, new object[] { null, "Dòng trống" });
            program.Press(Controller.CommandUpdateICDX);
            Assert.Contains((await tb_icdx.getHLAsync()), x => x.icdxcode == "A00" && x.icdxname == "Bệnh tả");
            // A00, marked Có, is returned by getHLAsync; A01, marked Không, is not.
            Assert.DoesNotContain((await tb_icdx.getHLAsync()), x => x.icdxcode == "A01");

            program.Workbook(4, new[] { "STT", "Mã" }, new object[] { 1, "U50.001" }, new object[] { 2, "U50.002" });
            program.Press(Controller.CommandUpdateYHCT);
            Assert.Contains("U50.002", await tb_benhyhoccotruyen.selectallAsync());

            program.Workbook(0, new[] { "MA" }, new object[] { "K01" }, new object[] { "K19" });
            program.Press(Controller.CommandUpdateMakhoa);
            // The table then holds exactly the two codes of the sheet.
            Assert.Equal(new[] { "K01", "K19" }, (await tb_makhoa.selectallAsync()).OrderBy(x => x));

            program.Workbook(0, new[] { "MA_TUONG_DUONG", "TEN_DVKT_PHEDUYET", "TEN_DVKT_GIA", "PHAN_LOAI_PTTT", "DON_GIA", "TUNGAY", "DENNGAY" },
                new object[] { "01.0001", "Khám Nội", "Khám Nội khoa", "", 38700, 20240101, 0 });
            program.Press(Controller.CommandUpdateDMDVKT);
            // The service key joins code, price-list name and price; the EHC key joins only code
            // and price.
            Assert.Contains("01.0001Khám Nội khoa38700", await tb_danhmucdvkt.selectdvktAsync());
            Assert.Contains("01.000138700", await tb_danhmucdvkt.selectdvktEHCAsync());

            program.Workbook(0, new[] { "MA_THUOC", "MA_HC_AX", "TEN_THUOC_AX", "SO_DANG_KY", "DON_GIA_BH", "TT_THAU" },
                new object[] { "PARA500", "40.17", "Paracetamol 500mg", "VD-1234-20", 550, "G1;N4;2024" });
            program.Press(Controller.CommandUpdateDMThuoc);
            // The drug key joins active-ingredient code, name, bid info and registration number.
            Assert.Contains("40.17Paracetamol 500mgG1;N4;2024VD-1234-20", await tb_danhmucthuoc.selectcheckthuocAsync());

            program.Workbook(0, new[] { "Mã nhóm", "Tên VTYT BV", "Giá BHYT", "Thông tin thầu" }, new object[] { "N03.02.070", "Bơm tiêm 5ml", 900, "G1;N1;2024" });
            program.Press(Controller.CommandUpdateDMVattu);
            Assert.Contains("Done", MessageBox.Shown);
            // The supply key joins group code, hospital name and bid info.
            Assert.Contains("N03.02.070Bơm tiêm 5mlG1;N1;2024", await tb_danhmucvattu.selectcheckvattuAsync());
        }

        [Fact]
        public void TheDeviceIdIsShownAndTheLicenceViewShowsNoKey()
        {
            program.Start();
            program.Press(Controller.CommandGetDeviceID);
            Assert.Contains("STUB-DISK-0001", Controller.notifiOut);
            program.Press(Controller.CommandCheckVaild);
            // Without a key the licence view shows an empty serial and facility code and 0 for the
            // expiry.
            Assert.Contains(MessageBox.Shown, x => x.StartsWith("SerialNo: ;\r\nMã CS: ;\r\nHạn dùng: 0"));
        }

        [Fact]
        public void ATextThatIsNotAKeyIsRefused()
        {
            program.Start();
            string config = File.ReadAllText("config.txt");
            // The key is read from notifiOut; a refused key leaves config.txt as it was.
            Controller.notifiOut = "không phải key";
            program.Press(Controller.CommandRegister);
            Assert.Contains("Lỗi key", MessageBox.Shown);
            Assert.Equal(config, File.ReadAllText("config.txt"));
        }

        [Fact]
        public void TheCrcOfTheTextIsShown()
        {
            program.Start();
            Controller.notifiOut = "123456789";
            // Shows the CRC-16 of notifiOut, the same value Crypt.Crc16Ccitt gives in the
            // algorithmic tests.
            program.Press(Controller.CommandGetX509Store, background: false);
            Assert.Contains("29B1", MessageBox.Shown);
        }
    }
}
