/*
 * Maps one row of the PostgreSQL table tb_dm_thuoc to a bindable object and moves such rows in and
 * out with Dapper over Npgsql. Every column is carried as a string except the int thuocid, and
 * each property setter raises PropertyChanged under its own name so WPF views refresh. insert
 * writes the object's properties as one new row, and selectcheckthuocAsync reads every row back as
 * a single concatenated key built from eight columns. Both get their connection through dcxml, one
 * from its connection string and the other from Connect.
 */
using Dapper;
using Npgsql;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace XMLBHYT
{
    public class tb_dm_thuoc : INotifyPropertyChanged
    {
        /// <summary>
        /// The only field that is not a string. insert leaves it out of the column list, so setting
        /// it before an insert has no effect on the stored row.
        /// </summary>
        private int _thuocid;
        
        private string _ma;
        
        /// <summary>
        /// _ma_hc_ax, _ten_thuoc, _don_vi_tinh, _ham_luong, _ma_duong_dung_ax, _dang_bao_che,
        /// _tt_thau and _so_dk_ax back the eight columns that selectcheckthuocAsync joins into one
        /// key.
        /// </summary>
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
        
        /// <summary>
        /// Both prices are strings, so nothing here checks that they are numeric; insert sends
        /// whatever text the object holds.
        /// </summary>
        private string _gia_ban;
        
        private string _gia_bao_hiem;
        
        private string _nha_sx;
        
        private string _nuoc_sx;
        
        private string _ten_nha_thau;
        
        private string _quyet_dinh;
        
        private string _so_dk;

        private string _so_dk_ax;
        
        private string _dang_bao_che;
        
        /// <summary>
        /// tu_ngay and den_ngay are text as well, and no check between them is made before insert.
        /// </summary>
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

        /// <summary>
        /// tt_thau is the seventh of the eight parts of the key that selectcheckthuocAsync
        /// concatenates.
        /// </summary>
        private string _tt_thau;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Unlike TONG_HOP, the setters below pass their own name as a literal, so they do not use
        /// the CallerMemberName default. A property renamed without updating its literal reports
        /// the old name, and controls bound to it stop refreshing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Each setter raises PropertyChanged on every assignment, whether or not the value
        /// changed.
        /// </summary>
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

        /// <summary>
        /// Adds one row from thuoc's properties and returns nothing. thuoc.thuocid is not updated
        /// with the new row's id, because the statement returns no value and the affected-row count
        /// from Execute is dropped.
        /// </summary>
        public static void insert(tb_dm_thuoc thuoc)
        {
            // Dapper binds each @name to thuoc's property of the same name and passes a null
            // string as SQL NULL. The column list and the VALUES list follow the same order, so a
            // column added to one must be added to the other at the same position.
            string qstring = "INSERT INTO tb_dm_thuoc(ma, ma_hc_ax, hoat_chat, hoat_chat_ax, ten_thuoc, ten_thuoc_ax, loai_thuoc, don_vi_tinh, so_luong, ma_duong_dung, ma_duong_dung_ax, duong_dung, duong_dung_ax, ham_luong, quy_cach, tieu_chuan, gia_ban, gia_bao_hiem, nha_sx, nuoc_sx, ten_nha_thau, quyet_dinh, so_dk, so_dk_ax, dang_bao_che, tu_ngay, den_ngay, loai_thau, mn_9324, ma_nhom_5937, nhom_thau, hinh_thuc_dau_thau, ma_dvkt, don_vi_dau_thau, bo_phan_su_dung, ten_khoa_hoc, nguon_goc, duoc_lieu_nhap, ti_le_hu_hao_che_bien, ti_le_hu_hao_su_dung, tieu_chuan_chat_luong, pp_che_bien, ma_dl_nhap, ma_dl_che_bien, tt_thau)  VALUES(@ma, @ma_hc_ax, @hoat_chat, @hoat_chat_ax, @ten_thuoc, @ten_thuoc_ax, @loai_thuoc, @don_vi_tinh, @so_luong, @ma_duong_dung, @ma_duong_dung_ax, @duong_dung, @duong_dung_ax, @ham_luong, @quy_cach, @tieu_chuan, @gia_ban, @gia_bao_hiem, @nha_sx, @nuoc_sx, @ten_nha_thau, @quyet_dinh, @so_dk, @so_dk_ax, @dang_bao_che, @tu_ngay, @den_ngay, @loai_thau, @mn_9324, @ma_nhom_5937, @nhom_thau, @hinh_thuc_dau_thau, @ma_dvkt, @don_vi_dau_thau, @bo_phan_su_dung, @ten_khoa_hoc, @nguon_goc, @duoc_lieu_nhap, @ti_le_hu_hao_che_bien, @ti_le_hu_hao_su_dung, @tieu_chuan_chat_luong, @pp_che_bien, @ma_dl_nhap, @ma_dl_che_bien, @tt_thau);";
            // The connection is created closed. Dapper opens it for Execute, and the using block
            // disposes it whether the insert succeeds or throws.
            using (NpgsqlConnection con = new NpgsqlConnection(dcxml.connectString))
            {
                // A failing insert, such as a constraint violation, reaches the caller as an
                // Npgsql exception; nothing here catches it.
                con.Execute(qstring, thuoc);
            }
        }

        /// <summary>
        /// Returns one key per row of the table, in whatever order the database yields, since the
        /// query has no ORDER BY; an empty table gives an empty array.
        /// </summary>
        public static async Task<string[]> selectcheckthuocAsync()
        {
            // Dapper runs the query on this connection whether or not Connect has already opened
            // it, and the using block disposes it afterwards.
            using (NpgsqlConnection connect = dcxml.Connect())
            {
                // PostgreSQL's CONCAT skips NULL arguments, so a null column adds nothing:
                // ma_hc_ax "A1", ten_thuoc "B", don_vi_tinh "C" and ham_luong "5mg", with the
                // other four null, give "A1BC5mg". No separator is added, so a key matches only
                // one built from the same columns in the same order with nothing between them.
                // ToArray reads every row before the connection is disposed.
                return connect.Query<string>("SELECT CONCAT(ma_hc_ax,ten_thuoc,don_vi_tinh,ham_luong,ma_duong_dung_ax,dang_bao_che,tt_thau,so_dk_ax) mathuoc FROM tb_dm_thuoc;").ToArray();
            }
        }
    }
}
