/*
 * Maps a three-level XML document. The root CHI_TIEU_TRANG_THAI_KCB holds one DSACH_TRANG_THAI_KCB
 * element, which holds one TRANG_THAI_KCB element carrying the string fields. XmlSerializer builds
 * the chain from outer to inner on reading, so callers reach the data through two properties, and
 * each is null when its element is absent. Only the innermost class raises PropertyChanged, so
 * replacing either outer object notifies nothing. Unlike the other record classes there is no
 * XmlIgnore identifier, and every property takes part in the XML.
 */
namespace XMLBHYT
{

	/// <summary>
	/// Only this outer class carries XmlRoot, with an empty namespace, so it is the type to hand to
	/// XmlSerializer for whole documents.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	[System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CHI_TIEU_TRANG_THAI_KCB
	{

		/// <summary>
		/// Null until it is assigned or a DSACH_TRANG_THAI_KCB element is read; when it is null on
		/// writing, the root element is written with no child.
		/// </summary>
		private CHI_TIEU_TRANG_THAI_KCBDSACH_TRANG_THAI_KCB dSACH_TRANG_THAI_KCBField;

		public CHI_TIEU_TRANG_THAI_KCBDSACH_TRANG_THAI_KCB DSACH_TRANG_THAI_KCB
		{
			get
			{
				return this.dSACH_TRANG_THAI_KCBField;
			}
			set
			{
				this.dSACH_TRANG_THAI_KCBField = value;
			}
		}
	}

	/// <summary>
	/// Middle level, an anonymous XML type with no root attribute, serving as the content of the
	/// DSACH_TRANG_THAI_KCB element.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CHI_TIEU_TRANG_THAI_KCBDSACH_TRANG_THAI_KCB
	{

		/// <summary>
		/// A single object rather than an array or list, so this level maps to one TRANG_THAI_KCB
		/// element and may be null.
		/// </summary>
		private CHI_TIEU_TRANG_THAI_KCBDSACH_TRANG_THAI_KCBTRANG_THAI_KCB tRANG_THAI_KCBField;

		public CHI_TIEU_TRANG_THAI_KCBDSACH_TRANG_THAI_KCBTRANG_THAI_KCB TRANG_THAI_KCB
		{
			get
			{
				return this.tRANG_THAI_KCBField;
			}
			set
			{
				this.tRANG_THAI_KCBField = value;
			}
		}
	}

	/// <summary>
	/// Innermost record; its properties become child elements of TRANG_THAI_KCB, each named after
	/// its property.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CHI_TIEU_TRANG_THAI_KCBDSACH_TRANG_THAI_KCBTRANG_THAI_KCB : System.ComponentModel.INotifyPropertyChanged
	{

        /// <summary>
        /// 26 string backing fields; all start null, and a null one is left out when the object is
        /// written.
        /// </summary>
        private string _ma_lk;
        private string _stt;
        private string _ma_bn;
        private string _ho_ten;
        private string _so_cccd;
        private string _ngay_sinh;
        private string _gioi_tinh;
        private string _ma_the_bhyt;
        private string _ma_dkbd;
        private string _gt_the_tu;
        private string _gt_the_den;
        private string _ma_doituong_kcb;
        private string _ngay_vao;
        private string _ma_loai_kcb;
        private string _ma_cskcb;
        private string _ma_dich_vu;
        private string _ten_dich_vu;
        private string _ngay_yl;
        private string _du_phong;
        private string _ly_do_vnt;
        private string _ngay_vao_noi_tru;
        private string _ten_thuoc;
        private string _ma_thuoc;
        private string _ten_vat_tu;
        private string _ma_vat_tu;
        private string _ma_ly_do_vnt;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the property name, so assigning MA_THUOC reports "MA_THUOC";
        /// the ?. makes the call a no-op when there are no subscribers.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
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

        /// <summary>
        /// STT is stored as text, so any ordering done with it compares strings, where "10" comes
        /// before "9".
        /// </summary>
        public string STT
        {
            get => _stt;
            set
            {
                _stt = value;
                OnPropertyChanged();
            }
        }

        public string MA_BN
        {
            get => _ma_bn;
            set
            {
                _ma_bn = value;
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

        public string SO_CCCD
        {
            get => _so_cccd;
            set
            {
                _so_cccd = value;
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

        public string MA_THE_BHYT
        {
            get => _ma_the_bhyt;
            set
            {
                _ma_the_bhyt = value;
                OnPropertyChanged();
            }
        }

        public string MA_DKBD
        {
            get => _ma_dkbd;
            set
            {
                _ma_dkbd = value;
                OnPropertyChanged();
            }
        }

        public string GT_THE_TU
        {
            get => _gt_the_tu;
            set
            {
                _gt_the_tu = value;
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

        public string MA_DOITUONG_KCB
        {
            get => _ma_doituong_kcb;
            set
            {
                _ma_doituong_kcb = value;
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

        public string MA_LOAI_KCB
        {
            get => _ma_loai_kcb;
            set
            {
                _ma_loai_kcb = value;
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

        public string MA_DICH_VU
        {
            get => _ma_dich_vu;
            set
            {
                _ma_dich_vu = value;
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

        public string NGAY_YL
        {
            get => _ngay_yl;
            set
            {
                _ngay_yl = value;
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

        /// <summary>
        /// LY_DO_VNT and MA_LY_DO_VNT further down are two separate properties with separate
        /// elements; setting one leaves the other unchanged.
        /// </summary>
        public string LY_DO_VNT
        {
            get => _ly_do_vnt;
            set
            {
                _ly_do_vnt = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Shares its name with the property on the other two record classes but holds an
        /// independent value on each.
        /// </summary>
        public string NGAY_VAO_NOI_TRU
        {
            get => _ngay_vao_noi_tru;
            set
            {
                _ngay_vao_noi_tru = value;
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

        public string MA_THUOC
        {
            get => _ma_thuoc;
            set
            {
                _ma_thuoc = value;
                OnPropertyChanged();
            }
        }

        public string TEN_VAT_TU
        {
            get => _ten_vat_tu;
            set
            {
                _ten_vat_tu = value;
                OnPropertyChanged();
            }
        }

        public string MA_VAT_TU
        {
            get => _ma_vat_tu;
            set
            {
                _ma_vat_tu = value;
                OnPropertyChanged();
            }
        }

        public string MA_LY_DO_VNT
        {
            get => _ma_ly_do_vnt;
            set
            {
                _ma_ly_do_vnt = value;
                OnPropertyChanged();
            }
        }
    }

}
