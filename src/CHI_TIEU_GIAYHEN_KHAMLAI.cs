/*
 * Holds one record as properties that XmlSerializer maps to child elements of an unqualified root
 * named CHI_TIEU_GIAYHEN_KHAMLAI, raising PropertyChanged on every assignment. It follows the same
 * pattern as CHI_TIEU_GIAYCHUYENTUYEN. XML14ID and XMLKEYID are XmlIgnore and live only in memory,
 * while the 22 string properties are serialized by name. Values are stored exactly as given, with
 * no parsing or validation.
 */
namespace XMLBHYT
{

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	[System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CHI_TIEU_GIAYHEN_KHAMLAI : System.ComponentModel.INotifyPropertyChanged
	{

        /// <summary>
        /// Backing store for XML14ID; since that property is excluded from XML, it is 0 after
        /// deserialization until assigned.
        /// </summary>
        private long _xml14id;
        private int _xmlkeyid;
        /// <summary>
        /// The 22 string backing fields start null; on writing, XmlSerializer omits the element for
        /// each one still null, and on reading a missing element leaves its field null.
        /// </summary>
        private string _ma_lk;
        private string _so_giayhen_kl;
        private string _ma_cskcb;
        private string _ho_ten;
        private string _ngay_sinh;
        private string _gioi_tinh;
        private string _dia_chi;
        private string _ma_the_bhyt;
        private string _gt_the_den;
        private string _ngay_vao;
        private string _ngay_vao_noi_tru;
        private string _ngay_ra;
        private string _ngay_hen_kl;
        private string _chan_doan_rv;
        private string _ma_benh_chinh;
        private string _ma_benh_kt;
        private string _ma_benh_yhct;
        private string _ma_doituong_kcb;
        private string _ma_bac_si;
        private string _ma_ttdv;
        private string _ngay_ct;
        private string _du_phong;



        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// name defaults to the caller's member name, so each setter below reports its own
        /// property, for example "NGAY_HEN_KL".
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// XmlIgnore means this is neither written nor read, unlike the string properties that
        /// follow.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public long XML14ID
        {
            get => _xml14id;
            set
            {
                // Each setter assigns first and raises second, so a handler that reads the
                // property already sees the new value; the event fires even when the value is
                // unchanged.
                _xml14id = value;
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

        public string MA_LK
        {
            get => _ma_lk;
            set
            {
                _ma_lk = value;
                OnPropertyChanged();
            }
        }

        public string SO_GIAYHEN_KL
        {
            get => _so_giayhen_kl;
            set
            {
                _so_giayhen_kl = value;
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

        public string HO_TEN
        {
            get => _ho_ten;
            set
            {
                _ho_ten = value;
                OnPropertyChanged();
            }
        }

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

        /// <summary>
        /// A plain string; nothing relates it to NGAY_RA or NGAY_CT or checks its format.
        /// </summary>
        public string NGAY_HEN_KL
        {
            get => _ngay_hen_kl;
            set
            {
                _ngay_hen_kl = value;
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

        /// <summary>
        /// Present here and on the TRANG_THAI_KCB record but not on CHI_TIEU_GIAYCHUYENTUYEN.
        /// </summary>
        public string MA_DOITUONG_KCB
        {
            get => _ma_doituong_kcb;
            set
            {
                _ma_doituong_kcb = value;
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

        public string NGAY_CT
        {
            get => _ngay_ct;
            set
            {
                _ngay_ct = value;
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
