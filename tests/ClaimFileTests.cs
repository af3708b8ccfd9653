using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Dapper;
using Xunit;
using XMLBHYT.Classifies;

namespace XMLBHYT.Tests
{
    /// <summary>
    /// "Check Xml BHYT": the steps of doTheard on the files of tests/data.
    /// </summary>
    public class ClaimFileTests
    {
        public ClaimFileTests() => TestSetup.Start();

        /// <summary>
        /// Each HOSO of a claim file read into an insertHoso, as doTheard does.
        /// </summary>
        static List<insertHoso> ReadRecords(string file)
        {
            Assert.True(filexml.tryParseXML(File.ReadAllText(file), out GIAMDINHHS giamdinhhs));
            var records = new List<insertHoso>();
            foreach (GIAMDINHHSTHONGTINHOSOHOSOFILEHOSO[] hosoxmls in giamdinhhs.THONGTINHOSO.DANHSACHHOSO)
            {
                insertHoso _xmlbhyt = new insertHoso(giamdinhhs) { keyfilename = file };
                foreach (GIAMDINHHSTHONGTINHOSOHOSOFILEHOSO hosoxml in hosoxmls)
                {
                    string text = Encoding.UTF8.GetString(Convert.FromBase64String(hosoxml.NOIDUNGFILE));
                    switch (hosoxml.LOAIHOSO)
                    {
                        case "XML1":
                            Assert.True(filexml.tryParseXML(text, out TONG_HOP xx));
                            _xmlbhyt.xml1(xx);
                            break;
                        case "XML2":
                            Assert.True(filexml.tryParseXML(text, out CHITIEU_CHITIET_THUOC thuoc));
                            _xmlbhyt.xml2(thuoc);
                            break;
                        case "XML3":
                            Assert.True(filexml.tryParseXML(text, out CHITIEU_CHITIET_DVKT_VTYT dvkt));
                            _xmlbhyt.xml3(dvkt);
                            break;
                    }
                }
                records.Add(_xmlbhyt);
            }
            return records;
        }

        internal static tb_conditionxml AddRule(int type, string value, string error)
        {
            using var db = dcxml.Connect();
            db.Execute("INSERT INTO tb_conditionxml(conditionxmltypeid, conditionxmlvalue, conditionxmlerror) VALUES (@type, @value, @error);", new { type = new[] { type }, value, error });
            return tb_conditionxml.getallAsync().Result.Last(x => x.conditionxmltypeid.Contains(type) && x.conditionxmlvalue == value);
        }

        /// <summary>
        /// A failure recorded as doTheard records it.
        /// </summary>
        static tb_checkedxml Record(tb_conditionxml rule, insertHoso hoso, long keyid, string outerror, string outputLog)
        {
            var failure = new tb_checkedxml
            {
                remember = outputLog.Trim(),
                conditionxmlid = rule.conditionxmlid,
                conditionxmlvalue = rule.conditionxmlvalue,
                conditionxmlerror = rule.conditionxmlerror,
                keyid = keyid,
                patientrecordid = hoso.patientrecordid,
                checkedxmlnotification = outerror.Trim(),
            };
            failure.checkedxmlid = tb_checkedxml.insert(failure, true);
            return failure;
        }

        [Fact]
        public void EachRecordOfAClaimFileIsStoredUnderItsKey()
        {
            var records = ReadRecords(TestSetup.Data("giamdinh.xml"));
            Assert.Equal(new[] { "HS0001", "HS0002" }, records.Select(x => x.patientrecordid));
            using var db = dcxml.Connect();
            foreach (insertHoso hoso in records)
            {
                long keyid = insertHoso.insert(hoso, true);
                Assert.True(keyid > 0);
                var key = new { keyid };
                Assert.Equal(hoso.patientrecordid, db.QuerySingle<string>("SELECT patientrecordid FROM xmlkey WHERE keyid = @keyid", key));
                Assert.Equal("40021", db.QuerySingle<string>("SELECT macskcb FROM xmlkey WHERE keyid = @keyid", key));
                Assert.Equal(hoso.patientrecordid, db.QuerySingle<string>("SELECT ma_lk FROM xml1tonghop WHERE xlmkeyid = @keyid", key));
                Assert.Equal(new[] { "40.17", "40.28" }, db.Query<string>("SELECT ma_thuoc FROM xml2thuoc WHERE xmlkeyid = @keyid ORDER BY stt", key));
                Assert.Equal("01.0001", db.QuerySingle<string>("SELECT ma_dich_vu FROM xml3dvkt WHERE xmlkeyid = @keyid", key));
            }
        }

        [Fact]
        public void ARuleOfType2ThatOneRecordBreaksIsStoredAndReadBack()
        {
            Assert.False(filexml.tryParseXML("<GIAMDINHHS><THONGTINHOSO>", out GIAMDINHHS broken));
            Assert.Null(broken);

            tb_conditionxml rule = AddRule(2, "num(xml1tonghopt_tongchi_bv) 0 >", "Tổng chi bằng 0");
            var failures = new List<tb_checkedxml>();
            foreach (insertHoso hoso in ReadRecords(TestSetup.Data("giamdinh.xml")))
            {
                long keyid = insertHoso.insert(hoso, true);
                algorithmic _algorithmic = new algorithmic(hoso);
                if (!_algorithmic.execute(rule.conditionxmlvalue, out string outerror, out string outputLog, hoso.patientrecordid, out bool remember))
                {
                    failures.Add(Record(rule, hoso, keyid, outerror, outputLog));
                }
            }
            tb_checkedxml failure = Assert.Single(failures);
            Assert.Equal("HS0002", failure.patientrecordid);
            tb_checkedxml stored = tb_checkedxml.selectToday().Single(x => x.checkedxmlid == failure.checkedxmlid);
            Assert.True(stored.keyid > 0);
            Assert.Equal(failure.keyid, stored.keyid);
            Assert.Equal(rule.conditionxmlid, stored.conditionxmlid);
            Assert.Equal("Tổng chi bằng 0", stored.conditionxmlerror);
        }

        [Fact]
        public void ACheckinFileIsCheckedByTheRulesOfType1()
        {
            Assert.True(filexml.tryParseXML(File.ReadAllText(TestSetup.Data("checkin.xml")), out CHI_TIEU_TRANG_THAI_KCB chi_tieu_trang_thai_kcb));
            insertHoso _xmlbhyt = new insertHoso();
            _xmlbhyt.xml0(chi_tieu_trang_thai_kcb);
            tb_conditionxml rule = AddRule(1, "xml0checkinma_dkbd ars(40022;40023) in", "Nơi đăng ký ngoài danh sách");
            Assert.False(new algorithmic(_xmlbhyt).execute(rule.conditionxmlvalue, out string outerror, out string outputLog, _xmlbhyt.patientrecordid, out bool remember));
            Assert.Contains("40021 - không tồn tại trong danh mục", outerror);
            tb_checkedxml failure = Record(rule, _xmlbhyt, 0, outerror, outputLog);
            Assert.Equal("CI0001", tb_checkedxml.selectToday().Single(x => x.checkedxmlid == failure.checkedxmlid).patientrecordid);
        }

        [Fact]
        public void AnEmptyLyDoVaoVienIsFilledAndTheFileWrittenBack()
        {
            Assert.True(filexml.tryParseXML(File.ReadAllText(TestSetup.Data("giamdinh.xml")), out GIAMDINHHS giamdinhhs));
            GIAMDINHHSTHONGTINHOSOHOSOFILEHOSO hosoxml = giamdinhhs.THONGTINHOSO.DANHSACHHOSO[1].Single(x => x.LOAIHOSO == "XML1");
            Assert.True(filexml.tryParseXML(Encoding.UTF8.GetString(Convert.FromBase64String(hosoxml.NOIDUNGFILE)), out TONG_HOP xx));
            Assert.True(String.IsNullOrWhiteSpace(xx.LY_DO_VV));
            // As doFixXML does.
            xx.LY_DO_VV = ".";
            XmlSerializer xmlSerializer = new XmlSerializer(xx.GetType());
            using (var sw = new Utf8StringWriter())
            {
                xmlSerializer.Serialize(sw, xx);
                hosoxml.NOIDUNGFILE = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(sw.ToString().Replace(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "")));
            }
            string written;
            using (var sw = new Utf8StringWriter())
            {
                new XmlSerializer(giamdinhhs.GetType()).Serialize(sw, giamdinhhs);
                written = sw.ToString();
            }
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", written);
            Assert.True(filexml.tryParseXML(written, out GIAMDINHHS again));
            string xml1 = Encoding.UTF8.GetString(Convert.FromBase64String(again.THONGTINHOSO.DANHSACHHOSO[1].Single(x => x.LOAIHOSO == "XML1").NOIDUNGFILE));
            Assert.DoesNotContain("xmlns:xsi", xml1);
            Assert.True(filexml.tryParseXML(xml1, out TONG_HOP fixedxml));
            Assert.Equal(".", fixedxml.LY_DO_VV);
            Assert.Equal("Lê Thị Hoa", fixedxml.HO_TEN);
            Assert.Equal("40021", again.THONGTINDONVI.MACSKCB);
        }
    }
}
