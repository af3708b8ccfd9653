/*
 * Runs the checkthe and checkthegcs rule operators and the BHXH client against the gateway named
 * by the Egw application property. CheckThe lists the operands checkthe takes from one summary
 * row, and Card builds a summary whose defaults pass, with one field changed per failing case. A
 * failure gives a notice naming the field, the record's value and the gateway's, and a gateway
 * that cannot be reached gives code -1. Temporary TE cards and birth certificates are checked
 * against rows stored in tb_thetam.
 */
using System;
using System.Windows;
using Xunit;
using XMLBHYT.Check;

namespace XMLBHYT.Tests
{
    /// <summary>
    /// The branches of the card check against the insurance gateway, against the stand-in of
    /// stubs/Servers that the test command starts.
    /// </summary>
    public class ServerTests
    {
        /// <summary>
        /// Pushed in this order: card number, name, birth time, sex as a number, card number again,
        /// registration place, validity start and end, area, 100, admission and discharge times as
        /// numbers, and the text 44.
        /// </summary>
        internal const string CheckThe = "xml1tonghopma_the_bhyt xml1tonghopho_ten xml1tonghopngay_sinh num(xml1tonghopgioi_tinh) xml1tonghopma_the_bhyt xml1tonghopma_dkbd xml1tonghopgt_the_tu xml1tonghopgt_the_den xml1tonghopma_khuvuc 100 num(xml1tonghopngay_vao) num(xml1tonghopngay_ra) str(44) checkthe";

        public ServerTests()
        {
            // xUnit runs this before each test.
            TestSetup.Start();
            // As the login does.
            Application.Current.Properties["hovaten"] = "Trần Thị Bình";
            Application.Current.Properties["cmnd_number"] = "040190000123";
        }

        /// <summary>
        /// The defaults give a card the gateway accepts; each optional argument changes one field
        /// to cause one failure.
        /// </summary>
        static TONG_HOP Card(string ma_the = "HC4404012345678", string ho_ten = "Nguyễn Văn An", string gt_the_den = "20241231", string ngay_vao = "202412010800") => new TONG_HOP
        {
            MA_LK = "BH0001", MA_THE_BHYT = ma_the, HO_TEN = ho_ten, NGAY_SINH = "198006150000", GIOI_TINH = "1", MA_DKBD = "40021",
            GT_THE_TU = "20240101", GT_THE_DEN = gt_the_den, NGAY_VAO = ngay_vao, NGAY_RA = "202412021000",
        };

        /// <summary>
        /// Builds a record holding only this summary and runs the rule under the record's own link
        /// code.
        /// </summary>
        static bool Check(TONG_HOP tonghop, string rule, out string notifi)
        {
            insertHoso hoso = new insertHoso();
            hoso.xml1(tonghop);
            return new algorithmic(hoso).execute(rule, out notifi, out _, hoso.patientrecordid, out _);
        }

        [Fact]
        public void ACardThatTheGatewayHoldsPassesTheCheckthe()
        {
            Assert.True(Check(Card(), CheckThe, out string notifi));
            // A valid card gives gateway code 000 with its note.
            Assert.Equal("maKetQua: 000, ghi chú: Thẻ hợp lệ; ", notifi);
            // 130: the card of a newborn, valid from the birth to the discharge day.
            var newborn = new TONG_HOP
            {
                MA_LK = "TE0002", MA_THE_BHYT = "TE1444400001111", HO_TEN = "Lê Văn Nam", NGAY_SINH = "202411050000", GIOI_TINH = "1", MA_DKBD = "40021",
                GT_THE_TU = "20241105", GT_THE_DEN = "20241110", NGAY_VAO = "202411050800", NGAY_RA = "202411100900",
            };
            // notifi is passed as the assertion message so that a failure shows its reason.
            Assert.True(Check(newborn, CheckThe, out notifi), notifi);
        }

        [Fact]
        public void ACardWhoseNameDatesOrStayDifferOrThatIsUnknownOrUncheckedFails()
        {
            Assert.False(Check(Card(ho_ten: "Nguyễn Văn Anh"), CheckThe, out string notifi));
            // A one-letter change in the name is reported with both names.
            Assert.StartsWith("Sai họ tên XML: Nguyễn Văn Anh, Thẻ: Nguyễn Văn An; ", notifi);
            Assert.False(Check(Card(gt_the_den: "20251231"), CheckThe, out notifi));
            // The validity end is compared with the gateway's and shown in its dd/MM/yyyy form.
            Assert.StartsWith("Sai giá trị thẻ đến XML: 20251231, Thẻ: 31/12/2024; ", notifi);
            Assert.False(Check(Card(ngay_vao: "202411030800"), CheckThe, out notifi));
            // An admission inside another stay recorded by the gateway is reported as overlapping
            // treatment.
            Assert.StartsWith("Trùng thời gian điều trị XML: 202411030800, Cổng: Ngày vào 202411010800 - Ngày ra 202411051000; ", notifi);
            Assert.False(Check(Card(ma_the: "HC4404000000000"), CheckThe, out notifi));
            // An unknown card gives the gateway's 010 code.
            Assert.Equal("maKetQua: 010, ghi chú: Mã thẻ không đúng; ", notifi);
            object egw = Application.Current.Properties["Egw"];
            // No service listens at this port; the finally block restores Egw so later tests reach
            // the gateway again.
            Application.Current.Properties["Egw"] = "http://127.0.0.1:9";
            try
            {
                Assert.False(Check(Card(), CheckThe, out notifi));
                Assert.Equal("maKetQua: -1, ghi chú: Không kiểm tra được thẻ; ", notifi);
            }
            finally
            {
                Application.Current.Properties["Egw"] = egw;
            }
        }

        [Fact]
        public void AStaleTokenIsRenewedAndARefusedAccountChecksNoCard()
        {
            var bh = new BHXH("USERNAME", "PASSWORD", "Trần Thị Bình", "040190000123");
            // Creating the client logs in; 200 means a token was granted.
            Assert.Equal("200", bh.token.maKetQua);
            // A stale access token makes checkThe log in again and still return the card.
            bh.token.APIKey.access_token = "stale";
            CL_KQNhanLichSuKCB2024 kq = bh.checkThe(new CL_Thongtinthe { maThe = "HC4404012345678" });
            Assert.Equal("000", kq.maKetQua);
            Assert.Equal("31/12/2024", kq.gtTheDen);
            Assert.NotEqual("stale", bh.token.APIKey.access_token);
            // A refused account gets no token: the card is reported unchecked.
            Assert.Equal("-1", new BHXH("", "", "Trần Thị Bình", "040190000123").checkThe(new CL_Thongtinthe { maThe = "HC4404012345678" }).maKetQua);
        }

        [Fact]
        public void TemporaryCardsAreCheckedAgainstTheStoredCards()
        {
            // Stores the temporary card matched by the TE card below, whose number ends with this
            // insurance number; sex is stored as text while the record uses 2.
            tb_thetam.inser(new tb_thetam { ho_ten = "Lê Thị Mai", ma_so_bhxh = "4499887766", ngay_sinh = "05/11/2024", gioi_tinh = "Nữ", so_cccd = "040190000555", nguoi_giam_ho = "Lê Văn Hùng", doi_tuong = "Trẻ em" });
            var temporary = new TONG_HOP
            {
                MA_LK = "TE0001", MA_THE_BHYT = "TE1444499887766", HO_TEN = "Lê Thị Mai", NGAY_SINH = "202411050000", GIOI_TINH = "2", MA_DKBD = "44000",
                GT_THE_TU = "20241105", GT_THE_DEN = "20241110", NGAY_VAO = "202411050800", NGAY_RA = "202411100900",
            };
            Assert.True(Check(temporary, CheckThe, out string notifi), notifi);
            temporary.GIOI_TINH = "1";
            // Sex 1 against the stored card fails with both values.
            Assert.False(Check(temporary, CheckThe, out notifi));
            Assert.Equal("Thẻ tạm sai giới tính: 1, cổng: 2; ", notifi);
            temporary.MA_THE_BHYT = "TE1440000000000";
            // A TE number whose insurance number is not stored is reported as not found.
            Assert.False(Check(temporary, CheckThe, out notifi));
            Assert.Equal("Không tìm thấy thông tin thẻ tạm TE1440000000000; ", notifi);

            // checkthegcs takes the carer's name and citizen ID, the text 44, then the temporary
            // card numbers, names, sexes and birth times of the children.
            const string CheckGcs = "xml9giaychungsinhho_ten_nnds xml9giaychungsinhso_cccd_nnds str(44) xml9giaychungsinhma_the_tams xml9giaychungsinhho_ten_cons xml9giaychungsinhgioi_tinh_cons xml9giaychungsinhngay_sinh_cons checkthegcs";
            var giaychungsinh = new CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINHDU_LIEU_GIAY_CHUNG_SINH { MA_LK = "TE0001", HO_TEN_NND = "Lê Văn Hùng", SO_CCCD_NND = "040190000555", MA_THE_TAM = "TE1444499887766", HO_TEN_CON = "Lê Thị Mai", GIOI_TINH_CON = "2", NGAY_SINH_CON = "202411050630" };
            insertHoso hoso = new insertHoso();
            hoso.xml9(new CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINH { DSACH_GIAYCHUNGSINH = new[] { giaychungsinh } });
            Assert.True(new algorithmic(hoso).execute(CheckGcs, out notifi, out _, "TE0001", out _), notifi);
            // A carer ID that differs from the stored one in its last digit fails with both
            // values.
            giaychungsinh.SO_CCCD_NND = "040190000556";
            hoso.xml9(new CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINH { DSACH_GIAYCHUNGSINH = new[] { giaychungsinh } });
            Assert.False(new algorithmic(hoso).execute(CheckGcs, out notifi, out _, "TE0001", out _));
            Assert.Equal("GCS sai cccd người nuôi dưỡng: 040190000556, cổng: 040190000555; ", notifi);
        }
    }
}
