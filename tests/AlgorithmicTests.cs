/*
 * Runs rules of the algorithmic engine against a fixed record and checks the Resources helpers for
 * dates, CRC and accent stripping. A rule is postfix text: operands such as num(...), str(...),
 * arn(...) and field names are pushed, then operators such as ==, in, reg, && and break consume
 * them. execute returns the outcome and fills a notice naming what failed. Every Run creates a new
 * algorithmic over the same static record, so these tests need rules to leave a record unchanged,
 * and ARuleLeavesTheRecordAsItWas checks that on a copy of its own.
 */
using System;
using Xunit;
using XMLBHYT.Resources;

namespace XMLBHYT.Tests
{
    /// <summary>
    /// The branches of the rule engine that the checks rest on, and the helpers of Resources.
    /// </summary>
    public class AlgorithmicTests
    {
        /// <summary>
        /// Built once and shared by every Run; xml1 loads the summary and xml2 the drug list, both
        /// under link code HS0001.
        /// </summary>
        static readonly insertHoso hoso = Record();

        static insertHoso Record()
        {
            var record = new insertHoso();
            record.xml1(new TONG_HOP { MA_LK = "HS0001", MA_THE_BHYT = "HC4404012345678", MA_DKBD = "40021", T_TONGCHI_BV = "49700" });
            // The two drug rows give the array fields xml2thuocso_luongs (10, 14) and
            // xml2thuocma_thuocs (40.17, 40.28).
            record.xml2(new CHITIEU_CHITIET_THUOC
            {
                DSACH_CHI_TIET_THUOC = new[]
                {
                    new DSACH_CHI_TIET_THUOC { MA_LK = "HS0001", MA_THUOC = "40.17", SO_LUONG = "10" },
                    new DSACH_CHI_TIET_THUOC { MA_LK = "HS0001", MA_THUOC = "40.28", SO_LUONG = "14" },
                }
            });
            return record;
        }

        /// <summary>
        /// Uses the record's own patientrecordid as the key and discards the two other outputs.
        /// </summary>
        static bool Run(string rule, out string notifi) => new algorithmic(hoso).execute(rule, out notifi, out _, hoso.patientrecordid, out _);

        static bool Run(string rule) => Run(rule, out _);

        [Fact]
        public void ComparisonsOnNumbersAndArrays()
        {
            Assert.True(Run("num(xml1tonghopt_tongchi_bv) 49700 =="));
            Assert.False(Run("num(xml1tonghopt_tongchi_bv) 50000 >="));
            Assert.True(Run("num(xml1tonghopt_tongchi_bv) 49700 <="));
            // With an array operand the comparison runs on each element: 10 and 14 are both below
            // 20.
            Assert.True(Run("num(xml2thuocso_luongs) 20 <"));
            // Each element that fails is named by its 1-based position.
            Assert.False(Run("num(xml2thuocso_luongs) 12 >", out string notifi));
            // 10 > 12 fails and 14 > 12 holds, so only position 1 is listed, after a comma and a
            // space.
            Assert.Equal(", 1", notifi);
            // arn builds a numeric array compared position by position: 14 against 15 fails at
            // position 2.
            Assert.True(Run("num(xml2thuocso_luongs) arn(10,14) =="));
            Assert.False(Run("num(xml2thuocso_luongs) arn(10,15) ==", out notifi));
            Assert.Equal(", 2", notifi);
            // An empty field counts as 0.
            Assert.False(Run("num(xml1tonghopt_bntt) 0 >"));
        }

        [Fact]
        public void EqualityLogicMembershipAndPatterns()
        {
            Assert.True(Run("xml1tonghopma_the_bhyt str(HC4404012345678) =="));
            Assert.False(Run("xml1tonghopma_the_bhyt str(GD4404012345678) =="));
            // && and || take the two comparison results pushed before them, false and true here.
            Assert.False(Run("1 1 == 1 2 == &&"));
            Assert.True(Run("1 1 == 1 2 == ||"));
            Assert.True(Run("xml1tonghopma_dkbd ars(40021;40022) in"));
            Assert.False(Run("xml1tonghopma_dkbd ars(40022) in", out string notifi));
            // A failing in puts the value first, then the not-in-catalogue text.
            Assert.Contains("40021 - không tồn tại trong danh mục", notifi);
            Assert.True(Run("xml2thuocma_thuocs str(^40\\.) reg"));
            Assert.False(Run("xml2thuocma_thuocs str(^40\\.1) reg", out notifi));
            // 40.17 matches ^40\.1 and 40.28 does not, so position 2 and its code are reported.
            Assert.Equal(", 2 - 40.28", notifi);
            // The test expects contains to hold when no code contains 99; with 40.1 the notice
            // carries the matching code 40.17, and ! turns the result true while the notice stays.
            Assert.True(Run("xml2thuocma_thuocs str(99) contains"));
            Assert.True(Run("xml2thuocma_thuocs str(40.1) contains !", out notifi));
            Assert.Equal("40.17", notifi);
        }

        [Fact]
        public void ARuleLeavesTheRecordAsItWas()
        {
            insertHoso record = Record();
            // Blanks the second quantity so the empty-as-zero reading and !nu can both be seen on
            // it.
            record.xml2thuocso_luongs[1] = "";
            var rules = new algorithmic(record);
            // The result of substring is ignored; only its effect on the record's codes is checked
            // further down.
            rules.execute("0 2 xml2thuocma_thuocs substring", out _, out _, "HS0001", out _);
            Assert.True(rules.execute("num(xml2thuocso_luongs) 0 >=", out _, out _, "HS0001", out _));
            Assert.Equal(new[] { "40.17", "40.28" }, record.xml2thuocma_thuocs);
            // !nu fails on the blank quantity and names position 2.
            Assert.False(rules.execute("xml2thuocso_luongs !nu", out string notifi, out _, "HS0001", out _));
            Assert.Equal(", 2", notifi);
        }

        [Fact]
        public void BreakStopsOnAFalseStepAndAnUnfinishedRuleFails()
        {
            // break ends the rule when the step before it is false, so the trailing comparison is
            // never reached.
            Assert.False(Run("1 2 == break 1 1 =="));
            Assert.True(Run("1 1 == break 1 1 =="));
            // Operands left with no operator are an unfinished rule: false with the Không kiểm
            // được notice.
            Assert.False(Run("1 2", out string notifi));
            Assert.Contains("Không kiểm được", notifi);
            // An operator with too few operands fails with an ERROR notice on the stack count.
            Assert.False(Run("1 >", out notifi));
            Assert.StartsWith("ERROR: stack count < 1", notifi);
        }

        [Fact]
        public void DateAndCrcHelpers()
        {
            Assert.Equal("20240305", "05/03/2024".DateBH());
            // toDate reads 14, 12 or 8 digits as yyyyMMddHHmmss, yyyyMMddHHmm or yyyyMMdd; any
            // other length or separators give DateTime.MinValue.
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9), "20240305140709".toDate());
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 0), "202403051407".toDate());
            Assert.Equal(new DateTime(2024, 3, 5), "20240305".toDate());
            Assert.Equal(DateTime.MinValue, "2024".toDate());
            Assert.Equal(DateTime.MinValue, "2024-03-05".toDate());
            // tryConvertDatetime takes dd/MM/yyyy plus an optional HH:mm and refuses a non-leap 29
            // February, a 31st in a 30-day month, the early year tested here, other formats and a
            // 24:00 time.
            Assert.True(Date.tryConvertDatetime("29/02/2024", out DateTime date, "07:30"));
            Assert.Equal(new DateTime(2024, 2, 29, 7, 30, 0), date);
            Assert.False(Date.tryConvertDatetime("29/02/2023", out _));
            Assert.False(Date.tryConvertDatetime("31/04/2024", out _));
            Assert.False(Date.tryConvertDatetime("01/01/2008", out _));
            Assert.False(Date.tryConvertDatetime("2024-01-01", out _));
            Assert.False(Date.tryConvertDatetime("01/01/2024", out _, "24:00"));
            Assert.Equal("29B1", Crypt.Crc16Ccitt("123456789"));
            // Tone marks are removed, and Đ becomes a lower-case d, as the expected text shows.
            Assert.Equal("Nguyen Van duc", "Nguyễn Văn Đức".ConvertToVietnameseString());
        }
    }
}
