/*
 * Holds one record as a flat set of properties that XmlSerializer maps to and from child elements
 * of an unqualified root element named CHI_TIEU_GIAYCHUYENTUYEN. Every setter stores the value and
 * then calls OnPropertyChanged, so bound views and other subscribers see each assignment. XML13ID
 * and XMLKEYID are kept out of the XML and exist only in memory, while the 39 string properties
 * are written and read by name. No property parses or checks its value: dates, codes and names
 * pass through as the exact text that was assigned or read.
 */
namespace XMLBHYT
{

	/// <summary>
	/// XmlRoot with an empty Namespace makes the root element unqualified, so
	/// XmlSerializer.Deserialize rejects a document whose root carries a namespace.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	[System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CHI_TIEU_GIAYCHUYENTUYEN : System.ComponentModel.INotifyPropertyChanged
	{

        /// <summary>
        /// Backing store for XML13ID; because that property is XmlIgnore, a freshly deserialized
        /// object holds 0 here until code assigns it.
        /// </summary>
        private long _xml13id;
        /// <summary>
        /// Same rule as _xml13id: never read from or written to XML, so it is 0 after
        /// deserialization.
        /// </summary>
        private int _xmlkeyid;
        /// <summary>
        /// String backing fields, one per serialized property, all starting null; XmlSerializer
        /// writes no element for a property that is still null, so an unset field yields a missing
        /// element rather than an empty one.
        /// </summary>
        private string _ma_lk;
        private string _so_hoso;
        private string _so_chuyentuyen;
        private string _giay_chuyen_tuyen;
        private string _ma_cskcb;
        private string _ma_noi_di;
        private string _ma_noi_den;
        private string _ho_ten;
        private string _ngay_sinh;
        private string _gioi_tinh;
        private string _ma_quoctich;
        private string _ma_dantoc;
        private string _ma_nghe_nghiep;
        private string _dia_chi;
        private string _ma_the_bhyt;
        private string _gt_the_den;
        private string _ngay_vao;
        private string _ngay_vao_noi_tru;
        private string _ngay_ra;
        private string _dau_hieu_ls;
        private string _chan_doan_rv;
        private string _qt_benhly;
        private string _tomtat_kq;
        private string _pp_dieutri;
        private string _ma_benh_chinh;
        private string _ma_benh_kt;
        private string _ma_benh_yhct;
        private string _ten_dich_vu;
        private string _ten_thuoc;
        /// <summary>
        /// _pp_dieu_tri is separate from _pp_dieutri above; they back PP_DIEU_TRI and PP_DIEUTRI,
        /// two different element names, so both appear in the XML independently.
        /// </summary>
        private string _pp_dieu_tri;
        private string _ma_loai_rv;
        private string _ma_lydo_ct;
        private string _huong_dieu_tri;
        private string _phuongtien_vc;
        private string _hoten_nguoi_ht;
        private string _chucdanh_nguoi_ht;
        private string _ma_bac_si;
        private string _ma_ttdv;
        private string _du_phong;



        /// <summary>
        /// Raised by every setter in this class; it stays null until something subscribes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills name with the calling property, so assigning HO_TEN raises
        /// PropertyChanged with "HO_TEN"; the ?. turns the call into a no-op when nobody has
        /// subscribed.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// XmlIgnore keeps this out of serialized output and makes deserialization skip any XML13ID
        /// element, so the value lives only in memory.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public long XML13ID
        {
            get => _xml13id;
            set
            {
                // The setter does not compare against the old value, so assigning the same number
                // again still raises PropertyChanged.
                _xml13id = value;
                OnPropertyChanged();
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int XMLKEYID
        {
            get => _xmlkeyid;
            set
            {
                _xmlkeyid = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Serialized as element MA_LK; a property with this same name also exists on
        /// CHI_TIEU_GIAYHEN_KHAMLAI and on the TRANG_THAI_KCB record, each holding its own value.
        /// </summary>
        public string MA_LK
        {
            get => _ma_lk;
            set
            {
                _ma_lk = value;
                OnPropertyChanged();
            }
        }

        public string SO_HOSO
        {
            get => _so_hoso;
            set
            {
                _so_hoso = value;
                OnPropertyChanged();
            }
        }

        public string SO_CHUYENTUYEN
        {
            get => _so_chuyentuyen;
            set
            {
                _so_chuyentuyen = value;
                OnPropertyChanged();
            }
        }

        public string GIAY_CHUYEN_TUYEN
        {
            get => _giay_chuyen_tuyen;
            set
            {
                _giay_chuyen_tuyen = value;
                OnPropertyChanged();
            }
        }

        public string MA_CSKCB
        {
            get => _ma_cskcb;
            set
            {
                _ma_cskcb = value;
                OnPropertyChanged();
            }
        }

        public string MA_NOI_DI
        {
            get => _ma_noi_di;
            set
            {
                _ma_noi_di = value;
                OnPropertyChanged();
            }
        }

        public string MA_NOI_DEN
        {
            get => _ma_noi_den;
            set
            {
                _ma_noi_den = value;
                OnPropertyChanged();
            }
        }

        public string HO_TEN
        {
            get => _ho_ten;
            set
            {
                _ho_ten = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Kept as a string, so the serializer writes exactly the assigned text; no date format is
        /// enforced and an invalid date passes through unchanged.
        /// </summary>
        public string NGAY_SINH
        {
            get => _ngay_sinh;
            set
            {
                _ngay_sinh = value;
                OnPropertyChanged();
            }
        }

        public string GIOI_TINH
        {
            get => _gioi_tinh;
            set
            {
                _gioi_tinh = value;
                OnPropertyChanged();
            }
        }

        public string MA_QUOCTICH
        {
            get => _ma_quoctich;
            set
            {
                _ma_quoctich = value;
                OnPropertyChanged();
            }
        }

        public string MA_DANTOC
        {
            get => _ma_dantoc;
            set
            {
                _ma_dantoc = value;
                OnPropertyChanged();
            }
        }

        public string MA_NGHE_NGHIEP
        {
            get => _ma_nghe_nghiep;
            set
            {
                _ma_nghe_nghiep = value;
                OnPropertyChanged();
            }
        }

        public string DIA_CHI
        {
            get => _dia_chi;
            set
            {
                _dia_chi = value;
                OnPropertyChanged();
            }
        }

        public string MA_THE_BHYT
        {
            get => _ma_the_bhyt;
            set
            {
                _ma_the_bhyt = value;
                OnPropertyChanged();
            }
        }

        public string GT_THE_DEN
        {
            get => _gt_the_den;
            set
            {
                _gt_the_den = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// NGAY_VAO, NGAY_VAO_NOI_TRU and NGAY_RA are independent strings; nothing here checks
        /// their order or requires one to be set when another is.
        /// </summary>
        public string NGAY_VAO
        {
            get => _ngay_vao;
            set
            {
                _ngay_vao = value;
                OnPropertyChanged();
            }
        }

        public string NGAY_VAO_NOI_TRU
        {
            get => _ngay_vao_noi_tru;
            set
            {
                _ngay_vao_noi_tru = value;
                OnPropertyChanged();
            }
        }

        public string NGAY_RA
        {
            get => _ngay_ra;
            set
            {
                _ngay_ra = value;
                OnPropertyChanged();
            }
        }

        public string DAU_HIEU_LS
        {
            get => _dau_hieu_ls;
            set
            {
                _dau_hieu_ls = value;
                OnPropertyChanged();
            }
        }

        public string CHAN_DOAN_RV
        {
            get => _chan_doan_rv;
            set
            {
                _chan_doan_rv = value;
                OnPropertyChanged();
            }
        }

        public string QT_BENHLY
        {
            get => _qt_benhly;
            set
            {
                _qt_benhly = value;
                OnPropertyChanged();
            }
        }

        public string TOMTAT_KQ
        {
            get => _tomtat_kq;
            set
            {
                _tomtat_kq = value;
                OnPropertyChanged();
            }
        }

        public string PP_DIEUTRI
        {
            get => _pp_dieutri;
            set
            {
                _pp_dieutri = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like the other code properties, any text is accepted here with no lookup, trimming or
        /// length check.
        /// </summary>
        public string MA_BENH_CHINH
        {
            get => _ma_benh_chinh;
            set
            {
                _ma_benh_chinh = value;
                OnPropertyChanged();
            }
        }

        public string MA_BENH_KT
        {
            get => _ma_benh_kt;
            set
            {
                _ma_benh_kt = value;
                OnPropertyChanged();
            }
        }

        public string MA_BENH_YHCT
        {
            get => _ma_benh_yhct;
            set
            {
                _ma_benh_yhct = value;
                OnPropertyChanged();
            }
        }

        public string TEN_DICH_VU
        {
            get => _ten_dich_vu;
            set
            {
                _ten_dich_vu = value;
                OnPropertyChanged();
            }
        }

        public string TEN_THUOC
        {
            get => _ten_thuoc;
            set
            {
                _ten_thuoc = value;
                OnPropertyChanged();
            }
        }

        public string PP_DIEU_TRI
        {
            get => _pp_dieu_tri;
            set
            {
                _pp_dieu_tri = value;
                OnPropertyChanged();
            }
        }

        public string MA_LOAI_RV
        {
            get => _ma_loai_rv;
            set
            {
                _ma_loai_rv = value;
                OnPropertyChanged();
            }
        }

        public string MA_LYDO_CT
        {
            get => _ma_lydo_ct;
            set
            {
                _ma_lydo_ct = value;
                OnPropertyChanged();
            }
        }

        public string HUONG_DIEU_TRI
        {
            get => _huong_dieu_tri;
            set
            {
                _huong_dieu_tri = value;
                OnPropertyChanged();
            }
        }

        public string PHUONGTIEN_VC
        {
            get => _phuongtien_vc;
            set
            {
                _phuongtien_vc = value;
                OnPropertyChanged();
            }
        }

        public string HOTEN_NGUOI_HT
        {
            get => _hoten_nguoi_ht;
            set
            {
                _hoten_nguoi_ht = value;
                OnPropertyChanged();
            }
        }

        public string CHUCDANH_NGUOI_HT
        {
            get => _chucdanh_nguoi_ht;
            set
            {
                _chucdanh_nguoi_ht = value;
                OnPropertyChanged();
            }
        }

        public string MA_BAC_SI
        {
            get => _ma_bac_si;
            set
            {
                _ma_bac_si = value;
                OnPropertyChanged();
            }
        }

        public string MA_TTDV
        {
            get => _ma_ttdv;
            set
            {
                _ma_ttdv = value;
                OnPropertyChanged();
            }
        }

        public string DU_PHONG
        {
            get => _du_phong;
            set
            {
                _du_phong = value;
                OnPropertyChanged();
            }
        }
    }

}
