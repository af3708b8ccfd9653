/*
 * Defines XmlSerializer-mapped classes for three XML documents, each with no namespace and a root
 * element named after its class. CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINH is a root that only holds a
 * wrapped array of CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINHDU_LIEU_GIAY_CHUNG_SINH records.
 * CHI_TIEU_DU_LIEU_GIAY_RA_VIEN and CHI_TIEU_DU_LIEU_TOM_TAT_HO_SO_BENH_AN are each a single flat
 * record at the root. Every record property is backed by a private field, and its setter raises
 * PropertyChanged, so a bound view sees each assignment. The long and int id properties are
 * excluded from XML, and every other public property is a string child element named after the
 * property.
 */
using System;
using System.Xml.Serialization;

namespace XMLBHYT
{
    /// <summary>
    /// AnonymousType = true keeps the serializer from putting a schema type name on this class.
    /// With Namespace = "", the root element is the unqualified class name. IsNullable = false
    /// means a null root is not written as an xsi:nil element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINH
    {

        /// <summary>
        /// Holds the record list exactly as the serializer produces or consumes it. When the
        /// wrapper element is missing from input, this stays null, so callers must check for null
        /// before indexing or counting.
        /// </summary>
        private CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINHDU_LIEU_GIAY_CHUNG_SINH[] dSACH_GIAYCHUNGSINHField;

        /// <summary>
        /// Serializes as a DSACH_GIAYCHUNGSINH wrapper containing one DU_LIEU_GIAY_CHUNG_SINH
        /// element per entry. Because IsNullable = false, a null entry gets no element, so a
        /// three-slot array with one null writes two items.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("DU_LIEU_GIAY_CHUNG_SINH", IsNullable = false)]
        public CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINHDU_LIEU_GIAY_CHUNG_SINH[] DSACH_GIAYCHUNGSINH
        {
            // Returns the stored array reference itself, so element changes made through it are
            // visible to this root.
            get
            {
                return this.dSACH_GIAYCHUNGSINHField;
            }
            // Replaces the whole array and raises no change event, unlike the record classes.
            // Listeners bound to this root are not told when the list is swapped.
            set
            {
                this.dSACH_GIAYCHUNGSINHField = value;
            }
        }
    }

    /// <summary>
    /// No XmlRoot is declared here, so this type is written only as a DU_LIEU_GIAY_CHUNG_SINH item
    /// inside the parent's list. Change notification is per record: each instance raises its own
    /// PropertyChanged.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINHDU_LIEU_GIAY_CHUNG_SINH : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Never written to or read from XML. After deserialization it keeps its default of 0 until
        /// code assigns it.
        /// </summary>
        private long _xml9id;
        /// <summary>
        /// XmlIgnore removes this property from the XML mapping, but its setter still raises
        /// PropertyChanged, so assigning it notifies listeners like any other field.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public long XML9ID { get { return _xml9id; } set { _xml9id = value; OnPropertyChanged(); } }

        /// <summary>
        /// Also kept out of the XML. A freshly deserialized record holds 0 here until code sets it.
        /// </summary>
        private int _xmlkeyid;
        [System.Xml.Serialization.XmlIgnore]
        public int XMLKEYID { get { return _xmlkeyid; } set { _xmlkeyid = value; OnPropertyChanged(); } }

        /// <summary>
        /// The serialized fields start here. Each is written as an element with the property's own
        /// name. A null value produces no element, and a missing element leaves the property null.
        /// </summary>
        private string _ma_lk;
        public string MA_LK { get { return _ma_lk; } set { _ma_lk = value; OnPropertyChanged(); } }

        /// <summary>
        /// The serializer assigns values as raw text and performs no format or length check, so
        /// validation must happen before writing.
        /// </summary>
        private string _ma_bhxh_nnd;
        public string MA_BHXH_NND { get { return _ma_bhxh_nnd; } set { _ma_bhxh_nnd = value; OnPropertyChanged(); } }

        private string _ma_the_nnd;
        public string MA_THE_NND { get { return _ma_the_nnd; } set { _ma_the_nnd = value; OnPropertyChanged(); } }

        private string _ho_ten_nnd;
        public string HO_TEN_NND { get { return _ho_ten_nnd; } set { _ho_ten_nnd = value; OnPropertyChanged(); } }

        /// <summary>
        /// Stored as text, so the serializer passes any date-like value through unchanged and never
        /// interprets or reformats it.
        /// </summary>
        private string _ngaysinh_nnd;
        public string NGAYSINH_NND { get { return _ngaysinh_nnd; } set { _ngaysinh_nnd = value; OnPropertyChanged(); } }

        private string _ma_dantoc_nnd;
        public string MA_DANTOC_NND { get { return _ma_dantoc_nnd; } set { _ma_dantoc_nnd = value; OnPropertyChanged(); } }

        private string _so_cccd_nnd;
        public string SO_CCCD_NND { get { return _so_cccd_nnd; } set { _so_cccd_nnd = value; OnPropertyChanged(); } }

        private string _ngaycap_cccd_nnd;
        public string NGAYCAP_CCCD_NND { get { return _ngaycap_cccd_nnd; } set { _ngaycap_cccd_nnd = value; OnPropertyChanged(); } }

        private string _noicap_cccd_nnd;
        public string NOICAP_CCCD_NND { get { return _noicap_cccd_nnd; } set { _noicap_cccd_nnd = value; OnPropertyChanged(); } }

        private string _noi_cu_tru_nnd;
        public string NOI_CU_TRU_NND { get { return _noi_cu_tru_nnd; } set { _noi_cu_tru_nnd = value; OnPropertyChanged(); } }

        private string _ma_quoctich;
        public string MA_QUOCTICH { get { return _ma_quoctich; } set { _ma_quoctich = value; OnPropertyChanged(); } }

        private string _matinh_cu_tru;
        public string MATINH_CU_TRU { get { return _matinh_cu_tru; } set { _matinh_cu_tru = value; OnPropertyChanged(); } }

        private string _mahuyen_cu_tru;
        public string MAHUYEN_CU_TRU { get { return _mahuyen_cu_tru; } set { _mahuyen_cu_tru = value; OnPropertyChanged(); } }

        private string _maxa_cu_tru;
        public string MAXA_CU_TRU { get { return _maxa_cu_tru; } set { _maxa_cu_tru = value; OnPropertyChanged(); } }

        private string _ho_ten_cha;
        public string HO_TEN_CHA { get { return _ho_ten_cha; } set { _ho_ten_cha = value; OnPropertyChanged(); } }

        private string _ma_the_tam;
        public string MA_THE_TAM { get { return _ma_the_tam; } set { _ma_the_tam = value; OnPropertyChanged(); } }

        private string _ho_ten_con;
        public string HO_TEN_CON { get { return _ho_ten_con; } set { _ho_ten_con = value; OnPropertyChanged(); } }

        private string _gioi_tinh_con;
        public string GIOI_TINH_CON { get { return _gioi_tinh_con; } set { _gioi_tinh_con = value; OnPropertyChanged(); } }

        /// <summary>
        /// Kept as a string rather than a number, so leading zeros round-trip: "01" read from XML
        /// is written back as "01", not "1".
        /// </summary>
        private string _so_con;
        public string SO_CON { get { return _so_con; } set { _so_con = value; OnPropertyChanged(); } }

        private string _lan_sinh;
        public string LAN_SINH { get { return _lan_sinh; } set { _lan_sinh = value; OnPropertyChanged(); } }

        private string _so_con_song;
        public string SO_CON_SONG { get { return _so_con_song; } set { _so_con_song = value; OnPropertyChanged(); } }

        /// <summary>
        /// As text, any decimal separator or unit in the input is preserved exactly. Nothing here
        /// converts it to a number.
        /// </summary>
        private string _can_nang_con;
        public string CAN_NANG_CON { get { return _can_nang_con; } set { _can_nang_con = value; OnPropertyChanged(); } }

        private string _ngay_sinh_con;
        public string NGAY_SINH_CON { get { return _ngay_sinh_con; } set { _ngay_sinh_con = value; OnPropertyChanged(); } }

        private string _noi_sinh_con;
        public string NOI_SINH_CON { get { return _noi_sinh_con; } set { _noi_sinh_con = value; OnPropertyChanged(); } }

        private string _tinh_trang_con;
        public string TINH_TRANG_CON { get { return _tinh_trang_con; } set { _tinh_trang_con = value; OnPropertyChanged(); } }

        private string _sinhcon_phauthuat;
        public string SINHCON_PHAUTHUAT { get { return _sinhcon_phauthuat; } set { _sinhcon_phauthuat = value; OnPropertyChanged(); } }

        private string _sinhcon_duoi32tuan;
        public string SINHCON_DUOI32TUAN { get { return _sinhcon_duoi32tuan; } set { _sinhcon_duoi32tuan = value; OnPropertyChanged(); } }

        private string _ghi_chu;
        public string GHI_CHU { get { return _ghi_chu; } set { _ghi_chu = value; OnPropertyChanged(); } }

        private string _nguoi_do_de;
        public string NGUOI_DO_DE { get { return _nguoi_do_de; } set { _nguoi_do_de = value; OnPropertyChanged(); } }

        private string _nguoi_ghi_phieu;
        public string NGUOI_GHI_PHIEU { get { return _nguoi_ghi_phieu; } set { _nguoi_ghi_phieu = value; OnPropertyChanged(); } }

        private string _ngay_ct;
        public string NGAY_CT { get { return _ngay_ct; } set { _ngay_ct = value; OnPropertyChanged(); } }

        private string _so;
        /// <summary>
        /// Like every setter here, this raises PropertyChanged on every assignment, even when the
        /// new value equals the old one.
        /// </summary>
        public string SO { get { return _so; } set { _so = value; OnPropertyChanged(); } }

        private string _quyen_so;
        public string QUYEN_SO { get { return _quyen_so; } set { _quyen_so = value; OnPropertyChanged(); } }

        private string _ma_ttdv;
        /// <summary>
        /// The last serialized field of this record. Nothing after it in the class is mapped to
        /// XML.
        /// </summary>
        public string MA_TTDV { get { return _ma_ttdv; } set { _ma_ttdv = value; OnPropertyChanged(); } }


        /// <summary>
        /// Only subscribers attached after construction receive changes. An instance the serializer
        /// builds has none while its setters run, so loading raises no visible events.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name. For example, setting HO_TEN_CON
        /// passes "HO_TEN_CON", so no setter needs a string literal that could drift from the
        /// property name.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // The null-conditional call skips raising when nothing is subscribed. Handlers run
            // synchronously on the thread that performed the assignment.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Declared as a root, so its fields appear directly under the root element with no list
    /// wrapper, and each document carries exactly one such record.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CHI_TIEU_DU_LIEU_GIAY_RA_VIEN : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Excluded from XML and 0 after loading. It has its own name here, parallel to the id in
        /// the other classes.
        /// </summary>
        private long _xml7id;
        [System.Xml.Serialization.XmlIgnore]
        public long XML7ID { get { return _xml7id; } set { _xml7id = value; OnPropertyChanged(); } }

        /// <summary>
        /// Excluded from XML, with the same 0-until-set rule as the other id property.
        /// </summary>
        private int _xmlkeyid;
        [System.Xml.Serialization.XmlIgnore]
        public int XMLKEYID { get { return _xmlkeyid; } set { _xmlkeyid = value; OnPropertyChanged(); } }

        /// <summary>
        /// Serialized text fields begin here, with the same null-means-absent rule as in the list
        /// record.
        /// </summary>
        private string _ma_lk;
        public string MA_LK { get { return _ma_lk; } set { _ma_lk = value; OnPropertyChanged(); } }

        private string _so_luu_tru;
        public string SO_LUU_TRU { get { return _so_luu_tru; } set { _so_luu_tru = value; OnPropertyChanged(); } }

        private string _ma_yte;
        public string MA_YTE { get { return _ma_yte; } set { _ma_yte = value; OnPropertyChanged(); } }

        private string _ma_khoa_rv;
        public string MA_KHOA_RV { get { return _ma_khoa_rv; } set { _ma_khoa_rv = value; OnPropertyChanged(); } }

        /// <summary>
        /// Held as raw text, so ordering or comparing two such values as strings is not
        /// chronological unless their format guarantees it.
        /// </summary>
        private string _ngay_vao;
        public string NGAY_VAO { get { return _ngay_vao; } set { _ngay_vao = value; OnPropertyChanged(); } }

        private string _ngay_ra;
        public string NGAY_RA { get { return _ngay_ra; } set { _ngay_ra = value; OnPropertyChanged(); } }

        private string _ma_dinh_chi_thai;
        public string MA_DINH_CHI_THAI { get { return _ma_dinh_chi_thai; } set { _ma_dinh_chi_thai = value; OnPropertyChanged(); } }

        private string _nguyennhan_dinhchi;
        public string NGUYENNHAN_DINHCHI { get { return _nguyennhan_dinhchi; } set { _nguyennhan_dinhchi = value; OnPropertyChanged(); } }

        /// <summary>
        /// Stored unparsed. Any format the producer used is kept exactly on the way back out.
        /// </summary>
        private string _thoigian_dinhchi;
        public string THOIGIAN_DINHCHI { get { return _thoigian_dinhchi; } set { _thoigian_dinhchi = value; OnPropertyChanged(); } }

        /// <summary>
        /// A string field, so a value like "08" keeps its leading zero through a read/write cycle.
        /// </summary>
        private string _tuoi_thai;
        public string TUOI_THAI { get { return _tuoi_thai; } set { _tuoi_thai = value; OnPropertyChanged(); } }

        private string _chan_doan_rv;
        public string CHAN_DOAN_RV { get { return _chan_doan_rv; } set { _chan_doan_rv = value; OnPropertyChanged(); } }

        private string _pp_dieutri;
        public string PP_DIEUTRI { get { return _pp_dieutri; } set { _pp_dieutri = value; OnPropertyChanged(); } }

        private string _ghi_chu;
        public string GHI_CHU { get { return _ghi_chu; } set { _ghi_chu = value; OnPropertyChanged(); } }

        private string _ma_ttdv;
        public string MA_TTDV { get { return _ma_ttdv; } set { _ma_ttdv = value; OnPropertyChanged(); } }

        private string _ma_bs;
        public string MA_BS { get { return _ma_bs; } set { _ma_bs = value; OnPropertyChanged(); } }

        private string _ten_bs;
        public string TEN_BS { get { return _ten_bs; } set { _ten_bs = value; OnPropertyChanged(); } }

        private string _ngay_ct;
        public string NGAY_CT { get { return _ngay_ct; } set { _ngay_ct = value; OnPropertyChanged(); } }

        private string _ma_cha;
        public string MA_CHA { get { return _ma_cha; } set { _ma_cha = value; OnPropertyChanged(); } }

        private string _ma_me;
        public string MA_ME { get { return _ma_me; } set { _ma_me = value; OnPropertyChanged(); } }

        private string _ma_the_tam;
        public string MA_THE_TAM { get { return _ma_the_tam; } set { _ma_the_tam = value; OnPropertyChanged(); } }

        private string _ho_ten_cha;
        public string HO_TEN_CHA { get { return _ho_ten_cha; } set { _ho_ten_cha = value; OnPropertyChanged(); } }

        private string _ho_ten_me;
        public string HO_TEN_ME { get { return _ho_ten_me; } set { _ho_ten_me = value; OnPropertyChanged(); } }

        /// <summary>
        /// Although it may hold a count, it is text here. Arithmetic on it requires the caller to
        /// parse it and handle non-numeric content.
        /// </summary>
        private string _so_ngay_nghi;
        public string SO_NGAY_NGHI { get { return _so_ngay_nghi; } set { _so_ngay_nghi = value; OnPropertyChanged(); } }

        private string _ngoaitru_tungay;
        public string NGOAITRU_TUNGAY { get { return _ngoaitru_tungay; } set { _ngoaitru_tungay = value; OnPropertyChanged(); } }

        private string _ngoaitru_denngay;
        public string NGOAITRU_DENNGAY { get { return _ngoaitru_denngay; } set { _ngoaitru_denngay = value; OnPropertyChanged(); } }

        /// <summary>
        /// An ordinary string element. Null omits it from the output, and an empty string writes an
        /// empty element.
        /// </summary>
        private string _du_phong;
        public string DU_PHONG { get { return _du_phong; } set { _du_phong = value; OnPropertyChanged(); } }

        /// <summary>
        /// Raised from every setter below, including the two XmlIgnore ids, with the property name
        /// as the argument.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same helper as in the other classes, and each class keeps its own copy with its own
        /// event.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Also a root: one flat record per document, laid out the same way as
    /// CHI_TIEU_DU_LIEU_GIAY_RA_VIEN but with its own field set.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CHI_TIEU_DU_LIEU_TOM_TAT_HO_SO_BENH_AN : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Not serialized. It stays 0 after deserialization until code sets it.
        /// </summary>
        private long _xml8id;
        [System.Xml.Serialization.XmlIgnore]
        public long XML8ID { get { return _xml8id; } set { _xml8id = value; OnPropertyChanged(); } }

        /// <summary>
        /// Also excluded from XML.
        /// </summary>
        private int _xmlkeyid;
        [System.Xml.Serialization.XmlIgnore]
        public int XMLKEYID { get { return _xmlkeyid; } set { _xmlkeyid = value; OnPropertyChanged(); } }

        /// <summary>
        /// XML-mapped fields start here. Each string becomes a same-named child of the root
        /// element.
        /// </summary>
        private string _ma_lk;
        public string MA_LK { get { return _ma_lk; } set { _ma_lk = value; OnPropertyChanged(); } }

        private string _ma_loai_kcb;
        public string MA_LOAI_KCB { get { return _ma_loai_kcb; } set { _ma_loai_kcb = value; OnPropertyChanged(); } }

        private string _ho_ten_cha;
        public string HO_TEN_CHA { get { return _ho_ten_cha; } set { _ho_ten_cha = value; OnPropertyChanged(); } }

        private string _ho_ten_me;
        public string HO_TEN_ME { get { return _ho_ten_me; } set { _ho_ten_me = value; OnPropertyChanged(); } }

        private string _nguoi_giam_ho;
        public string NGUOI_GIAM_HO { get { return _nguoi_giam_ho; } set { _nguoi_giam_ho = value; OnPropertyChanged(); } }

        private string _don_vi;
        public string DON_VI { get { return _don_vi; } set { _don_vi = value; OnPropertyChanged(); } }

        private string _ngay_vao;
        public string NGAY_VAO { get { return _ngay_vao; } set { _ngay_vao = value; OnPropertyChanged(); } }

        private string _ngay_ra;
        public string NGAY_RA { get { return _ngay_ra; } set { _ngay_ra = value; OnPropertyChanged(); } }

        private string _chan_doan_vao;
        public string CHAN_DOAN_VAO { get { return _chan_doan_vao; } set { _chan_doan_vao = value; OnPropertyChanged(); } }

        private string _chan_doan_rv;
        public string CHAN_DOAN_RV { get { return _chan_doan_rv; } set { _chan_doan_rv = value; OnPropertyChanged(); } }

        /// <summary>
        /// Can hold long free text. The serializer escapes characters such as &lt; and &amp; on
        /// write and restores them on read.
        /// </summary>
        private string _qt_benhly;
        public string QT_BENHLY { get { return _qt_benhly; } set { _qt_benhly = value; OnPropertyChanged(); } }

        private string _tomtat_kq;
        public string TOMTAT_KQ { get { return _tomtat_kq; } set { _tomtat_kq = value; OnPropertyChanged(); } }

        private string _pp_dieutri;
        public string PP_DIEUTRI { get { return _pp_dieutri; } set { _pp_dieutri = value; OnPropertyChanged(); } }

        private string _ngay_sinhcon;
        public string NGAY_SINHCON { get { return _ngay_sinhcon; } set { _ngay_sinhcon = value; OnPropertyChanged(); } }

        private string _ngay_conchet;
        public string NGAY_CONCHET { get { return _ngay_conchet; } set { _ngay_conchet = value; OnPropertyChanged(); } }

        /// <summary>
        /// Stored as text, so any numeric meaning must be parsed by the caller, and the serializer
        /// accepts any content.
        /// </summary>
        private string _so_conchet;
        public string SO_CONCHET { get { return _so_conchet; } set { _so_conchet = value; OnPropertyChanged(); } }

        private string _ket_qua_dtri;
        public string KET_QUA_DTRI { get { return _ket_qua_dtri; } set { _ket_qua_dtri = value; OnPropertyChanged(); } }

        private string _ghi_chu;
        public string GHI_CHU { get { return _ghi_chu; } set { _ghi_chu = value; OnPropertyChanged(); } }

        private string _ma_ttdv;
        public string MA_TTDV { get { return _ma_ttdv; } set { _ma_ttdv = value; OnPropertyChanged(); } }

        private string _ngay_ct;
        public string NGAY_CT { get { return _ngay_ct; } set { _ngay_ct = value; OnPropertyChanged(); } }

        /// <summary>
        /// Shares its element name with the same field in the other two classes, but each class
        /// serializes it independently.
        /// </summary>
        private string _ma_the_tam;
        public string MA_THE_TAM { get { return _ma_the_tam; } set { _ma_the_tam = value; OnPropertyChanged(); } }

        /// <summary>
        /// The last serialized element of this document, written after every field declared above
        /// it.
        /// </summary>
        private string _du_phong;
        public string DU_PHONG { get { return _du_phong; } set { _du_phong = value; OnPropertyChanged(); } }

        /// <summary>
        /// Subscribers receive the name of each property as it is assigned, including repeated
        /// assignments of the same value.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // If there are no subscribers, the assignment only updates the backing field.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
    }
}
