using Dapper;
using Npgsql;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace XMLBHYT
{

    /// <summary>
    /// A drug catalogue row from tb_dm_thuoc. Every column is held as a string, including prices,
    /// quantities and dates, so no parsing or validation happens here.
    /// </summary>
    public class tb_dm_thuoc : INotifyPropertyChanged
    {
        private int _thuocid;
        
        private string _ma;
        
        private string _ma_hc_ax;
        
        private string _hoat_chat;
        
        private string _hoat_chat_ax;
        
        private string _ten_thuoc;
        
        private string _ten_thuoc_ax;
        
        private string _loai_thuoc;
        
        private string _don_vi_tinh;
        
        private string _so_luong;
        
        private string _ma_duong_dung;

        private string _ma_duong_dung_ax;
        
        private string _duong_dung;
        
        private string _duong_dung_ax;
        
        private string _ham_luong;
        
        private string _quy_cach;
        
        private string _tieu_chuan;
        
        private string _gia_ban;
        
        private string _gia_bao_hiem;
        
        private string _nha_sx;
        
        private string _nuoc_sx;
        
        private string _ten_nha_thau;
        
        private string _quyet_dinh;
        
        private string _so_dk;

        private string _so_dk_ax;
        
        private string _dang_bao_che;
        
        private string _tu_ngay;
        
        private string _den_ngay;
        
        private string _loai_thau;
        
        private string _mn_9324;

        private string _ma_nhom_5937;

        private string _nhom_thau;

        private string _hinh_thuc_dau_thau;

        private string _ma_dvkt;

        private string _don_vi_dau_thau;

        private string _bo_phan_su_dung;

        private string _ten_khoa_hoc;

        private string _nguon_goc;

        private string _duoc_lieu_nhap;

        private string _ti_le_hu_hao_che_bien;

        private string _ti_le_hu_hao_su_dung;

        private string _tieu_chuan_chat_luong;

        private string _pp_che_bien;

        private string _ma_dl_nhap;

        private string _ma_dl_che_bien;

        private string _tt_thau;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter passes its property name explicitly, so the CallerMemberName default is not
        /// relied on. Events fire even when the new value equals the old one.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public int thuocid { get => this._thuocid; set { this._thuocid = value; this.OnPropertyChanged("thuocid"); } }

        public string ma { get => this._ma; set { this._ma = value; this.OnPropertyChanged("ma"); } }

        public string ma_hc_ax { get => this._ma_hc_ax; set { this._ma_hc_ax = value; this.OnPropertyChanged("ma_hc_ax"); } }

        public string hoat_chat { get => this._hoat_chat; set { this._hoat_chat = value; this.OnPropertyChanged("hoat_chat"); } }

        public string hoat_chat_ax { get => this._hoat_chat_ax; set { this._hoat_chat_ax = value; this.OnPropertyChanged("hoat_chat_ax"); } }

        public string ten_thuoc { get => this._ten_thuoc; set { this._ten_thuoc = value; this.OnPropertyChanged("ten_thuoc"); } }

        public string ten_thuoc_ax { get => this._ten_thuoc_ax; set { this._ten_thuoc_ax = value; this.OnPropertyChanged("ten_thuoc_ax"); } }

        public string loai_thuoc { get => this._loai_thuoc; set { this._loai_thuoc = value; this.OnPropertyChanged("loai_thuoc"); } }

        public string don_vi_tinh { get => this._don_vi_tinh; set { this._don_vi_tinh = value; this.OnPropertyChanged("don_vi_tinh"); } }

        public string so_luong { get => this._so_luong; set { this._so_luong = value; this.OnPropertyChanged("so_luong"); } }

        public string ma_duong_dung { get => this._ma_duong_dung; set { this._ma_duong_dung = value; this.OnPropertyChanged("ma_duong_dung"); } }

        public string ma_duong_dung_ax { get => this._ma_duong_dung_ax; set { this._ma_duong_dung_ax = value; this.OnPropertyChanged("ma_duong_dung_ax"); } }

        public string duong_dung { get => this._duong_dung; set { this._duong_dung = value; this.OnPropertyChanged("duong_dung"); } }

        public string duong_dung_ax { get => this._duong_dung_ax; set { this._duong_dung_ax = value; this.OnPropertyChanged("duong_dung_ax"); } }

        public string ham_luong { get => this._ham_luong; set { this._ham_luong = value; this.OnPropertyChanged("ham_luong"); } }

        public string quy_cach { get => this._quy_cach; set { this._quy_cach = value; this.OnPropertyChanged("quy_cach"); } }

        public string tieu_chuan { get => this._tieu_chuan; set { this._tieu_chuan = value; this.OnPropertyChanged("tieu_chuan"); } }

        public string gia_ban { get => this._gia_ban; set { this._gia_ban = value; this.OnPropertyChanged("gia_ban"); } }

        public string gia_bao_hiem { get => this._gia_bao_hiem; set { this._gia_bao_hiem = value; this.OnPropertyChanged("gia_bao_hiem"); } }

        public string nha_sx { get => this._nha_sx; set { this._nha_sx = value; this.OnPropertyChanged("nha_sx"); } }

        public string nuoc_sx { get => this._nuoc_sx; set { this._nuoc_sx = value; this.OnPropertyChanged("nuoc_sx"); } }

        public string ten_nha_thau { get => this._ten_nha_thau; set { this._ten_nha_thau = value; this.OnPropertyChanged("ten_nha_thau"); } }

        public string quyet_dinh { get => this._quyet_dinh; set { this._quyet_dinh = value; this.OnPropertyChanged("quyet_dinh"); } }

        public string so_dk { get => this._so_dk; set { this._so_dk = value; this.OnPropertyChanged("so_dk"); } }

        public string so_dk_ax { get => this._so_dk_ax; set { this._so_dk_ax = value; this.OnPropertyChanged("so_dk_ax"); } }

        public string dang_bao_che { get => this._dang_bao_che; set { this._dang_bao_che = value; this.OnPropertyChanged("dang_bao_che"); } }

        public string tu_ngay { get => this._tu_ngay; set { this._tu_ngay = value; this.OnPropertyChanged("tu_ngay"); } }

        public string den_ngay { get => this._den_ngay; set { this._den_ngay = value; this.OnPropertyChanged("den_ngay"); } }

        public string loai_thau { get => this._loai_thau; set { this._loai_thau = value; this.OnPropertyChanged("loai_thau"); } }

        public string mn_9324 { get => this._mn_9324; set { this._mn_9324 = value; this.OnPropertyChanged("mn_9324"); } }

        public string ma_nhom_5937 { get => this._ma_nhom_5937; set { this._ma_nhom_5937 = value; this.OnPropertyChanged("ma_nhom_5937"); } }

        public string nhom_thau { get => this._nhom_thau; set { this._nhom_thau = value; this.OnPropertyChanged("nhom_thau"); } }

        public string hinh_thuc_dau_thau { get => this._hinh_thuc_dau_thau; set { this._hinh_thuc_dau_thau = value; this.OnPropertyChanged("hinh_thuc_dau_thau"); } }

        public string ma_dvkt { get => this._ma_dvkt; set { this._ma_dvkt = value; this.OnPropertyChanged("ma_dvkt"); } }

        public string don_vi_dau_thau { get => this._don_vi_dau_thau; set { this._don_vi_dau_thau = value; this.OnPropertyChanged("don_vi_dau_thau"); } }

        public string bo_phan_su_dung { get => this._bo_phan_su_dung; set { this._bo_phan_su_dung = value; this.OnPropertyChanged("bo_phan_su_dung"); } }

        public string ten_khoa_hoc { get => this._ten_khoa_hoc; set { this._ten_khoa_hoc = value; this.OnPropertyChanged("ten_khoa_hoc"); } }

        public string nguon_goc { get => this._nguon_goc; set { this._nguon_goc = value; this.OnPropertyChanged("nguon_goc"); } }

        public string duoc_lieu_nhap { get => this._duoc_lieu_nhap; set { this._duoc_lieu_nhap = value; this.OnPropertyChanged("duoc_lieu_nhap"); } }

        public string ti_le_hu_hao_che_bien { get => this._ti_le_hu_hao_che_bien; set { this._ti_le_hu_hao_che_bien = value; this.OnPropertyChanged("ti_le_hu_hao_che_bien"); } }

        public string ti_le_hu_hao_su_dung { get => this._ti_le_hu_hao_su_dung; set { this._ti_le_hu_hao_su_dung = value; this.OnPropertyChanged("ti_le_hu_hao_su_dung"); } }

        public string tieu_chuan_chat_luong { get => this._tieu_chuan_chat_luong; set { this._tieu_chuan_chat_luong = value; this.OnPropertyChanged("tieu_chuan_chat_luong"); } }

        public string pp_che_bien { get => this._pp_che_bien; set { this._pp_che_bien = value; this.OnPropertyChanged("pp_che_bien"); } }

        public string ma_dl_nhap { get => this._ma_dl_nhap; set { this._ma_dl_nhap = value; this.OnPropertyChanged("ma_dl_nhap"); } }

        public string ma_dl_che_bien { get => this._ma_dl_che_bien; set { this._ma_dl_che_bien = value; this.OnPropertyChanged("ma_dl_che_bien"); } }

        public string tt_thau { get => this._tt_thau; set { this._tt_thau = value; this.OnPropertyChanged("tt_thau"); } }

        public static void insert(tb_dm_thuoc thuoc)
        {
            string qstring = "INSERT INTO tb_dm_thuoc(ma, ma_hc_ax, hoat_chat, hoat_chat_ax, ten_thuoc, ten_thuoc_ax, loai_thuoc, don_vi_tinh, so_luong, ma_duong_dung, ma_duong_dung_ax, duong_dung, duong_dung_ax, ham_luong, quy_cach, tieu_chuan, gia_ban, gia_bao_hiem, nha_sx, nuoc_sx, ten_nha_thau, quyet_dinh, so_dk, so_dk_ax, dang_bao_che, tu_ngay, den_ngay, loai_thau, mn_9324, ma_nhom_5937, nhom_thau, hinh_thuc_dau_thau, ma_dvkt, don_vi_dau_thau, bo_phan_su_dung, ten_khoa_hoc, nguon_goc, duoc_lieu_nhap, ti_le_hu_hao_che_bien, ti_le_hu_hao_su_dung, tieu_chuan_chat_luong, pp_che_bien, ma_dl_nhap, ma_dl_che_bien, tt_thau)  VALUES(@ma, @ma_hc_ax, @hoat_chat, @hoat_chat_ax, @ten_thuoc, @ten_thuoc_ax, @loai_thuoc, @don_vi_tinh, @so_luong, @ma_duong_dung, @ma_duong_dung_ax, @duong_dung, @duong_dung_ax, @ham_luong, @quy_cach, @tieu_chuan, @gia_ban, @gia_bao_hiem, @nha_sx, @nuoc_sx, @ten_nha_thau, @quyet_dinh, @so_dk, @so_dk_ax, @dang_bao_che, @tu_ngay, @den_ngay, @loai_thau, @mn_9324, @ma_nhom_5937, @nhom_thau, @hinh_thuc_dau_thau, @ma_dvkt, @don_vi_dau_thau, @bo_phan_su_dung, @ten_khoa_hoc, @nguon_goc, @duoc_lieu_nhap, @ti_le_hu_hao_che_bien, @ti_le_hu_hao_su_dung, @tieu_chuan_chat_luong, @pp_che_bien, @ma_dl_nhap, @ma_dl_che_bien, @tt_thau);";
            using (NpgsqlConnection con = new NpgsqlConnection(dcxml.connectString))
            {
                // Dapper binds the @parameters by property name from the object. Renaming a
                // property breaks the insert.
                con.Execute(qstring, thuoc, null, null, null);
            }
        }

        /// <summary>
        /// Returns one concatenated key per catalogue row, used to check whether a drug already
        /// exists. The method is marked async but runs synchronously.
        /// </summary>
        public static async Task<string[]> selectcheckthuocAsync()
        {
            using (NpgsqlConnection connect = dcxml.Connect())
            {
                // CONCAT treats NULL columns as empty and uses no separator. Different column
                // values can therefore join into the same key, for example "ab"+"c" and "a"+"bc".
                // Keep the column order in step with whatever builds keys to compare against
                // these.
                return connect.Query<string>("SELECT CONCAT(ma_hc_ax,ten_thuoc,don_vi_tinh,ham_luong,ma_duong_dung_ax,dang_bao_che,tt_thau,so_dk_ax) mathuoc FROM tb_dm_thuoc;", null, null, true, null, null).ToArray();
            }
        }
    }


    /// <summary>
    /// A disease-code row. Each property setter raises PropertyChanged with its own name for data
    /// binding.
    /// </summary>
    public class tb_icdx : INotifyPropertyChanged
    {
        private int _icdxid;
        
        private string _icdxcode;
        
        private string _icdxname;
        
        private string _icdxgroup;
        
        private string _icdxmantinh;
        
        private string _icdxgioitinh;
        
        private string _icdxthuonggap;
        
        private string _icdxbenhnam;
        
        private string _icdxkhongbh;
        
        private string _icdxngoaids;
        
        private string _icdxchuyenkhoa;
        
        private string _icdxmota;
        
        private string _icdxhieuluc;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public int icdxid { get => this._icdxid; set { this._icdxid = value; this.OnPropertyChanged("icdxid"); } }

        public string icdxcode { get => this._icdxcode; set { this._icdxcode = value; this.OnPropertyChanged("icdxcode"); } }

        public string icdxname { get => this._icdxname; set { this._icdxname = value; this.OnPropertyChanged("icdxname"); } }

        public string icdxgroup { get => this._icdxgroup; set { this._icdxgroup = value; this.OnPropertyChanged("icdxgroup"); } }

        public string icdxmantinh { get => this._icdxmantinh; set { this._icdxmantinh = value; this.OnPropertyChanged("icdxmantinh"); } }

        public string icdxgioitinh { get => this._icdxgioitinh; set { this._icdxgioitinh = value; this.OnPropertyChanged("icdxgioitinh"); } }

        public string icdxthuonggap { get => this._icdxthuonggap; set { this._icdxthuonggap = value; this.OnPropertyChanged("icdxthuonggap"); } }

        public string icdxbenhnam { get => this._icdxbenhnam; set { this._icdxbenhnam = value; this.OnPropertyChanged("icdxbenhnam"); } }

        public string icdxkhongbh { get => this._icdxkhongbh; set { this._icdxkhongbh = value; this.OnPropertyChanged("icdxkhongbh"); } }

        public string icdxngoaids { get => this._icdxngoaids; set { this._icdxngoaids = value; this.OnPropertyChanged("icdxngoaids"); } }

        public string icdxchuyenkhoa { get => this._icdxchuyenkhoa; set { this._icdxchuyenkhoa = value; this.OnPropertyChanged("icdxchuyenkhoa"); } }

        public string icdxmota { get => this._icdxmota; set { this._icdxmota = value; this.OnPropertyChanged("icdxmota"); } }

        public string icdxhieuluc { get => this._icdxhieuluc; set { this._icdxhieuluc = value; this.OnPropertyChanged("icdxhieuluc"); } }
    
        /// <summary>
        /// Inserts every ICD column except icdxid. The parameter names must stay in step with the
        /// property names.
        /// </summary>
        public static void insert(tb_icdx icd)
        {
            string qstring = "INSERT INTO public.tb_icdx(icdxcode, icdxname, icdxgroup, icdxmantinh, icdxgioitinh, icdxthuonggap, icdxbenhnam, icdxkhongbh, icdxngoaids, icdxchuyenkhoa, icdxmota, icdxhieuluc) VALUES(@icdxcode, @icdxname, @icdxgroup, @icdxmantinh, @icdxgioitinh, @icdxthuonggap, @icdxbenhnam, @icdxkhongbh, @icdxngoaids, @icdxchuyenkhoa, @icdxmota, @icdxhieuluc);";
            using (NpgsqlConnection con = new NpgsqlConnection(dcxml.connectString))
            {
                con.Execute(qstring, icd, null, null, null);
            }
        }

        /// <summary>
        /// Query is called with buffered=true. The rows are read into memory before the using block
        /// disposes the connection, so the returned sequence can still be enumerated afterwards.
        /// </summary>
        public static async Task<IEnumerable<tb_icdx>> getHLAsync()
        {
            using (NpgsqlConnection connect = dcxml.Connect())
            {
                // Only codes whose icdxhieuluc is exactly 'Có' are returned. The literal must
                // match the stored accented text.
                return connect.Query<tb_icdx>("SELECT * FROM public.tb_icdx WHERE icdxhieuluc = 'Có';", null, null, true, null, null);
            }
        }
    }


    /// <summary>
    /// A medical staff row. nhanvienvitri is a numeric role code.
    /// </summary>
    public class tb_nhanvienyte : INotifyPropertyChanged
    {
        private int _nhanvienid;

        private string _nhanvienmabhxh;

        private int _nhanvienvitri;

        private string _nhanvienname;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public int nhanvienid { get => this._nhanvienid; set { this._nhanvienid = value; this.OnPropertyChanged("nhanvienid"); } }

        public string nhanvienmabhxh { get => this._nhanvienmabhxh; set { this._nhanvienmabhxh = value; this.OnPropertyChanged("nhanvienmabhxh"); } }

        public int nhanvienvitri { get => this._nhanvienvitri; set { this._nhanvienvitri = value; this.OnPropertyChanged("nhanvienvitri"); } }

        public string nhanvienname { get => this._nhanvienname; set { this._nhanvienname = value; this.OnPropertyChanged("nhanvienname"); } }

        public static async Task<IEnumerable<tb_nhanvienyte>> getallAsync()
        {
            using (NpgsqlConnection connect = dcxml.Connect())
            {
                // Buffered, so the results stay readable after the connection closes. Rows are
                // ordered by nhanvienid ascending.
                return connect.Query<tb_nhanvienyte>("SELECT * FROM public.tb_nhanvienyte ORDER BY nhanvienid ASC;", null, null, true, null, null);
            }
        }

        public static IEnumerable<tb_nhanvienyte> getHearder()
        {
            // Selects only staff with nhanvienvitri = 2, ordered by id.
            string qstring = "SELECT * FROM public.tb_nhanvienyte WHERE nhanvienvitri = 2 ORDER BY nhanvienid ASC;";
            IEnumerable<tb_nhanvienyte> read;
            // dcxml.query reports failure through its return value. On failure an empty sequence
            // is returned instead of null, so callers can enumerate the result without checking.
            if (dcxml.query(qstring, out read, null))
            {
                return read;
            }
            return Enumerable.Empty<tb_nhanvienyte>();
        }
    }


    /// <summary>
    /// A surgical or procedure record. Its setters go through ModelBase.SetProperty, unlike the
    /// other models, which raise PropertyChanged directly.
    /// </summary>
    class tb_servicedata_pttt : ModelBase
    {
        private int _servicedata_ptttid;
        
        private int _patientrecordid;
        
        private int _nguoinhap;
        
        private int _servicedataid;
        
        private string _dm_pttt_phuongphaptext;
        
        private string _listvaitro;

        private EKip _ekip;

        public int servicedata_ptttid { get => this._servicedata_ptttid; set => this.SetProperty(ref this._servicedata_ptttid, value, "servicedata_ptttid"); }

        public int patientrecordid { get => this._patientrecordid; set => this.SetProperty(ref this._patientrecordid, value, "patientrecordid"); }

        public int nguoinhap { get => this._nguoinhap; set => this.SetProperty(ref this._nguoinhap, value, "nguoinhap"); }

        public int servicedataid { get => this._servicedataid; set => this.SetProperty(ref this._servicedataid, value, "servicedataid"); }

        public string dm_pttt_phuongphaptext { get => this._dm_pttt_phuongphaptext; set => this.SetProperty(ref this._dm_pttt_phuongphaptext, value, "dm_pttt_phuongphaptext"); }

        public string listvaitro { get => this._listvaitro; set => this.SetProperty(ref this._listvaitro, value, "listvaitro"); }

        /// <summary>
        /// Holds the surgical team roles as an EKip object, separate from the listvaitro string.
        /// Nothing here keeps the two in sync.
        /// </summary>
        public EKip eKip { get => this._ekip; set => this.SetProperty(ref this._ekip, value, "eKip"); }

    }

    /// <summary>
    /// A wrapper whose data array holds one entry per team position.
    /// </summary>
    public class EKip
    {
        public Vitri[] data { get; set; }
    }

    public class Vitri
    {
        public int DM_PTTT_ViTriID { get; set; }

        public string DM_PTTT_VaiTroCode { get; set; }

        public string DM_PTTT_VaiTroName { get; set; }

        public int UserID { get; set; }

        public int STT { get; set; }

        /// <summary>
        /// ChiTra is a float, so fractional amounts are subject to binary rounding.
        /// </summary>
        public float ChiTra { get; set; }
    }

    /// <summary>
    /// A temporary child insurance card. Dates are stored as strings, and thoi_diem_cap_int is a
    /// numeric form of the issue time used to find the latest one.
    /// </summary>
    public class tb_thetam : INotifyPropertyChanged
    {
        private int _thetamid;

        private string _ho_ten;

        private string _ma_so_bhxh;

        private string _ngay_sinh;

        private string _gioi_tinh;

        private string _so_cccd;

        private string _nguoi_giam_ho;

        private string _doi_tuong;

        private string _log_dia_chi;

        private string _thoi_diem_cap;

        private long _thoi_diem_cap_int;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public int thetamid { get => this._thetamid; set { this._thetamid = value; this.OnPropertyChanged("thetamid"); } }

        public string ho_ten { get => this._ho_ten; set { this._ho_ten = value; this.OnPropertyChanged("ho_ten"); } }

        public string ma_so_bhxh { get => this._ma_so_bhxh; set { this._ma_so_bhxh = value; this.OnPropertyChanged("ma_so_bhxh"); } }

        public string ngay_sinh { get => this._ngay_sinh; set { this._ngay_sinh = value; this.OnPropertyChanged("ngay_sinh"); } }

        public string gioi_tinh { get => this._gioi_tinh; set { this._gioi_tinh = value; this.OnPropertyChanged("gioi_tinh"); } }

        public string so_cccd { get => this._so_cccd; set { this._so_cccd = value; this.OnPropertyChanged("so_cccd"); } }

        public string nguoi_giam_ho { get => this._nguoi_giam_ho; set { this._nguoi_giam_ho = value; this.OnPropertyChanged("nguoi_giam_ho"); } }

        public string doi_tuong { get => this._doi_tuong; set { this._doi_tuong = value; this.OnPropertyChanged("doi_tuong"); } }

        public string log_dia_chi { get => this._log_dia_chi; set { this._log_dia_chi = value; this.OnPropertyChanged("log_dia_chi"); } }

        public string thoi_diem_cap { get => this._thoi_diem_cap; set { this._thoi_diem_cap = value; this.OnPropertyChanged("thoi_diem_cap"); } }

        public long thoi_diem_cap_int { get => this._thoi_diem_cap_int; set { this._thoi_diem_cap_int = value; this.OnPropertyChanged("thoi_diem_cap_int"); } }

        /// <summary>
        /// Returns true when at least one row was inserted. Database errors are thrown, not
        /// returned as false.
        /// </summary>
        public static bool inser(tb_thetam thetam)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(dcxml.connectString + "Pooling=false"))
            {
                // Pooling is switched off only here, so each insert opens and closes its own
                // physical connection. The suffix is appended to dcxml.connectString without a
                // separator, so it only parses if that string already ends with a semicolon.
                return con.Execute("INSERT INTO tb_thetam(ho_ten, ma_so_bhxh, ngay_sinh, gioi_tinh, so_cccd, nguoi_giam_ho, doi_tuong, log_dia_chi, thoi_diem_cap, thoi_diem_cap_int)  VALUES(@ho_ten, @ma_so_bhxh, @ngay_sinh, @gioi_tinh, @so_cccd, @nguoi_giam_ho, @doi_tuong, @log_dia_chi, @thoi_diem_cap, @thoi_diem_cap_int);", thetam) > 0;
            }
        }

        /// <summary>
        /// Returns the largest stored thoi_diem_cap_int. This lets callers tell which issue time
        /// has already been saved.
        /// </summary>
        public static long getMaxThoiDiemCap()
        {
            using (NpgsqlConnection con = new NpgsqlConnection(dcxml.connectString))
            {
                // MAX over an empty table still returns one row holding NULL. Dapper then maps it
                // onto the long property, so an empty table can come back as 0 or as a mapping
                // error rather than as "no rows".
                var read = con.Query<tb_thetam>("select max(thoi_diem_cap_int) thoi_diem_cap_int from tb_thetam;");
                // An aggregate query always yields one row, so this check is always true. The -1
                // below is only reached if the query returns no rows at all.
                if (read.Any())
                {
                    return read.First().thoi_diem_cap_int;
                }
            }
            // Negative result means no maximum could be read. Real values come from
            // thoi_diem_cap_int.
            return -1;
        }

        public static tb_thetam getTheTam(string ma_so_bhxh)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(dcxml.connectString))
            {
                // Only records whose doi_tuong is exactly 'Trẻ em' match. The literal must match
                // the stored text, accents included, or nothing is found.
                var read = con.Query<tb_thetam>("select * from tb_thetam where ma_so_bhxh = @ma_so_bhxh and doi_tuong = 'Trẻ em';", new
                {
                    ma_so_bhxh
                });
                if (read.Any())
                {
                    // If several cards share a ma_so_bhxh, a card that has a non-blank so_cccd is
                    // preferred. Among those the first one returned wins, and no ORDER BY fixes
                    // which one that is.
                    var haveCCCD = read.Where(x => !string.IsNullOrWhiteSpace(x.so_cccd));
                    if (haveCCCD.Any())
                    {
                        return haveCCCD.First();
                    }
                    else
                    {
                        // No matching card has a citizen ID, so the first row returned is used
                        // instead.
                        return read.First();
                    }
                }
            }
            // Null means no child card exists for this ma_so_bhxh. Callers must check for it.
            return null;
        }
    }


    /// <summary>
    /// A user row. It holds only the password hash, in the format produced by sha256 below.
    /// </summary>
    public class tb_user
    {
        public int nhanvienid { get; set; }

        public string hovaten { get; set; }

        public string cmnd_number { get; set; }

        public string nhanviencode { get; set; }

        public string nhanviencode_byt { get; set; }

        public int departmentid { get; set; }

        public string nhanvienname { get; set; }

        public string departmentname { get; set; }

        public string nhanvienpassword_sha256 { get; set; }

        public string listphongchucnang { get; set; }

        /// <summary>
        /// Hashes with SHA-256 and returns 64 lowercase hex characters, two per byte. A 0x0A byte
        /// becomes "0a". The result is in the form held in nhanvienpassword_sha256.
        /// </summary>
        public static string sha256(string randomString)
        {
            var crypt = new SHA256Managed();
            string hash = String.Empty;
            // The input is encoded as ASCII, so every non-ASCII character becomes '?'. Two
            // passwords that differ only in accented letters therefore hash the same. A null input
            // throws.
            byte[] crypto = crypt.ComputeHash(Encoding.ASCII.GetBytes(randomString));
            foreach (byte theByte in crypto)
            {
                // "x2" pads each byte to two digits, so the hash length is always 64.
                hash += theByte.ToString("x2");
            }
            return hash;
        }
    }
    public class tb_version
    {
        public string ver { get; set; }
    }
}
