/*
 * Checks the Excel helpers on an in-memory NPOI sheet, then two database helpers: the drug
 * catalogue keys and the temporary cards, which are written and read back through their own table
 * classes.
 */
using System.Threading.Tasks;
using Dapper;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace XMLBHYT.Tests
{
    /// <summary>
    /// The Excel helpers that the imports and exports rest on, and the database side of the portal
    /// window, which needs Firefox and the insurance portal.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so TestSetup.Start runs before every test
        /// here.
        /// </summary>
        public ExportTests() => TestSetup.Start();

        [Fact]
        public void ExcelHelpersReadAndWriteEachKindOfCell()
        {
            ISheet sheet = new XSSFWorkbook().CreateSheet();
            IRow header = sheet.CreateRow(0), row = sheet.CreateRow(1);
            header.CreateCell(0).SetCellValue("Mã");
            header.CreateCell(1).SetCellValue("Giá");
            row.CreateCell(0).SetCellValue("12.5");
            row.CreateCell(1).SetCellValue(38700);
            row.CreateCell(2).SetCellValue(true);
            row.CreateCell(3).SetCellValue("abc");
            // getIndex matches a header by its text and returns -1 when no cell matches.
            Assert.Equal(1, Excel.getIndex(header, "Giá"));
            Assert.Equal(-1, Excel.getIndex(header, "Không có"));
            // getCellString writes numbers with no decimals, keeps string cells as they are and
            // gives an empty text for a boolean or a missing cell.
            Assert.Equal("38700", Excel.getCellString(row, 1));
            Assert.Equal("12.5", Excel.getCellString(row, 0));
            Assert.Equal("", Excel.getCellString(row, 2));
            Assert.Equal("", Excel.getCellString(row, 9));
            // getCellNumber also parses numeric text such as 12.5, and gives 0 for other text or a
            // missing cell.
            Assert.Equal(38700, Excel.getCellNumber(row, 1));
            Assert.Equal(12.5, Excel.getCellNumber(row, 0));
            Assert.Equal(0, Excel.getCellNumber(row, 3));
            Assert.Equal(0, Excel.getCellNumber(row, 9));
            IRow written = sheet.CreateRow(5);
            // setCellValue writes decimal and long as numbers, bool as a boolean cell and any
            // other object as its ToString text, Object here.
            Excel.setCellValue(written.CreateCell(0), 1.5m);
            Excel.setCellValue(written.CreateCell(1), 20241105080000L);
            Excel.setCellValue(written.CreateCell(2), false);
            Excel.setCellValue(written.CreateCell(3), new object());
            Assert.Equal(1.5, written.GetCell(0).NumericCellValue);
            Assert.Equal(20241105080000, written.GetCell(1).NumericCellValue);
            Assert.Equal(CellType.Boolean, written.GetCell(2).CellType);
            Assert.Equal("Object", written.GetCell(3).StringCellValue);
        }

        [Fact]
        public async Task PortalDrugsAreReadBackAsTheKeysOfTheRules()
        {
            tb_dm_thuoc.insert(new tb_dm_thuoc { ma = "PARA500", ma_hc_ax = "40.17", ten_thuoc = "Hapacol", don_vi_tinh = "Viên", ham_luong = "500mg", ma_duong_dung_ax = "1.01", dang_bao_che = "Viên nén", tt_thau = "G1;N4;2024", so_dk_ax = "VD-1234-20" });
            // The key joins active-ingredient code, name, unit, strength, route, form, bid info
            // and registration number with no separator; ma is not part of it.
            Assert.Contains("40.17HapacolViên500mg1.01Viên nénG1;N4;2024VD-1234-20", await tb_dm_thuoc.selectcheckthuocAsync());
        }

        [Fact]
        public void PortalCardsGiveTheLatestIssueTimeAndPreferACitizenId()
        {
            // An empty table makes the maximum 0.
            using (var db = dcxml.Connect()) db.Execute("DELETE FROM tb_thetam;");
            Assert.Equal(0, tb_thetam.getMaxThoiDiemCap());
            Assert.True(tb_thetam.inser(new tb_thetam { ho_ten = "Võ Minh Khang", ma_so_bhxh = "4411223344", ngay_sinh = "02/12/2024", gioi_tinh = "Nam", so_cccd = "", doi_tuong = "Trẻ em", thoi_diem_cap = "06/12/2024 09:00:00", thoi_diem_cap_int = 20241206090000 }));
            Assert.True(tb_thetam.inser(new tb_thetam { ho_ten = "Võ Minh Khang", ma_so_bhxh = "4411223344", ngay_sinh = "02/12/2024", gioi_tinh = "Nam", so_cccd = "044224000111", doi_tuong = "Trẻ em", thoi_diem_cap = "05/12/2024 08:00:00", thoi_diem_cap_int = 20241205080000 }));
            // The later issue time is returned even though it was inserted first.
            Assert.Equal(20241206090000, tb_thetam.getMaxThoiDiemCap());
            // The row with a citizen ID wins over a later one without; an unknown insurance number
            // gives null.
            Assert.Equal("044224000111", tb_thetam.getTheTam("4411223344").so_cccd);
            Assert.Null(tb_thetam.getTheTam("4400000000"));
        }
    }
}
