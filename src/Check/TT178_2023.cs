/*
 * Plain data shapes for the card gateway, written and read with Newtonsoft.Json, so each property
 * name is the JSON key sent on serialization and renaming one changes what goes over the wire.
 * CL_accountBHXH is the token request body, CL_Thongtinthe the card lookup body, and CL_Token and
 * CL_KQNhanLichSuKCB2024 the answers read back.
 */
namespace XMLBHYT.Check
{
    public class CL_Thongtinthe
    {
        public string macskcb { get; set; }
        public string maThe { get; set; }
        /// <summary>
        /// Filled by BHXH.checkThe from its own fields before each request.
        /// </summary>
        public string cccdCb { get; set; }
        public string hoTenCb { get; set; }
        public string hoTen { get; set; }
        public string ngaySinh { get; set; }
        public string capCB { get; set; }
    }

    public class CL_accountBHXH
    {
        public CL_accountBHXH() { }
        public string username { get; set; }
        public string password { get; set; }
    }

    public class CL_KQNhanLichSuKCB2024
    {
        /// <summary>
        /// "401" makes BHXH.checkThe fetch a new token and retry; "-1" is set locally after three
        /// failed attempts.
        /// </summary>
        public string maKetQua { get; set; }
        public CL_KQTraCuuLSTT178 ketQuaLichSuKCB2024 { get; set; }

        public string ghiChu { get; set; }
        public string tenBenhVien { get; set; }
        public string hoTen { get; set; }
        public string ngaySinh { get; set; }
        public string gioiTinh { get; set; }
        public string maDKBD { get; set; }
        public string maThe { get; set; }
        public string gtTheTu { get; set; }
        public string gtTheDen { get; set; }
        public string maKV { get; set; }
        public CL_dsLichSuKCB2018[] dsLichSuKCB2018 { get; set; }
    }

    /// <summary>
    /// The gateway's 2024 history block; nothing here reads its members.
    /// </summary>
    public class CL_KQTraCuuLSTT178
    {
    }

    /// <summary>
    /// One earlier stay of the card holder; ngayVao and ngayRa are yyyyMMddHHmm.
    /// </summary>
    public class CL_dsLichSuKCB2018
    {
        public string ngayVao { get; set; }
        public string ngayRa { get; set; }
    }

    public class CL_Token
    {
        public string maKetQua { get; set; }
        public CL_APIKey APIKey { get; set; }
    }

    public class CL_APIKey
    {
        public string access_token { get; set; }
        public string id_token { get; set; }
    }

}
