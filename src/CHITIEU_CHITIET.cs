/*
 * Defines the in-memory shapes of four XML layouts that XmlSerializer reads and writes. Each
 * layout is a wrapper class holding one array of detail records. On reading, the serializer
 * creates the wrapper, builds one item object per child element and assigns each string member
 * through its setter; on writing, it walks the same members and emits one element per non-null
 * value. Each item class also implements INotifyPropertyChanged, so listeners see every
 * assignment. Each item class carries two XmlIgnore'd numeric keys that live only in memory. No
 * class shares state with another, and every serialized value is held as raw text with no parsing
 * or validation.
 */
namespace XMLBHYT {
    using System.Xml.Serialization;

    /// <summary>
    /// Root type for the first layout. XmlRoot with an empty Namespace and no ElementName makes the
    /// root element carry the class name and no namespace. DesignerCategory("code") makes Visual
    /// Studio open the class as code rather than in a designer. Serializable only matters for
    /// runtime serialization, which XmlSerializer does not need. The class holds nothing but the
    /// array below; all record data lives in the item class that follows.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class CHITIEU_CHITIET_DICHVUCANLAMSANG {
        
        /// <summary>
        /// Stays null until the serializer or a caller assigns it. A null array makes XmlSerializer
        /// write no DSACH_CHI_TIET_CLS element at all, while an empty array gives an empty wrapper
        /// element. A file without the wrapper element leaves this null, so callers must check for
        /// null before iterating.
        /// </summary>
        private CHITIEU_CHITIET_DICHVUCANLAMSANGCHI_TIET_CLS[] dSACH_CHI_TIET_CLSField;
        
        /// <summary>
        /// Written as a DSACH_CHI_TIET_CLS element with one CHI_TIET_CLS child per entry, in array
        /// order; a three-entry array gives three children. IsNullable=false means a null entry
        /// gets no element instead of an xsi:nil one. The getter hands out the live array, so edits
        /// made through a held reference show up in the next write.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("CHI_TIET_CLS", IsNullable=false)]
        public CHITIEU_CHITIET_DICHVUCANLAMSANGCHI_TIET_CLS[] DSACH_CHI_TIET_CLS {
            get {
                return this.dSACH_CHI_TIET_CLSField;
            }
            set {
                this.dSACH_CHI_TIET_CLSField = value;
            }
        }
    }

    /// <summary>
    /// One detail record of the first layout. Every serialized member is a string property with no
    /// XmlElement attribute, so its element name equals the property name. Renaming a property
    /// therefore renames its element and stops existing files from filling it. Each setter stores
    /// the value as given, with no trimming or length check, and then raises PropertyChanged.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CHITIEU_CHITIET_DICHVUCANLAMSANGCHI_TIET_CLS : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Backs XML4ID, which XmlIgnore keeps out of the file, so after reading it stays 0 until
        /// other code assigns it.
        /// </summary>
        private long _xml4id;
        
        private int _xmlkeyid;
        
        private string _ma_lk, _stt, _ma_dich_vu;
        
        private string _ma_chi_so;
        
        private string _ten_chi_so;
        
        private string _gia_tri;
        
        private string _don_vi_do;
        
        private string _mo_ta;
        
        private string _ket_luan;
        
        private string _ngay_kq;
        
        private string _ma_bs_doc_kq;
        
        private string _du_phong;

        #region INotifyPropertyChanged

        /// <summary>
        /// Raised only from OnPropertyChanged, which only the property setters call; this covers
        /// the XmlIgnore'd keys as well as the serialized text members.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills name with the calling property's name, which is why each setter
        /// calls this with no argument. For example, assigning GIA_TRI raises the event with
        /// PropertyName "GIA_TRI". PropertyChangedEventArgs treats a null or empty name as meaning
        /// all properties changed.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // The null-conditional call does nothing when there are no subscribers. That is the
            // case while XmlSerializer fills a fresh object, because it constructs the object
            // itself before any caller can attach a handler.
            this.PropertyChanged?.Invoke(this,
                new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        #endregion

        /// <summary>
        /// XmlIgnore excludes this key from both reading and writing. The setter still notifies, so
        /// a bound view refreshes once other code assigns the key after loading.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long XML4ID {
            get {
                return this._xml4id;
            }
            set {
                this._xml4id = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Also in-memory only, and an int, whereas the record key above is a long.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int XMLKEYID {
            get {
                return this._xmlkeyid;
            }
            set {
                this._xmlkeyid = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// First serialized member; its element is named MA_LK. The same name and string type
        /// appear in each item class of this file.
        /// </summary>
        public string MA_LK {
            get {
                return this._ma_lk;
            }
            // The setter does not compare against the current value, so every assignment raises
            // PropertyChanged, even one that repeats the same string.
            set {
                this._ma_lk = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Held as text, so ordering records by STT compares strings: "10" sorts before "9" unless
        /// the caller parses the values first.
        /// </summary>
        public string STT {
            get {
                return this._stt;
            }
            set {
                this._stt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_DICH_VU {
            get {
                return this._ma_dich_vu;
            }
            set {
                this._ma_dich_vu = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_CHI_SO {
            get {
                return this._ma_chi_so;
            }
            set {
                this._ma_chi_so = value;
                this.OnPropertyChanged();
            }
        }
        
        public string TEN_CHI_SO {
            get {
                return this._ten_chi_so;
            }
            set {
                this._ten_chi_so = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Kept exactly as read. No numeric or unit conversion happens here, and no link between
        /// this value and DON_VI_DO is enforced.
        /// </summary>
        public string GIA_TRI {
            get {
                return this._gia_tri;
            }
            set {
                this._gia_tri = value;
                this.OnPropertyChanged();
            }
        }
        
        public string DON_VI_DO {
            get {
                return this._don_vi_do;
            }
            set {
                this._don_vi_do = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MO_TA {
            get {
                return this._mo_ta;
            }
            set {
                this._mo_ta = value;
                this.OnPropertyChanged();
            }
        }
        
        public string KET_LUAN {
            get {
                return this._ket_luan;
            }
            set {
                this._ket_luan = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// A string, not a DateTime, so the serializer keeps whatever format the file uses and
        /// never rejects a malformed date. Any parsing is left to callers.
        /// </summary>
        public string NGAY_KQ {
            get {
                return this._ngay_kq;
            }
            set {
                this._ngay_kq = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_BS_DOC_KQ {
            get {
                return this._ma_bs_doc_kq;
            }
            set {
                this._ma_bs_doc_kq = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Declared last, so its element comes last in each CHI_TIET_CLS. With no Order settings,
        /// XmlSerializer writes members in the order reflection reports them, which follows
        /// declaration in practice, so moving properties changes the output order.
        /// </summary>
        public string DU_PHONG {
            get {
                return this._du_phong;
            }
            set {
                this._du_phong = value;
                this.OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Root wrapper for the second layout, built like the first: the root element is named after
    /// the class, has an empty namespace and holds one array member.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class CHITIEU_CHITIET_DIENBIENLAMSANG {
        
        /// <summary>
        /// Null by default. Reading a file that lacks the DSACH_CHI_TIET_DIEN_BIEN_BENH element
        /// leaves it null, while an empty element yields an empty array.
        /// </summary>
        private CHITIEU_CHITIET_DIENBIENLAMSANGCHI_TIET_DIEN_BIEN_BENH[] dSACH_CHI_TIET_DIEN_BIEN_BENHField;
        
        /// <summary>
        /// Each entry becomes one CHI_TIET_DIEN_BIEN_BENH child of the wrapper element, in array
        /// order. A null entry is skipped rather than written as nil.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("CHI_TIET_DIEN_BIEN_BENH", IsNullable=false)]
        public CHITIEU_CHITIET_DIENBIENLAMSANGCHI_TIET_DIEN_BIEN_BENH[] DSACH_CHI_TIET_DIEN_BIEN_BENH {
            get {
                return this.dSACH_CHI_TIET_DIEN_BIEN_BENHField;
            }
            set {
                this.dSACH_CHI_TIET_DIEN_BIEN_BENHField = value;
            }
        }
    }

    /// <summary>
    /// Detail record of the second layout, following the same pattern as the first: two XmlIgnore'd
    /// numeric keys, then string members serialized under their own names. Each setter stores and
    /// then notifies.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CHITIEU_CHITIET_DIENBIENLAMSANGCHI_TIET_DIEN_BIEN_BENH : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// In-memory key for this layout, backing XML5ID; it is never read from or written to the
        /// file.
        /// </summary>
        private long _xml5id;
        
        private int _xmlkeyid;
        
        private string _ma_lk;
        
        private string _stt;
        
        private string _dien_bien_ls;
        
        private string _giai_doan_benh;
        
        private string _hoi_chan;
        
        private string _phau_thuat;
        
        private string _thoi_diem_dbls;
        
        private string _nguoi_thuc_hien;
        
        private string _du_phong;

        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each item class declares its own copy of this helper instead of inheriting one, so any
        /// change to how notification works has to be repeated in all four item classes.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this,
                new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        #endregion

        /// <summary>
        /// XmlIgnore'd like XML4ID in the first record type. It is 0 after deserialization until
        /// set elsewhere.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long XML5ID {
            get {
                return this._xml5id;
            }
            set {
                this._xml5id = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Same role and int type as XMLKEYID in the other item classes. It is separate from the
        /// long XML5ID and not derived from it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int XMLKEYID {
            get {
                return this._xmlkeyid;
            }
            set {
                this._xmlkeyid = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Same element name and type as MA_LK in the other records; the value is stored as given.
        /// </summary>
        public string MA_LK {
            get {
                return this._ma_lk;
            }
            set {
                this._ma_lk = value;
                this.OnPropertyChanged();
            }
        }
        
        public string STT {
            get {
                return this._stt;
            }
            set {
                this._stt = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Free text. XmlSerializer escapes characters such as &amp; and &lt; on writing and
        /// unescapes them on reading, so the property always holds the plain text, not the escaped
        /// form.
        /// </summary>
        public string DIEN_BIEN_LS {
            get {
                return this._dien_bien_ls;
            }
            set {
                this._dien_bien_ls = value;
                this.OnPropertyChanged();
            }
        }
        
        public string GIAI_DOAN_BENH {
            get {
                return this._giai_doan_benh;
            }
            set {
                this._giai_doan_benh = value;
                this.OnPropertyChanged();
            }
        }
        
        public string HOI_CHAN {
            get {
                return this._hoi_chan;
            }
            set {
                this._hoi_chan = value;
                this.OnPropertyChanged();
            }
        }
        
        public string PHAU_THUAT {
            get {
                return this._phau_thuat;
            }
            set {
                this._phau_thuat = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// A string, so no time format is enforced; for example, "abc" is read and written back
        /// unchanged.
        /// </summary>
        public string THOI_DIEM_DBLS {
            get {
                return this._thoi_diem_dbls;
            }
            set {
                this._thoi_diem_dbls = value;
                this.OnPropertyChanged();
            }
        }
        
        public string NGUOI_THUC_HIEN {
            get {
                return this._nguoi_thuc_hien;
            }
            set {
                this._nguoi_thuc_hien = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Declared last, so its element closes each CHI_TIET_DIEN_BIEN_BENH in the output.
        /// </summary>
        public string DU_PHONG {
            get {
                return this._du_phong;
            }
            set {
                this._du_phong = value;
                this.OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Root wrapper for the third layout: the root element is named after the class, has no
    /// namespace and holds one array.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class CHITIEU_CHITIET_DVKT_VTYT {
        
        /// <summary>
        /// Null until assigned. It must be checked before iterating, because a file without
        /// DSACH_CHI_TIET_DVKT leaves it null.
        /// </summary>
        private CHITIEU_CHITIET_DVKT_VTYTCHI_TIET_DVKT[] dSACH_CHI_TIET_DVKTField;
        
        /// <summary>
        /// Each entry is written as a CHI_TIET_DVKT child in array order, and null entries produce
        /// no element. The getter returns the live array rather than a copy.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("CHI_TIET_DVKT", IsNullable=false)]
        public CHITIEU_CHITIET_DVKT_VTYTCHI_TIET_DVKT[] DSACH_CHI_TIET_DVKT {
            get {
                return this.dSACH_CHI_TIET_DVKTField;
            }
            set {
                this.dSACH_CHI_TIET_DVKTField = value;
            }
        }
    }

    /// <summary>
    /// Largest record type. Besides the two keys, its members include quantities, prices, rates and
    /// several money amounts, all held as strings. No total, share or rate is computed or checked
    /// in this class, so any consistency between them is up to the caller.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CHITIEU_CHITIET_DVKT_VTYTCHI_TIET_DVKT : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Backs the in-memory XML3ID key and never appears in the XML.
        /// </summary>
        private long _xml3id;
        
        private int _xmlkeyid;
        
        private string _ma_lk;
        
        private string _stt;
        
        private string _ma_dich_vu;
        
        private string _ma_pttt_qt;
        
        private string _ma_vat_tu;
        
        private string _ma_nhom;
        
        private string _goi_vtyt;
        
        private string _ten_vat_tu;
        
        private string _ten_dich_vu;
        
        private string _ma_xang_dau;
        
        private string _don_vi_tinh;
        
        private string _pham_vi;
        
        private string _so_luong;
        
        private string _don_gia_bv;
        
        private string _don_gia_bh;
        
        private string _tt_thau;
        
        private string _tyle_tt_dv;
        
        private string _tyle_tt_bh;
        
        private string _thanh_tien_bv;
        
        private string _thanh_tien_bh;
        
        private string _t_trantt;
        
        private string _muc_huong;
        
        private string _t_nguonkhac_nsnn;
        
        private string _t_nguonkhac_vtnn;
        
        private string _t_nguonkhac_vttn;
        
        private string _t_nguonkhac_cl;
        
        private string _t_nguonkhac;
        
        private string _t_bntt;
        
        private string _t_bncct;
        
        private string _t_bhtt;
        
        private string _ma_khoa;
        
        private string _ma_giuong;
        
        private string _ma_bac_si;
        
        private string _nguoi_thuc_hien;
        
        private string _ma_benh;
        
        private string _ma_benh_yhct;
        
        private string _ngay_yl;
        
        private string _ngay_th_yl;
        
        private string _ngay_kq;
        
        private string _ma_pttt;
        
        private string _vet_thuong_tp;
        
        private string _pp_vo_cam;
        
        private string _vi_tri_th_dvkt;
        
        private string _ma_may;
        
        private string _ma_hieu_sp;
        
        private string _tai_su_dung;
        
        private string _du_phong;

        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same helper as in the other records. Because this class has many string setters, filling
        /// a record member by member raises one event per assigned member.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this,
                new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        #endregion

        /// <summary>
        /// In-memory key only. XmlIgnore means a round trip through XML drops it, so code that
        /// reloads a file must assign it again.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long XML3ID {
            get {
                return this._xml3id;
            }
            set {
                this._xml3id = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Not serialized and not tied to XML3ID by anything in this class.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int XMLKEYID {
            get {
                return this._xmlkeyid;
            }
            set {
                this._xmlkeyid = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Stored unchanged. It has the same element name as MA_LK in the other three record types.
        /// </summary>
        public string MA_LK {
            get {
                return this._ma_lk;
            }
            set {
                this._ma_lk = value;
                this.OnPropertyChanged();
            }
        }
        
        public string STT {
            get {
                return this._stt;
            }
            set {
                this._stt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_DICH_VU {
            get {
                return this._ma_dich_vu;
            }
            set {
                this._ma_dich_vu = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_PTTT_QT {
            get {
                return this._ma_pttt_qt;
            }
            set {
                this._ma_pttt_qt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_VAT_TU {
            get {
                return this._ma_vat_tu;
            }
            set {
                this._ma_vat_tu = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_NHOM {
            get {
                return this._ma_nhom;
            }
            set {
                this._ma_nhom = value;
                this.OnPropertyChanged();
            }
        }
        
        public string GOI_VTYT {
            get {
                return this._goi_vtyt;
            }
            set {
                this._goi_vtyt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string TEN_VAT_TU {
            get {
                return this._ten_vat_tu;
            }
            set {
                this._ten_vat_tu = value;
                this.OnPropertyChanged();
            }
        }
        
        public string TEN_DICH_VU {
            get {
                return this._ten_dich_vu;
            }
            set {
                this._ten_dich_vu = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_XANG_DAU {
            get {
                return this._ma_xang_dau;
            }
            set {
                this._ma_xang_dau = value;
                this.OnPropertyChanged();
            }
        }
        
        public string DON_VI_TINH {
            get {
                return this._don_vi_tinh;
            }
            set {
                this._don_vi_tinh = value;
                this.OnPropertyChanged();
            }
        }
        
        public string PHAM_VI {
            get {
                return this._pham_vi;
            }
            set {
                this._pham_vi = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Quantity kept as text, so any arithmetic with DON_GIA_BV or DON_GIA_BH needs the caller
        /// to parse it. "1,5" and "1.5" are different strings here and can parse to different
        /// numbers under different cultures.
        /// </summary>
        public string SO_LUONG {
            get {
                return this._so_luong;
            }
            set {
                this._so_luong = value;
                this.OnPropertyChanged();
            }
        }
        
        public string DON_GIA_BV {
            get {
                return this._don_gia_bv;
            }
            set {
                this._don_gia_bv = value;
                this.OnPropertyChanged();
            }
        }
        
        public string DON_GIA_BH {
            get {
                return this._don_gia_bh;
            }
            set {
                this._don_gia_bh = value;
                this.OnPropertyChanged();
            }
        }
        
        public string TT_THAU {
            get {
                return this._tt_thau;
            }
            set {
                this._tt_thau = value;
                this.OnPropertyChanged();
            }
        }
        
        public string TYLE_TT_DV {
            get {
                return this._tyle_tt_dv;
            }
            set {
                this._tyle_tt_dv = value;
                this.OnPropertyChanged();
            }
        }
        
        public string TYLE_TT_BH {
            get {
                return this._tyle_tt_bh;
            }
            set {
                this._tyle_tt_bh = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Nothing keeps this in step with SO_LUONG and DON_GIA_BV. For example, SO_LUONG "2",
        /// DON_GIA_BV "100" and THANH_TIEN_BV "150" are stored and written exactly as given.
        /// </summary>
        public string THANH_TIEN_BV {
            get {
                return this._thanh_tien_bv;
            }
            set {
                this._thanh_tien_bv = value;
                this.OnPropertyChanged();
            }
        }
        
        public string THANH_TIEN_BH {
            get {
                return this._thanh_tien_bh;
            }
            set {
                this._thanh_tien_bh = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_TRANTT {
            get {
                return this._t_trantt;
            }
            set {
                this._t_trantt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MUC_HUONG {
            get {
                return this._muc_huong;
            }
            set {
                this._muc_huong = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// One of four T_NGUONKHAC_ parts, each stored on its own with no check against the others
        /// or against T_NGUONKHAC.
        /// </summary>
        public string T_NGUONKHAC_NSNN {
            get {
                return this._t_nguonkhac_nsnn;
            }
            set {
                this._t_nguonkhac_nsnn = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_NGUONKHAC_VTNN {
            get {
                return this._t_nguonkhac_vtnn;
            }
            set {
                this._t_nguonkhac_vtnn = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_NGUONKHAC_VTTN {
            get {
                return this._t_nguonkhac_vttn;
            }
            set {
                this._t_nguonkhac_vttn = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_NGUONKHAC_CL {
            get {
                return this._t_nguonkhac_cl;
            }
            set {
                this._t_nguonkhac_cl = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Independent of the four T_NGUONKHAC_ parts above. Parts that add up to 30 can sit beside
        /// a value of 40 here, and the record still reads and writes without error.
        /// </summary>
        public string T_NGUONKHAC {
            get {
                return this._t_nguonkhac;
            }
            set {
                this._t_nguonkhac = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_BNTT {
            get {
                return this._t_bntt;
            }
            set {
                this._t_bntt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_BNCCT {
            get {
                return this._t_bncct;
            }
            set {
                this._t_bncct = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Like T_BNTT and T_BNCCT, this is text with no sum or split against THANH_TIEN_BH
        /// enforced.
        /// </summary>
        public string T_BHTT {
            get {
                return this._t_bhtt;
            }
            set {
                this._t_bhtt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_KHOA {
            get {
                return this._ma_khoa;
            }
            set {
                this._ma_khoa = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_GIUONG {
            get {
                return this._ma_giuong;
            }
            set {
                this._ma_giuong = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_BAC_SI {
            get {
                return this._ma_bac_si;
            }
            set {
                this._ma_bac_si = value;
                this.OnPropertyChanged();
            }
        }
        
        public string NGUOI_THUC_HIEN {
            get {
                return this._nguoi_thuc_hien;
            }
            set {
                this._nguoi_thuc_hien = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_BENH {
            get {
                return this._ma_benh;
            }
            set {
                this._ma_benh = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_BENH_YHCT {
            get {
                return this._ma_benh_yhct;
            }
            set {
                this._ma_benh_yhct = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// NGAY_YL, NGAY_TH_YL and NGAY_KQ are all strings, so their relative order is not checked.
        /// A NGAY_KQ earlier than NGAY_YL reads and writes without error.
        /// </summary>
        public string NGAY_YL {
            get {
                return this._ngay_yl;
            }
            set {
                this._ngay_yl = value;
                this.OnPropertyChanged();
            }
        }
        
        public string NGAY_TH_YL {
            get {
                return this._ngay_th_yl;
            }
            set {
                this._ngay_th_yl = value;
                this.OnPropertyChanged();
            }
        }
        
        public string NGAY_KQ {
            get {
                return this._ngay_kq;
            }
            set {
                this._ngay_kq = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_PTTT {
            get {
                return this._ma_pttt;
            }
            set {
                this._ma_pttt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string VET_THUONG_TP {
            get {
                return this._vet_thuong_tp;
            }
            set {
                this._vet_thuong_tp = value;
                this.OnPropertyChanged();
            }
        }
        
        public string PP_VO_CAM {
            get {
                return this._pp_vo_cam;
            }
            set {
                this._pp_vo_cam = value;
                this.OnPropertyChanged();
            }
        }
        
        public string VI_TRI_TH_DVKT {
            get {
                return this._vi_tri_th_dvkt;
            }
            set {
                this._vi_tri_th_dvkt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_MAY {
            get {
                return this._ma_may;
            }
            set {
                this._ma_may = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_HIEU_SP {
            get {
                return this._ma_hieu_sp;
            }
            set {
                this._ma_hieu_sp = value;
                this.OnPropertyChanged();
            }
        }
        
        public string TAI_SU_DUNG {
            get {
                return this._tai_su_dung;
            }
            set {
                this._tai_su_dung = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Declared last, so its element ends each CHI_TIET_DVKT in the output.
        /// </summary>
        public string DU_PHONG {
            get {
                return this._du_phong;
            }
            set {
                this._du_phong = value;
                this.OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Wrapper for the fourth layout, set up differently from the other three. It has no XmlRoot
    /// attribute, so as a document root its element name defaults to the class name with no
    /// namespace. Its array is a public field rather than a property, and XmlSerializer treats the
    /// field the same way. It also has no backing field or accessors through which to add logic.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CHITIEU_CHITIET_THUOC {
        
        /// <summary>
        /// XmlArrayItem names each entry CHI_TIET_THUOC. Without it, the children would take the
        /// item type's name, DSACH_CHI_TIET_THUOC, which is also the wrapper element's name. A null
        /// field means no wrapper element is written.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("CHI_TIET_THUOC", IsNullable=false)]
        public DSACH_CHI_TIET_THUOC[] DSACH_CHI_TIET_THUOC;
    }

    /// <summary>
    /// Detail record of the fourth layout. Unlike the other item classes, it has no Serializable or
    /// XmlType attribute, and XmlSerializer requires neither. Its type name matches the wrapper's
    /// field name, but the element name in files comes from the XmlArrayItem above.
    /// </summary>
    public class DSACH_CHI_TIET_THUOC : System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Backs the in-memory XML2ID key and is not part of the XML.
        /// </summary>
        private long _xml2id;
        
        private int _xmlkeyid;
        
        /// <summary>
        /// Three separate string fields declared on one line, each backing the property of the same
        /// name below.
        /// </summary>
        private string _ma_lk, _stt, _ma_thuoc;
        
        private string _ma_pp_chebien;
        
        private string _ma_cskcb_thuoc;
        
        private string _ma_nhom;
        
        private string _ten_thuoc;
        
        private string _don_vi_tinh;
        
        private string _ham_luong;
        
        private string _duong_dung;
        
        private string _dang_bao_che;
        
        private string _lieu_dung;
        
        private string _cach_dung;
        
        private string _so_dang_ky;
        
        private string _tt_thau;
        
        private string _pham_vi;
        
        private string _tyle_tt_bh;
        
        private string _so_luong;
        
        private string _don_gia;
        
        private string _thanh_tien_bv;
        
        private string _thanh_tien_bh;
        
        private string _t_nguonkhac_nsnn;
        
        private string _t_nguonkhac_vtnn;
        
        private string _t_nguonkhac_vttn;
        
        private string _t_nguonkhac_cl;
        
        private string _t_nguonkhac;
        
        private string _muc_huong;
        
        private string _t_bntt;
        
        private string _t_bncct;
        
        private string _t_bhtt;
        
        private string _ma_khoa;
        
        private string _ma_bac_si;
        
        private string _ma_dich_vu;
        
        private string _ngay_yl;
        
        private string _ngay_th_yl;
        
        private string _ma_pttt;
        
        private string _nguon_ctra;
        
        private string _vet_thuong_tp;
        
        private string _du_phong;

        #region INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same notification helper as in the other three records; a null name reaches listeners as
        /// all properties changed.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this,
                new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        #endregion

        /// <summary>
        /// XmlIgnore'd key, 0 after reading until other code sets it, like the keys of the other
        /// records.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long XML2ID {
            get {
                return this._xml2id;
            }
            set {
                this._xml2id = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// In-memory only and typed int; it has no link to XML2ID.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int XMLKEYID {
            get {
                return this._xmlkeyid;
            }
            set {
                this._xmlkeyid = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Same element name and string type as MA_LK in the other records.
        /// </summary>
        public string MA_LK {
            get {
                return this._ma_lk;
            }
            set {
                this._ma_lk = value;
                this.OnPropertyChanged();
            }
        }
        
        public string STT {
            get {
                return this._stt;
            }
            set {
                this._stt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_THUOC {
            get {
                return this._ma_thuoc;
            }
            set {
                this._ma_thuoc = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_PP_CHEBIEN {
            get {
                return this._ma_pp_chebien;
            }
            set {
                this._ma_pp_chebien = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_CSKCB_THUOC {
            get {
                return this._ma_cskcb_thuoc;
            }
            set {
                this._ma_cskcb_thuoc = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_NHOM {
            get {
                return this._ma_nhom;
            }
            set {
                this._ma_nhom = value;
                this.OnPropertyChanged();
            }
        }
        
        public string TEN_THUOC {
            get {
                return this._ten_thuoc;
            }
            set {
                this._ten_thuoc = value;
                this.OnPropertyChanged();
            }
        }
        
        public string DON_VI_TINH {
            get {
                return this._don_vi_tinh;
            }
            set {
                this._don_vi_tinh = value;
                this.OnPropertyChanged();
            }
        }
        
        public string HAM_LUONG {
            get {
                return this._ham_luong;
            }
            set {
                this._ham_luong = value;
                this.OnPropertyChanged();
            }
        }
        
        public string DUONG_DUNG {
            get {
                return this._duong_dung;
            }
            set {
                this._duong_dung = value;
                this.OnPropertyChanged();
            }
        }
        
        public string DANG_BAO_CHE {
            get {
                return this._dang_bao_che;
            }
            set {
                this._dang_bao_che = value;
                this.OnPropertyChanged();
            }
        }
        
        public string LIEU_DUNG {
            get {
                return this._lieu_dung;
            }
            set {
                this._lieu_dung = value;
                this.OnPropertyChanged();
            }
        }
        
        public string CACH_DUNG {
            get {
                return this._cach_dung;
            }
            set {
                this._cach_dung = value;
                this.OnPropertyChanged();
            }
        }
        
        public string SO_DANG_KY {
            get {
                return this._so_dang_ky;
            }
            set {
                this._so_dang_ky = value;
                this.OnPropertyChanged();
            }
        }
        
        public string TT_THAU {
            get {
                return this._tt_thau;
            }
            set {
                this._tt_thau = value;
                this.OnPropertyChanged();
            }
        }
        
        public string PHAM_VI {
            get {
                return this._pham_vi;
            }
            set {
                this._pham_vi = value;
                this.OnPropertyChanged();
            }
        }
        
        public string TYLE_TT_BH {
            get {
                return this._tyle_tt_bh;
            }
            set {
                this._tyle_tt_bh = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Quantity held as text, so the caller parses it; nothing here checks that it is numeric
        /// or non-negative.
        /// </summary>
        public string SO_LUONG {
            get {
                return this._so_luong;
            }
            set {
                this._so_luong = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// A single price member, where the third layout has DON_GIA_BV and DON_GIA_BH. Code shared
        /// between the two record types cannot map one onto the other by name.
        /// </summary>
        public string DON_GIA {
            get {
                return this._don_gia;
            }
            set {
                this._don_gia = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Not derived from SO_LUONG and DON_GIA; whatever text the file holds is kept.
        /// </summary>
        public string THANH_TIEN_BV {
            get {
                return this._thanh_tien_bv;
            }
            set {
                this._thanh_tien_bv = value;
                this.OnPropertyChanged();
            }
        }
        
        public string THANH_TIEN_BH {
            get {
                return this._thanh_tien_bh;
            }
            set {
                this._thanh_tien_bh = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_NGUONKHAC_NSNN {
            get {
                return this._t_nguonkhac_nsnn;
            }
            set {
                this._t_nguonkhac_nsnn = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_NGUONKHAC_VTNN {
            get {
                return this._t_nguonkhac_vtnn;
            }
            set {
                this._t_nguonkhac_vtnn = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_NGUONKHAC_VTTN {
            get {
                return this._t_nguonkhac_vttn;
            }
            set {
                this._t_nguonkhac_vttn = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_NGUONKHAC_CL {
            get {
                return this._t_nguonkhac_cl;
            }
            set {
                this._t_nguonkhac_cl = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Stored independently of the four T_NGUONKHAC_ parts above; no sum is formed or compared.
        /// </summary>
        public string T_NGUONKHAC {
            get {
                return this._t_nguonkhac;
            }
            set {
                this._t_nguonkhac = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MUC_HUONG {
            get {
                return this._muc_huong;
            }
            set {
                this._muc_huong = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_BNTT {
            get {
                return this._t_bntt;
            }
            set {
                this._t_bntt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_BNCCT {
            get {
                return this._t_bncct;
            }
            set {
                this._t_bncct = value;
                this.OnPropertyChanged();
            }
        }
        
        public string T_BHTT {
            get {
                return this._t_bhtt;
            }
            set {
                this._t_bhtt = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_KHOA {
            get {
                return this._ma_khoa;
            }
            set {
                this._ma_khoa = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_BAC_SI {
            get {
                return this._ma_bac_si;
            }
            set {
                this._ma_bac_si = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_DICH_VU {
            get {
                return this._ma_dich_vu;
            }
            set {
                this._ma_dich_vu = value;
                this.OnPropertyChanged();
            }
        }
        
        public string NGAY_YL {
            get {
                return this._ngay_yl;
            }
            set {
                this._ngay_yl = value;
                this.OnPropertyChanged();
            }
        }
        
        public string NGAY_TH_YL {
            get {
                return this._ngay_th_yl;
            }
            set {
                this._ngay_th_yl = value;
                this.OnPropertyChanged();
            }
        }
        
        public string MA_PTTT {
            get {
                return this._ma_pttt;
            }
            set {
                this._ma_pttt = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Another plain text member, serialized under its own name with no allowed-value check.
        /// </summary>
        public string NGUON_CTRA {
            get {
                return this._nguon_ctra;
            }
            set {
                this._nguon_ctra = value;
                this.OnPropertyChanged();
            }
        }
        
        public string VET_THUONG_TP {
            get {
                return this._vet_thuong_tp;
            }
            set {
                this._vet_thuong_tp = value;
                this.OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// Declared last, so its element closes each CHI_TIET_THUOC. Like every other setter here,
        /// it stores the value without checks and then notifies.
        /// </summary>
        public string DU_PHONG {
            get {
                return this._du_phong;
            }
            set {
                this._du_phong = value;
                this.OnPropertyChanged();
            }
        }
    }
}
