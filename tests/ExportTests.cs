using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace XMLBHYT.Tests
{
    /// <summary>
    /// The exports and the database side of the portal window, without their dialogs.
    /// </summary>
    public class ExportTests
    {
        public ExportTests() => TestSetup.Start();

        [Fact]
        public void TodaysResultsAreExportedNewestFirst()
        {
            var item = new tb_checkedxml { conditionxmlid = 7, conditionxmlvalue = "1 2 ==", conditionxmlerror = "Lỗi thử", checkedxmlnotification = "Sai", patientrecordid = "EX0001", keyid = 0 };
            long checkedxmlid = tb_checkedxml.insert(item);
            Assert.True(checkedxmlid > 0);
            // As CommandExportToday does.
            var _checkxml = tb_checkedxml.selectToday();
            XSSFWorkbook hssfworkbook = new XSSFWorkbook();
            ISheet sheet = hssfworkbook.CreateSheet();
            Int32 startrowindex = 5;
            foreach (var iv in _checkxml)
            {
                var second_row = sheet.CreateRow(startrowindex);
                Object[] objects = { iv.checkedxmlid, iv.patientrecordid, iv.checkedxmldate.ToString("dd/MM/yyyy HH:mm"), iv.conditionxmlid, iv.conditionxmlerror, iv.checkedxmlnotification };
                for (var i = 0; i < objects.Length; ++i)
                {
                    Excel.setCellValue(second_row.CreateCell(i + 1), objects[i]);
                }
                startrowindex++;
            }
            IRow newest = sheet.GetRow(5);
            Assert.Equal(checkedxmlid, newest.GetCell(1).NumericCellValue);
            Assert.Equal("EX0001", newest.GetCell(2).StringCellValue);
            Assert.StartsWith(DateTime.Now.ToString("dd/MM/yyyy"), newest.GetCell(3).StringCellValue);
            Assert.Equal(7, newest.GetCell(4).NumericCellValue);
            Assert.Equal("Lỗi thử", newest.GetCell(5).StringCellValue);
        }

        [Fact]
        public void EkipRowsSayWhetherTheTeamIsEmptyOrUnreadable()
        {
            string empty = "{\"data\":[{\"DM_PTTT_ViTriID\":1,\"DM_PTTT_VaiTroCode\":\"PTV\",\"DM_PTTT_VaiTroName\":\"Phẫu thuật viên\",\"UserID\":0,\"STT\":1,\"ChiTra\":0}]}";
            ISheet sheet = CatalogueTests.Sheet(0, new[] { "servicedata_ptttid", "patientrecordid", "nguoinhap", "servicedataid", "dm_pttt_phuongphaptext", "listvaitro" },
                new object[] { 1, 101, 5, 1001, "Mổ mở", empty },
                new object[] { 2, 102, 5, 1002, "Mổ nội soi", empty.Replace("\"UserID\":0", "\"UserID\":15") },
                new object[] { 3, 103, 5, 1003, "Mổ mở", "không phải json" });
            // As CommandExportEkip does.
            ConcurrentBag<tb_servicedata_pttt> tb_servicedata_pttts = new ConcurrentBag<tb_servicedata_pttt>();
            IRow first_row = sheet.GetRow(0);
            int SERVICEDATA_PTTTID = Excel.getIndex(first_row, "servicedata_ptttid");
            int LISTVAITRO = Excel.getIndex(first_row, "listvaitro");
            Parallel.For(1, sheet.LastRowNum + 1, rowindex =>
            {
                IRow row = sheet.GetRow(rowindex);
                tb_servicedata_pttt tb_servicedata_pttt = new tb_servicedata_pttt
                {
                    servicedata_ptttid = (Int32)Excel.getCellNumber(row, SERVICEDATA_PTTTID),
                    listvaitro = Excel.getCellString(row, LISTVAITRO)
                };
                try
                {
                    tb_servicedata_pttt.eKip = System.Text.Json.JsonSerializer.Deserialize<EKip>(tb_servicedata_pttt.listvaitro);
                }
                catch
                {
                    tb_servicedata_pttt.eKip = null;
                }
                tb_servicedata_pttts.Add(tb_servicedata_pttt);
            });
            ISheet sheet1 = new XSSFWorkbook().CreateSheet();
            Int32 startrowindex1 = 1;
            foreach (var iv in tb_servicedata_pttts.OrderBy(x => x.servicedata_ptttid))
            {
                var second_row = sheet1.CreateRow(startrowindex1);
                Object[] objects1 = { iv.eKip != null && iv.eKip.data.All(x => x.UserID == 0), iv.eKip == null ? "Cant pare" : System.Text.Json.JsonSerializer.Serialize(iv.eKip) };
                for (var i = 0; i < objects1.Length; ++i)
                {
                    Excel.setCellValue(second_row.CreateCell(i + 7), objects1[i]);
                }
                startrowindex1++;
            }
            Assert.True(sheet1.GetRow(1).GetCell(7).BooleanCellValue);
            Assert.False(sheet1.GetRow(2).GetCell(7).BooleanCellValue);
            Assert.Contains("\"UserID\":15", sheet1.GetRow(2).GetCell(8).StringCellValue);
            Assert.False(sheet1.GetRow(3).GetCell(7).BooleanCellValue);
            Assert.Equal("Cant pare", sheet1.GetRow(3).GetCell(8).StringCellValue);
        }

        [Fact]
        public async Task PortalDrugsAreReadBackAsTheKeysOfTheRules()
        {
            tb_dm_thuoc.insert(new tb_dm_thuoc { ma = "PARA500", ma_hc_ax = "40.17", ten_thuoc = "Hapacol", don_vi_tinh = "Viên", ham_luong = "500mg", ma_duong_dung_ax = "1.01", dang_bao_che = "Viên nén", tt_thau = "G1;N4;2024", so_dk_ax = "VD-1234-20" });
            Assert.Contains("40.17HapacolViên500mg1.01Viên nénG1;N4;2024VD-1234-20", await tb_dm_thuoc.selectcheckthuocAsync());
        }

        [Fact]
        public void PortalCardsGiveTheLatestIssueTimeAndPreferACitizenId()
        {
            using (var db = dcxml.Connect()) db.Execute("DELETE FROM tb_thetam;");
            Assert.Equal(0, tb_thetam.getMaxThoiDiemCap());
            Assert.True(tb_thetam.inser(new tb_thetam { ho_ten = "Võ Minh Khang", ma_so_bhxh = "4411223344", ngay_sinh = "02/12/2024", gioi_tinh = "Nam", so_cccd = "", doi_tuong = "Trẻ em", thoi_diem_cap = "06/12/2024 09:00:00", thoi_diem_cap_int = 20241206090000 }));
            Assert.True(tb_thetam.inser(new tb_thetam { ho_ten = "Võ Minh Khang", ma_so_bhxh = "4411223344", ngay_sinh = "02/12/2024", gioi_tinh = "Nam", so_cccd = "044224000111", doi_tuong = "Trẻ em", thoi_diem_cap = "05/12/2024 08:00:00", thoi_diem_cap_int = 20241205080000 }));
            Assert.Equal(20241206090000, tb_thetam.getMaxThoiDiemCap());
            Assert.Equal("044224000111", tb_thetam.getTheTam("4411223344").so_cccd);
            Assert.Null(tb_thetam.getTheTam("4400000000"));
        }
    }
}
