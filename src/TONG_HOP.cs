/*
 * Holds one XML1 row as strings, for both XmlSerializer and WPF binding. XmlSerializer matches
 * each child element to the public property of the same name, case included, and writes the
 * properties back in the order they are declared. Elements with no matching property are skipped,
 * and absent elements leave their property null. Each setter stores into its own backing field and
 * then calls OnPropertyChanged, whose CallerMemberName default supplies the property name, so a
 * bound grid sees every edit.
 */
namespace XMLBHYT
{
    /// <summary>
    /// The XML1 summary table of one claim record; the root element is named after the class.
    /// Every value is the raw text of the file. probj, hoten130 and phieuhen are not XML1 fields:
    /// only the 115 server's records carry them.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TONG_HOP : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The backing fields are private, so XmlSerializer ignores them and reads or writes only
        /// the property beside each one. Renaming a field is harmless, but renaming a property
        /// changes the element name it maps to.
        /// </summary>
        private string _ma_lk;
        /// <summary>
        /// The setter raises PropertyChanged even when the new value equals the old one. During
        /// Deserialize the object is freshly built and has no handler yet, so those calls do
        /// nothing.
        /// </summary>
        public string MA_LK { get { return _ma_lk; } set { _ma_lk = value; OnPropertyChanged(); } }

        /// <summary>
        /// STT is text like every other field, so ordering rows by it is lexical: "10" sorts before
        /// "9" unless the value is parsed first.
        /// </summary>
        private string _stt;
        public string STT { get { return _stt; } set { _stt = value; OnPropertyChanged(); } }

        private string _ma_bn;
        public string MA_BN { get { return _ma_bn; } set { _ma_bn = value; OnPropertyChanged(); } }

        private string _ho_ten;
        public string HO_TEN { get { return _ho_ten; } set { _ho_ten = value; OnPropertyChanged(); } }

        private string _so_cccd;
        public string SO_CCCD { get { return _so_cccd; } set { _so_cccd = value; OnPropertyChanged(); } }

        /// <summary>
        /// Dates such as NGAY_SINH, GT_THE_TU, GT_THE_DEN, NGAY_VAO and NGAY_RA stay strings, so no
        /// date is checked on load. A malformed value passes through unchanged until some code
        /// parses it.
        /// </summary>
        private string _ngay_sinh;
        public string NGAY_SINH { get { return _ngay_sinh; } set { _ngay_sinh = value; OnPropertyChanged(); } }

        private string _gioi_tinh;
        public string GIOI_TINH { get { return _gioi_tinh; } set { _gioi_tinh = value; OnPropertyChanged(); } }

        private string _nhom_mau;
        public string NHOM_MAU { get { return _nhom_mau; } set { _nhom_mau = value; OnPropertyChanged(); } }

        private string _ma_quoctich;
        public string MA_QUOCTICH { get { return _ma_quoctich; } set { _ma_quoctich = value; OnPropertyChanged(); } }

        private string _ma_dantoc;
        public string MA_DANTOC { get { return _ma_dantoc; } set { _ma_dantoc = value; OnPropertyChanged(); } }

        private string _ma_nghe_nghiep;
        public string MA_NGHE_NGHIEP { get { return _ma_nghe_nghiep; } set { _ma_nghe_nghiep = value; OnPropertyChanged(); } }

        private string _dia_chi;
        public string DIA_CHI { get { return _dia_chi; } set { _dia_chi = value; OnPropertyChanged(); } }

        private string _matinh_cu_tru;
        public string MATINH_CU_TRU { get { return _matinh_cu_tru; } set { _matinh_cu_tru = value; OnPropertyChanged(); } }

        private string _mahuyen_cu_tru;
        public string MAHUYEN_CU_TRU { get { return _mahuyen_cu_tru; } set { _mahuyen_cu_tru = value; OnPropertyChanged(); } }

        private string _maxa_cu_tru;
        public string MAXA_CU_TRU { get { return _maxa_cu_tru; } set { _maxa_cu_tru = value; OnPropertyChanged(); } }

        private string _dien_thoai;
        public string DIEN_THOAI { get { return _dien_thoai; } set { _dien_thoai = value; OnPropertyChanged(); } }

        private string _ma_the_bhyt;
        public string MA_THE_BHYT { get { return _ma_the_bhyt; } set { _ma_the_bhyt = value; OnPropertyChanged(); } }

        private string _ma_dkbd;
        public string MA_DKBD { get { return _ma_dkbd; } set { _ma_dkbd = value; OnPropertyChanged(); } }

        private string _gt_the_tu;
        public string GT_THE_TU { get { return _gt_the_tu; } set { _gt_the_tu = value; OnPropertyChanged(); } }

        private string _gt_the_den;
        public string GT_THE_DEN { get { return _gt_the_den; } set { _gt_the_den = value; OnPropertyChanged(); } }

        private string _ngay_mien_cct;
        public string NGAY_MIEN_CCT { get { return _ngay_mien_cct; } set { _ngay_mien_cct = value; OnPropertyChanged(); } }

        private string _ly_do_vv;
        public string LY_DO_VV { get { return _ly_do_vv; } set { _ly_do_vv = value; OnPropertyChanged(); } }

        private string _ly_do_vnt;
        public string LY_DO_VNT { get { return _ly_do_vnt; } set { _ly_do_vnt = value; OnPropertyChanged(); } }

        private string _ma_ly_do_vnt;
        public string MA_LY_DO_VNT { get { return _ma_ly_do_vnt; } set { _ma_ly_do_vnt = value; OnPropertyChanged(); } }

        private string _chan_doan_vao;
        public string CHAN_DOAN_VAO { get { return _chan_doan_vao; } set { _chan_doan_vao = value; OnPropertyChanged(); } }

        private string _chan_doan_rv;
        public string CHAN_DOAN_RV { get { return _chan_doan_rv; } set { _chan_doan_rv = value; OnPropertyChanged(); } }

        private string _ma_benh_chinh;
        public string MA_BENH_CHINH { get { return _ma_benh_chinh; } set { _ma_benh_chinh = value; OnPropertyChanged(); } }

        private string _ma_benh_kt;
        public string MA_BENH_KT { get { return _ma_benh_kt; } set { _ma_benh_kt = value; OnPropertyChanged(); } }

        private string _ma_benh_yhct;
        public string MA_BENH_YHCT { get { return _ma_benh_yhct; } set { _ma_benh_yhct = value; OnPropertyChanged(); } }

        private string _ma_pttt_qt;
        public string MA_PTTT_QT { get { return _ma_pttt_qt; } set { _ma_pttt_qt = value; OnPropertyChanged(); } }

        private string _ma_doituong_kcb;
        public string MA_DOITUONG_KCB { get { return _ma_doituong_kcb; } set { _ma_doituong_kcb = value; OnPropertyChanged(); } }

        private string _ma_noi_di;
        public string MA_NOI_DI { get { return _ma_noi_di; } set { _ma_noi_di = value; OnPropertyChanged(); } }

        private string _ma_noi_den;
        public string MA_NOI_DEN { get { return _ma_noi_den; } set { _ma_noi_den = value; OnPropertyChanged(); } }

        private string _ma_tai_nan;
        public string MA_TAI_NAN { get { return _ma_tai_nan; } set { _ma_tai_nan = value; OnPropertyChanged(); } }

        private string _ngay_vao;
        public string NGAY_VAO { get { return _ngay_vao; } set { _ngay_vao = value; OnPropertyChanged(); } }

        private string _ngay_vao_noi_tru;
        public string NGAY_VAO_NOI_TRU { get { return _ngay_vao_noi_tru; } set { _ngay_vao_noi_tru = value; OnPropertyChanged(); } }

        private string _ngay_ra;
        public string NGAY_RA { get { return _ngay_ra; } set { _ngay_ra = value; OnPropertyChanged(); } }

        private string _giay_chuyen_tuyen;
        public string GIAY_CHUYEN_TUYEN { get { return _giay_chuyen_tuyen; } set { _giay_chuyen_tuyen = value; OnPropertyChanged(); } }

        private string _so_ngay_dtri;
        public string SO_NGAY_DTRI { get { return _so_ngay_dtri; } set { _so_ngay_dtri = value; OnPropertyChanged(); } }

        private string _pp_dieu_tri;
        public string PP_DIEU_TRI { get { return _pp_dieu_tri; } set { _pp_dieu_tri = value; OnPropertyChanged(); } }

        private string _ket_qua_dtri;
        public string KET_QUA_DTRI { get { return _ket_qua_dtri; } set { _ket_qua_dtri = value; OnPropertyChanged(); } }

        private string _ma_loai_rv;
        public string MA_LOAI_RV { get { return _ma_loai_rv; } set { _ma_loai_rv = value; OnPropertyChanged(); } }

        private string _ghi_chu;
        public string GHI_CHU { get { return _ghi_chu; } set { _ghi_chu = value; OnPropertyChanged(); } }

        private string _ngay_ttoan;
        public string NGAY_TTOAN { get { return _ngay_ttoan; } set { _ngay_ttoan = value; OnPropertyChanged(); } }

        /// <summary>
        /// The amounts from T_THUOC to T_BHTT_GDV are text, so a value such as "1500.5" is neither
        /// rounded nor validated here. Summing them needs a culture-invariant parse, because a
        /// culture that uses a comma as its decimal separator would misread the point.
        /// </summary>
        private string _t_thuoc;
        public string T_THUOC { get { return _t_thuoc; } set { _t_thuoc = value; OnPropertyChanged(); } }

        private string _t_vtyt;
        public string T_VTYT { get { return _t_vtyt; } set { _t_vtyt = value; OnPropertyChanged(); } }

        private string _t_tongchi_bv;
        public string T_TONGCHI_BV { get { return _t_tongchi_bv; } set { _t_tongchi_bv = value; OnPropertyChanged(); } }

        private string _t_tongchi_bh;
        public string T_TONGCHI_BH { get { return _t_tongchi_bh; } set { _t_tongchi_bh = value; OnPropertyChanged(); } }

        private string _t_bntt;
        public string T_BNTT { get { return _t_bntt; } set { _t_bntt = value; OnPropertyChanged(); } }

        private string _t_bncct;
        public string T_BNCCT { get { return _t_bncct; } set { _t_bncct = value; OnPropertyChanged(); } }

        private string _t_bhtt;
        public string T_BHTT { get { return _t_bhtt; } set { _t_bhtt = value; OnPropertyChanged(); } }

        private string _t_nguonkhac;
        public string T_NGUONKHAC { get { return _t_nguonkhac; } set { _t_nguonkhac = value; OnPropertyChanged(); } }

        private string _t_bhtt_gdv;
        public string T_BHTT_GDV { get { return _t_bhtt_gdv; } set { _t_bhtt_gdv = value; OnPropertyChanged(); } }

        /// <summary>
        /// NAM_QT and THANG_QT are separate strings, and nothing in this class ties them to
        /// NGAY_TTOAN.
        /// </summary>
        private string _nam_qt;
        public string NAM_QT { get { return _nam_qt; } set { _nam_qt = value; OnPropertyChanged(); } }

        private string _thang_qt;
        public string THANG_QT { get { return _thang_qt; } set { _thang_qt = value; OnPropertyChanged(); } }

        private string _ma_loai_kcb;
        public string MA_LOAI_KCB { get { return _ma_loai_kcb; } set { _ma_loai_kcb = value; OnPropertyChanged(); } }

        private string _ma_khoa;
        public string MA_KHOA { get { return _ma_khoa; } set { _ma_khoa = value; OnPropertyChanged(); } }

        /// <summary>
        /// MA_CSKCB is the row's own copy of the facility code, apart from MACSKCB in the
        /// envelope's THONGTINDONVI block; this class never compares the two.
        /// </summary>
        private string _ma_cskcb;
        public string MA_CSKCB { get { return _ma_cskcb; } set { _ma_cskcb = value; OnPropertyChanged(); } }

        private string _ma_khuvuc;
        public string MA_KHUVUC { get { return _ma_khuvuc; } set { _ma_khuvuc = value; OnPropertyChanged(); } }

        private string _can_nang;
        public string CAN_NANG { get { return _can_nang; } set { _can_nang = value; OnPropertyChanged(); } }

        private string _can_nang_con;
        public string CAN_NANG_CON { get { return _can_nang_con; } set { _can_nang_con = value; OnPropertyChanged(); } }

        private string _nam_nam_lien_tuc;
        public string NAM_NAM_LIEN_TUC { get { return _nam_nam_lien_tuc; } set { _nam_nam_lien_tuc = value; OnPropertyChanged(); } }

        private string _ngay_tai_kham;
        public string NGAY_TAI_KHAM { get { return _ngay_tai_kham; } set { _ngay_tai_kham = value; OnPropertyChanged(); } }

        private string _ma_hsba;
        public string MA_HSBA { get { return _ma_hsba; } set { _ma_hsba = value; OnPropertyChanged(); } }

        private string _ma_ttdv;
        public string MA_TTDV { get { return _ma_ttdv; } set { _ma_ttdv = value; OnPropertyChanged(); } }

        /// <summary>
        /// DU_PHONG is the last XML1 property, so probj, hoten130 and phieuhen come after it
        /// whenever they are written.
        /// </summary>
        private string _du_phong;
        public string DU_PHONG { get { return _du_phong; } set { _du_phong = value; OnPropertyChanged(); } }

        /// <summary>
        /// XmlSerializer leaves out null strings when it writes, so probj, hoten130 and phieuhen
        /// add no elements to an XML1 built from a claim file. Once set, as on the 115 server's
        /// records, they are written like any XML1 field.
        /// </summary>
        private string _probj;
        public string probj { get { return _probj; } set { _probj = value; OnPropertyChanged(); } }

        private string _hoten130;
        public string hoten130 { get { return _hoten130; } set { _hoten130 = value; OnPropertyChanged(); } }

        private string _phieuhen;
        public string phieuhen { get { return _phieuhen; } set { _phieuhen = value; OnPropertyChanged(); } }

        /// <summary>
        /// Raised by every setter; WPF bindings subscribe to it, and it stays null until something
        /// does.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// It is protected so a subclass's setters can raise the same event. With no argument the
        /// compiler passes the calling property's name, for example "HO_TEN" from the HO_TEN
        /// setter.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // The null-conditional call skips raising when there are no subscribers; a new
            // PropertyChangedEventArgs is still built on every set.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
    }
}
