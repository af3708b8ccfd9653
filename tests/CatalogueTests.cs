using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace XMLBHYT.Tests
{
    /// <summary>
    /// The catalogue imports: a workbook with the command's own header names, read and written as
    /// the command does, then read back through the select that InitialStart uses.
    /// </summary>
    public class CatalogueTests
    {
        public CatalogueTests() => TestSetup.Start();

        /// <summary>
        /// The first sheet of an .xlsx file with the header at headerRow and the rows below it,
        /// opened as the commands open it.
        /// </summary>
        internal static ISheet Sheet(int headerRow, string[] headers, params object[][] rows)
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
            string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var output = File.Create(fileName)) workbook.Write(output, false);
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return new XSSFWorkbook(file).GetSheetAt(0);
            }
        }

        [Fact]
        public async Task Addresses()
        {
            ISheet sheet = Sheet(0, new[] { "Tên", "Mã", "Mã QH", "Mã TP" }, new object[] { "Phường Phúc Xá", "00001", "001", "01" }, new object[] { "Phường Trúc Bạch", "00004", "001", "01" });
            IRow first_row = sheet.GetRow(0);
            int MA_PX = Excel.getIndex(first_row, "Mã");
            int MA_QH = Excel.getIndex(first_row, "Mã QH");
            int MA_TP = Excel.getIndex(first_row, "Mã TP");
            tb_diachiquocgia.delete();
            Parallel.For(1, sheet.LastRowNum + 1, rowindex =>
            {
                IRow row = sheet.GetRow(rowindex);
                tb_diachiquocgia.inser(Excel.getCellString(row, MA_PX) + Excel.getCellString(row, MA_QH) + Excel.getCellString(row, MA_TP));
            });
            Assert.Equal(new[] { "0000100101", "0000400101" }, (await tb_diachiquocgia.selectallAsync()).OrderBy(x => x));
        }

        [Fact]
        public async Task DiseaseCodes()
        {
            string[] headers = { "Mã", "Tên bệnh", "Nhóm bệnh", "Mãn tính", "Bệnh của", "Thường gập", "Bệnh năm", "Không BH", "Ngoài DS", "Chuyên khoa", "Mô tả", "Hiệu lực" };
            ISheet sheet = Sheet(4, headers,
                new object[] { "A00", "Bệnh tả", "A00-A09", "", "", "", "", "", "", "", "", "Có" },
                new object[] { "A01", "Thương hàn", "A00-A09", "", "", "", "", "", "", "", "", "Không" },
                new object[] { null, "Dòng trống" });
            IRow first_row = sheet.GetRow(4);
            int MA = Excel.getIndex(first_row, "Mã");
            int TEN_BENH = Excel.getIndex(first_row, "Tên bệnh ");
            int HIEU_LUC = Excel.getIndex(first_row, "Hiệu lực");
            Parallel.For(5, sheet.LastRowNum + 1, rowindex =>
            {
                IRow row = sheet.GetRow(rowindex);
                tb_icdx tb_icdx = new tb_icdx()
                {
                    icdxcode = Excel.getCellString(row, MA),
                    icdxname = Excel.getCellString(row, TEN_BENH),
                    icdxhieuluc = Excel.getCellString(row, HIEU_LUC)
                };
                if (!String.IsNullOrWhiteSpace(tb_icdx.icdxcode))
                {
                    tb_icdx.insert(tb_icdx);
                }
            });
            var codes = await tb_icdx.getHLAsync();
            Assert.Equal(new[] { "A00" }, codes.Select(x => x.icdxcode).Distinct());
            Assert.All(codes, x => Assert.Equal("Bệnh tả", x.icdxname));
        }

        [Fact]
        public async Task TraditionalMedicineCodes()
        {
            ISheet sheet = Sheet(4, new[] { "STT", "Mã" }, new object[] { 1, "U50.001" }, new object[] { 2, "U50.002" }, new object[] { 3, "U50.001" });
            int MA = Excel.getIndex(sheet.GetRow(4), "Mã");
            Parallel.For(5, sheet.LastRowNum + 1, rowindex => tb_benhyhoccotruyen.inser(Excel.getCellString(sheet.GetRow(rowindex), MA)));
            Assert.Equal(new[] { "U50.001", "U50.002" }, (await tb_benhyhoccotruyen.selectallAsync()).OrderBy(x => x));
        }

        [Fact]
        public async Task DepartmentCodes()
        {
            ISheet sheet = Sheet(0, new[] { "MA" }, new object[] { "K01" }, new object[] { "K19" });
            int MA = Excel.getIndex(sheet.GetRow(0), "MA");
            tb_makhoa.delete();
            Parallel.For(1, sheet.LastRowNum + 1, rowindex => tb_makhoa.inser(Excel.getCellString(sheet.GetRow(rowindex), MA)));
            Assert.Equal(new[] { "K01", "K19" }, (await tb_makhoa.selectallAsync()).OrderBy(x => x));
        }

        [Fact]
        public async Task TechnicalServices()
        {
            ISheet sheet = Sheet(0, new[] { "MA_TUONG_DUONG", "TEN_DVKT_PHEDUYET", "TEN_DVKT_GIA", "PHAN_LOAI_PTTT", "DON_GIA", "TUNGAY", "DENNGAY" },
                new object[] { "01.0001", "Khám Nội", "Khám Nội khoa", "", 38700, 20240101, 0 });
            IRow first_row = sheet.GetRow(0);
            int MA_TUONG_DUONG = Excel.getIndex(first_row, "MA_TUONG_DUONG");
            int TEN_DVKT_PHEDUYET = Excel.getIndex(first_row, "TEN_DVKT_PHEDUYET");
            int TEN_DVKT_GIA = Excel.getIndex(first_row, "TEN_DVKT_GIA");
            int DON_GIA = Excel.getIndex(first_row, "DON_GIA");
            int TUNGAY = Excel.getIndex(first_row, "TUNGAY");
            int DENNGAY = Excel.getIndex(first_row, "DENNGAY");
            Parallel.For(1, sheet.LastRowNum + 1, rowindex =>
            {
                IRow row = sheet.GetRow(rowindex);
                tb_danhmucdvkt.inser(new tb_danhmucdvkt
                {
                    madvkt = Excel.getCellString(row, MA_TUONG_DUONG),
                    tendvkt = Excel.getCellString(row, TEN_DVKT_PHEDUYET),
                    giadvkt = (Int32)(Excel.getCellNumber(row, DON_GIA)),
                    tendvkt_gia = Excel.getCellString(row, TEN_DVKT_GIA),
                    tungay = (Int32)Excel.getCellNumber(row, TUNGAY),
                    denngay = (Int32)Excel.getCellNumber(row, DENNGAY),
                });
            });
            Assert.Contains("01.0001Khám Nội khoa38700", await tb_danhmucdvkt.selectdvktAsync());
            Assert.Contains("01.0001Khám Nội khoa38700", await tb_danhmucdvkt.selectdvktmoiAsync());
            Assert.Contains("01.000138700", await tb_danhmucdvkt.selectdvktEHCAsync());
        }

        [Fact]
        public async Task Drugs()
        {
            string[] headers = { "MA_THUOC", "MA_HC_AX", "TEN_HOAT_CHAT", "TEN_HOAT_CHAT_AX", "TEN_THUOC_AX", "TEN_THUOC", "DON_VI_TINH", "HAM_LUONG", "DUONG_DUNG", "MA_DUONG_DUNG", "DANG_BAO_CHE", "SO_DANG_KY", "DON_GIA", "DON_GIA_BH", "QUY_CACH", "NHA_SX", "NUOC_SX", "NHA_THAU", "TT_THAU", "TU_NGAY", "DEN_NGAY" };
            ISheet sheet = Sheet(0, headers, new object[] { "PARA500", "40.17", "Paracetamol", "Paracetamol", "Paracetamol 500mg", "Hapacol", "Viên", "500mg", "Uống", "1.01", "Viên nén", "VD-1234-20", 550, 550, "Hộp 10 vỉ", "DHG", "Việt Nam", "Công ty A", "G1;N4;2024", 20240101, 20251231 });
            IRow first_row = sheet.GetRow(0);
            int MA_THUOC = Excel.getIndex(first_row, "MA_THUOC");
            int MA_HC_AX = Excel.getIndex(first_row, "MA_HC_AX");
            int TEN_THUOC_AX = Excel.getIndex(first_row, "TEN_THUOC_AX");
            int SO_DANG_KY = Excel.getIndex(first_row, "SO_DANG_KY");
            int DON_GIA_BH = Excel.getIndex(first_row, "DON_GIA_BH");
            int TT_THAU = Excel.getIndex(first_row, "TT_THAU");
            Parallel.For(1, sheet.LastRowNum + 1, rowindex =>
            {
                IRow row = sheet.GetRow(rowindex);
                tb_danhmucthuoc.inser(new tb_danhmucthuoc
                {
                    mathuoc = Excel.getCellString(row, MA_THUOC),
                    sodangky = Excel.getCellString(row, SO_DANG_KY),
                    dongiabh = (Int64)Excel.getCellNumber(row, DON_GIA_BH),
                    ttthau = Excel.getCellString(row, TT_THAU),
                    mahoatchatax = Excel.getCellString(row, MA_HC_AX),
                    tenthuocax = Excel.getCellString(row, TEN_THUOC_AX),
                });
            });
            Assert.Contains("40.17Paracetamol 500mgG1;N4;2024VD-1234-20", await tb_danhmucthuoc.selectcheckthuocAsync());
        }

        [Fact]
        public async Task Supplies()
        {
            string[] headers = { "Mã nhóm", "Tên thương mại", "Quy cách", "Nước SX", "Nhà SX", "ĐVT", "Giá", "Giá BHYT", "Định mức", "Số lượng", "Loại thầu", "Mã Hiệu", "Tỷ lệ", "Quyết định", "Nhà thầu", "Mã nhóm 5937", "Hình thức đấu thầu", "Đơn vị đấu thầu", "Mã VTYT BV", "Tên VTYT BV", "Từ ngày", "Đến ngày", "Thông tin thầu" };
            ISheet sheet = Sheet(0, headers, new object[] { "N03.02.070", "Bơm tiêm 5ml", "Hộp 100 cái", "Việt Nam", "Vinahankook", "Cái", 900, 900, 1, 1000, "", "", "100", "", "", "", "", "", "VT001", "Bơm tiêm 5ml", 20240101, 20251231, "G1;N1;2024" });
            IRow first_row = sheet.GetRow(0);
            int manhom = Excel.getIndex(first_row, "Mã nhóm");
            int giabhyt = Excel.getIndex(first_row, "Giá BHYT");
            int tenvtytbv = Excel.getIndex(first_row, "Tên VTYT BV");
            int ttthau = Excel.getIndex(first_row, "Thông tin thầu");
            Parallel.For(1, sheet.LastRowNum + 1, rowindex =>
            {
                IRow row = sheet.GetRow(rowindex);
                tb_danhmucvattu.inser(new tb_danhmucvattu()
                {
                    manhom = Excel.getCellString(row, manhom),
                    giabhyt = Excel.getCellNumber(row, giabhyt),
                    tenvtytbv = Excel.getCellString(row, tenvtytbv),
                    ttthau = Excel.getCellString(row, ttthau),
                });
            });
            Assert.Contains("N03.02.070Bơm tiêm 5mlG1;N1;2024", await tb_danhmucvattu.selectcheckvattuAsync());
        }

        [Fact]
        public void ExcelHelpersReadAndWriteEachKindOfCell()
        {
            ISheet sheet = Sheet(0, new[] { "Mã", "Giá" }, new object[] { "12.5", 38700, true, "abc" });
            IRow header = sheet.GetRow(0), row = sheet.GetRow(1);
            Assert.Equal(1, Excel.getIndex(header, "Giá"));
            Assert.Equal(-1, Excel.getIndex(header, "Không có"));
            Assert.Equal("38700", Excel.getCellString(row, 1));
            Assert.Equal("12.5", Excel.getCellString(row, 0));
            Assert.Equal("", Excel.getCellString(row, 2));
            Assert.Equal("", Excel.getCellString(row, 9));
            Assert.Equal(38700, Excel.getCellNumber(row, 1));
            Assert.Equal(12.5, Excel.getCellNumber(row, 0));
            Assert.Equal(0, Excel.getCellNumber(row, 3));
            Assert.Equal(0, Excel.getCellNumber(row, 9));
            IRow written = sheet.CreateRow(5);
            Excel.setCellValue(written.CreateCell(0), 1.5m);
            Excel.setCellValue(written.CreateCell(1), 20241105080000L);
            Excel.setCellValue(written.CreateCell(2), false);
            Excel.setCellValue(written.CreateCell(3), new object());
            Assert.Equal(1.5, written.GetCell(0).NumericCellValue);
            Assert.Equal(20241105080000, written.GetCell(1).NumericCellValue);
            Assert.Equal(CellType.Boolean, written.GetCell(2).CellType);
            Assert.Equal("Object", written.GetCell(3).StringCellValue);
        }
    }
}
