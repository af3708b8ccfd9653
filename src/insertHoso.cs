/*
 * Collects one record, made of a header, a summary section and optional detail sections, and
 * stores it in PostgreSQL with one SQL statement. A caller builds an instance, calls the xml0 to
 * xml14 methods for the sections the record has, sets keyfilename, and then hands the instance to
 * the static insert. Single-entry sections are copied into scalar string properties. List sections
 * are turned column by column into parallel string arrays of equal length, one array per database
 * column. insert chains a header row into xmlkey, each non-empty section into its own table and
 * the summary row into xml1tonghop under the generated key, and returns that key or 0; Dapper
 * reads the parameters from the instance's public properties by name, so property names and @
 * placeholders must match exactly.
 */
using Dapper;
using Npgsql;
using System.Linq;
using System.Windows;

namespace XMLBHYT
{
    /// <summary>
    /// Holds one record between parsing and storage. The section methods only assign properties and
    /// never touch the database, so they can run in any order and for any subset of sections before
    /// insert. Calling a section method twice replaces the earlier values instead of adding to
    /// them, because every assignment overwrites the whole scalar or the whole array.
    /// </summary>
    class insertHoso
    {
        /// <summary>
        /// Fills the xmlkey header fields from a parsed GIAMDINHHS. gd.THONGTINHOSO and
        /// gd.THONGTINDONVI are dereferenced without checks. A null THONGTINHOSO throws before
        /// anything is assigned, while a null THONGTINDONVI throws only after soluonghoso and
        /// ngaylap already hold the parsed values.
        /// </summary>
        public insertHoso(GIAMDINHHS gd)
        {
            this.soluonghoso = gd.THONGTINHOSO.SOLUONGHOSO;
            this.ngaylap = gd.THONGTINHOSO.NGAYLAP;
            // Replaces the initializer value of macskcb even when MACSKCB is null; in that case
            // insert sends a null @macskcb, not the initializer.
            this.macskcb = gd.THONGTINDONVI.MACSKCB;
        }
        /// <summary>
        /// Keeps the property initializers, so macskcb and soluonghoso hold their defaults and
        /// ngaylap stays null. keyfilename and the section data must still be set by the caller
        /// before insert.
        /// </summary>
        public insertHoso()
        {

        }
        /// <summary>
        /// This initial value reaches the database only when the parameterless constructor was
        /// used, because the other constructor always overwrites it.
        /// </summary>
        public string macskcb { get; set; } = "40021";
        public int soluonghoso { get; set; } = 1;

        /// <summary>
        /// Static, so each of these arrays is a single slot for the whole process: every instance
        /// and every thread reads and writes the same array, and an assignment from one caller
        /// replaces the value seen by all the others.
        /// </summary>
        public static string[] madiachis { get; set; }
   
        public static string[] mayhcts { get; set; }       
  
        public static string[] makhoas { get; set; }       
        
        public static string[] nvyttennhanviens { get; set; }
    
        public static string[] nvytmadinhdanhs { get; set; }
   
        public static string[] truongkhoatennhanviens { get; set; }
       
        public static string[] truongkhoamadinhdanhs { get; set; }
     
        public static string[] icdxs { get; set; }
      
        public static string[] tthuocs { get; set; }
      
        public static string[] ttvattus { get; set; }
   
        public static string[] ttdvkts { get; set; }
     
        public static string[] ttdvktsnew { get; set; }
    
        public static string[] ehcttdvkts { get; set; }
        /// <summary>
        /// Copies the single check-in entry field by field; MA_LK is also the patientrecordid under
        /// which doTheard files its failures. DSACH_TRANG_THAI_KCB must be non-null.
        /// </summary>
        public void xml0(CHI_TIEU_TRANG_THAI_KCB kcb)
        {
            // TRANG_THAI_KCB is read as one entry, not as a list, so only one set of values lands
            // here. Nothing checks it for null, so a missing entry throws NullReferenceException
            // on the next line, before any property changes.
            var rs = kcb.DSACH_TRANG_THAI_KCB.TRANG_THAI_KCB;
            // xml1 also writes patientrecordid. When both methods run, the one called last decides
            // the value that insert stores on the xmlkey row.
            this.patientrecordid = rs.MA_LK;
            // The remaining fields are copied one to one, with no trimming, validation or
            // conversion, so a null field in the source stays null in its property.
            this.xml0checkinma_lk = rs.MA_LK;
            this.xml0checkinstt = rs.STT;
            this.xml0checkinma_bn = rs.MA_BN;
            this.xml0checkinho_ten = rs.HO_TEN;
            this.xml0checkinso_cccd = rs.SO_CCCD;
            this.xml0checkinngay_sinh = rs.NGAY_SINH;
            this.xml0checkingioi_tinh = rs.GIOI_TINH;
            this.xml0checkinma_the_bhyt = rs.MA_THE_BHYT;
            this.xml0checkinma_dkbd = rs.MA_DKBD;
            this.xml0checkingt_the_tu = rs.GT_THE_TU;
            this.xml0checkingt_the_den = rs.GT_THE_DEN;
            this.xml0checkinma_doituong_kcb = rs.MA_DOITUONG_KCB;
            this.xml0checkinngay_vao = rs.NGAY_VAO;
            this.xml0checkinma_loai_kcb = rs.MA_LOAI_KCB;
            this.xml0checkinma_cskcb = rs.MA_CSKCB;
            this.xml0checkinma_dich_vu = rs.MA_DICH_VU;
            this.xml0checkinten_dich_vu = rs.TEN_DICH_VU;
            this.xml0checkinngay_yl = rs.NGAY_YL;
            this.xml0checkindu_phong = rs.DU_PHONG;
            this.xml0checkin_ly_do_vnt = rs.LY_DO_VNT;
            this.xml0checkinngay_vao_noi_tru = rs.NGAY_VAO_NOI_TRU;
            this.xml0checkinten_thuoc = rs.TEN_THUOC;
            this.xml0checkinma_thuoc = rs.MA_THUOC;
            this.xml0checkinten_vat_tu = rs.TEN_VAT_TU;
            this.xml0checkinma_vat_tu = rs.MA_VAT_TU;
            this.xml0checkin_ma_ly_do_vnt = rs.MA_LY_DO_VNT;
        }
        /// <summary>
        /// Copies the summary section, the only section whose table insert always writes. Every
        /// field is taken as the string it arrived as. A null tonghop throws at the first line,
        /// before any property is assigned.
        /// </summary>
        public void xml1(TONG_HOP tonghop)
        {
            this.probj = tonghop.probj;
            this.hoten130 = tonghop.hoten130;
            this.phieuhen = tonghop.phieuhen;
            // patientrecordid and xml1tonghopma_lk get the same value here, so the xmlkey header
            // row and the xml1tonghop row carry the same ma_lk unless xml0 runs afterwards with a
            // different MA_LK.
            this.patientrecordid = tonghop.MA_LK;
            this.xml1tonghopma_lk = tonghop.MA_LK;
            this.xml1tonghopstt = tonghop.STT;
            this.xml1tonghopma_bn = tonghop.MA_BN;
            this.xml1tonghopho_ten = tonghop.HO_TEN;
            this.xml1tonghopso_cccd = tonghop.SO_CCCD;
            this.xml1tonghopngay_sinh = tonghop.NGAY_SINH;
            this.xml1tonghopgioi_tinh = tonghop.GIOI_TINH;
            this.xml1tonghopma_quoctich = tonghop.MA_QUOCTICH;
            this.xml1tonghopma_dantoc = tonghop.MA_DANTOC;
            this.xml1tonghopma_nghe_nghiep = tonghop.MA_NGHE_NGHIEP;
            // The address text and the three residence codes below it are separate parameters;
            // nothing here derives the codes from the text or the text from the codes.
            this.xml1tonghopdia_chi = tonghop.DIA_CHI;
            this.xml1tonghopmatinh_cu_tru = tonghop.MATINH_CU_TRU;
            this.xml1tonghopmahuyen_cu_tru = tonghop.MAHUYEN_CU_TRU;
            this.xml1tonghopmaxa_cu_tru = tonghop.MAXA_CU_TRU;
            this.xml1tonghopdien_thoai = tonghop.DIEN_THOAI;
            // MA_THE_BHYT and the GT_THE_TU and GT_THE_DEN pair are kept as raw strings. No date
            // parsing happens, so whatever format the source used reaches the database unchanged.
            this.xml1tonghopma_the_bhyt = tonghop.MA_THE_BHYT;
            this.xml1tonghopma_dkbd = tonghop.MA_DKBD;
            this.xml1tonghopgt_the_tu = tonghop.GT_THE_TU;
            this.xml1tonghopgt_the_den = tonghop.GT_THE_DEN;
            this.xml1tonghopngay_mien_cct = tonghop.NGAY_MIEN_CCT;
            this.xml1tonghoply_do_vv = tonghop.LY_DO_VV;
            this.xml1tonghoply_do_vnt = tonghop.LY_DO_VNT;
            this.xml1tonghopma_ly_do_vnt = tonghop.MA_LY_DO_VNT;
            this.xml1tonghopchan_doan_vao = tonghop.CHAN_DOAN_VAO;
            this.xml1tonghopchan_doan_rv = tonghop.CHAN_DOAN_RV;
            this.xml1tonghopma_benh_chinh = tonghop.MA_BENH_CHINH;
            this.xml1tonghopma_benh_kt = tonghop.MA_BENH_KT;
            this.xml1tonghopma_benh_yhct = tonghop.MA_BENH_YHCT;
            this.xml1tonghopma_pttt_qt = tonghop.MA_PTTT_QT;
            this.xml1tonghopma_doituong_kcb = tonghop.MA_DOITUONG_KCB;
            this.xml1tonghopma_noi_di = tonghop.MA_NOI_DI;
            this.xml1tonghopma_noi_den = tonghop.MA_NOI_DEN;
            this.xml1tonghopma_tai_nan = tonghop.MA_TAI_NAN;
            // NGAY_VAO, NGAY_VAO_NOI_TRU and NGAY_RA stay strings, and no ordering between them is
            // checked here.
            this.xml1tonghopngay_vao = tonghop.NGAY_VAO;
            this.xml1tonghopngay_vao_noi_tru = tonghop.NGAY_VAO_NOI_TRU;
            this.xml1tonghopngay_ra = tonghop.NGAY_RA;
            this.xml1tonghopgiay_chuyen_tuyen = tonghop.GIAY_CHUYEN_TUYEN;
            this.xml1tonghopso_ngay_dtri = tonghop.SO_NGAY_DTRI;
            this.xml1tonghoppp_dieu_tri = tonghop.PP_DIEU_TRI;
            this.xml1tonghopket_qua_dtri = tonghop.KET_QUA_DTRI;
            this.xml1tonghopma_loai_rv = tonghop.MA_LOAI_RV;
            this.xml1tonghopghi_chu = tonghop.GHI_CHU;
            this.xml1tonghopngay_ttoan = tonghop.NGAY_TTOAN;
            // The amounts from T_THUOC down to T_BHTT_GDV are copied as strings. Nothing in this
            // file sums them or compares them with the detail arrays filled by xml2 and xml3.
            this.xml1tonghopt_thuoc = tonghop.T_THUOC;
            this.xml1tonghopt_vtyt = tonghop.T_VTYT;
            this.xml1tonghopt_tongchi_bv = tonghop.T_TONGCHI_BV;
            this.xml1tonghopt_tongchi_bh = tonghop.T_TONGCHI_BH;
            this.xml1tonghopt_bntt = tonghop.T_BNTT;
            this.xml1tonghopt_bncct = tonghop.T_BNCCT;
            this.xml1tonghopt_bhtt = tonghop.T_BHTT;
            this.xml1tonghopt_nguonkhac = tonghop.T_NGUONKHAC;
            this.xml1tonghopt_bhtt_gdv = tonghop.T_BHTT_GDV;
            this.xml1tonghopnam_qt = tonghop.NAM_QT;
            this.xml1tonghopthang_qt = tonghop.THANG_QT;
            // MA_LOAI_KCB also exists in the xml0 and xml8 sections. Each section's copy is held
            // and stored independently, and no code here compares them.
            this.xml1tonghopma_loai_kcb = tonghop.MA_LOAI_KCB;
            this.xml1tonghopma_khoa = tonghop.MA_KHOA;
            this.xml1tonghopma_cskcb = tonghop.MA_CSKCB;
            this.xml1tonghopma_khuvuc = tonghop.MA_KHUVUC;
            this.xml1tonghopcan_nang = tonghop.CAN_NANG;
            this.xml1tonghopcan_nang_con = tonghop.CAN_NANG_CON;
            this.xml1tonghopnam_nam_lien_tuc = tonghop.NAM_NAM_LIEN_TUC;
            this.xml1tonghopngay_tai_kham = tonghop.NGAY_TAI_KHAM;
            this.xml1tonghopma_hsba = tonghop.MA_HSBA;
            this.xml1tonghopma_ttdv = tonghop.MA_TTDV;
            this.xml1tonghopnhom_mau = tonghop.NHOM_MAU;
            this.xml1tonghopdu_phong = tonghop.DU_PHONG;
        }

        /// <summary>
        /// Pivots the DSACH_CHI_TIET_THUOC list from rows into columns: each property below
        /// receives one array holding that field for every entry, in list order. Index i of every
        /// array therefore describes entry i, and insert relies on this when it unnests the arrays
        /// side by side. An empty list yields 39 empty arrays, and insert then leaves the table
        /// out. A null list makes the first Select throw ArgumentNullException before any array is
        /// assigned.
        /// </summary>
        public void xml2(CHITIEU_CHITIET_THUOC thuoc)
        {
            // Each Select walks the whole list again, 39 passes in all, so the list must not
            // change while this method runs. For example, three entries with MA_LK values A, B and
            // C give {A, B, C} here and three-element arrays on every following line.
            this.xml2thuocma_lks = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.MA_LK).ToArray();
            // STT is stored as data only. Nothing here sorts the entries by it, so the arrays keep
            // the list's own order.
            this.xml2thuocstts = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.STT).ToArray();
            this.xml2thuocma_thuocs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.MA_THUOC).ToArray();
            this.xml2thuocma_pp_chebiens = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.MA_PP_CHEBIEN).ToArray();
            this.xml2thuocma_cskcb_thuocs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.MA_CSKCB_THUOC).ToArray();
            this.xml2thuocma_nhoms = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.MA_NHOM).ToArray();
            this.xml2thuocten_thuocs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.TEN_THUOC).ToArray();
            this.xml2thuocdon_vi_tinhs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.DON_VI_TINH).ToArray();
            this.xml2thuocham_luongs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.HAM_LUONG).ToArray();
            this.xml2thuocduong_dungs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.DUONG_DUNG).ToArray();
            this.xml2thuocdang_bao_ches = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.DANG_BAO_CHE).ToArray();
            this.xml2thuoclieu_dungs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.LIEU_DUNG).ToArray();
            this.xml2thuoccach_dungs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.CACH_DUNG).ToArray();
            this.xml2thuocso_dang_kys = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.SO_DANG_KY).ToArray();
            this.xml2thuoctt_thaus = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.TT_THAU).ToArray();
            this.xml2thuocpham_vis = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.PHAM_VI).ToArray();
            this.xml2thuoctyle_tt_bhs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.TYLE_TT_BH).ToArray();
            // SO_LUONG, DON_GIA and the THANH_TIEN amounts travel as separate strings per entry;
            // no product or rounding is computed from them.
            this.xml2thuocso_luongs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.SO_LUONG).ToArray();
            this.xml2thuocdon_gias = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.DON_GIA).ToArray();
            this.xml2thuocthanh_tien_bvs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.THANH_TIEN_BV).ToArray();
            this.xml2thuocthanh_tien_bhs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.THANH_TIEN_BH).ToArray();
            this.xml2thuoct_nguonkhac_nsnns = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.T_NGUONKHAC_NSNN).ToArray();
            this.xml2thuoct_nguonkhac_vtnns = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.T_NGUONKHAC_VTNN).ToArray();
            this.xml2thuoct_nguonkhac_vttns = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.T_NGUONKHAC_VTTN).ToArray();
            this.xml2thuoct_nguonkhac_cls = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.T_NGUONKHAC_CL).ToArray();
            this.xml2thuoct_nguonkhacs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.T_NGUONKHAC).ToArray();
            this.xml2thuocmuc_huongs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.MUC_HUONG).ToArray();
            this.xml2thuoct_bntts = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.T_BNTT).ToArray();
            this.xml2thuoct_bnccts = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.T_BNCCT).ToArray();
            this.xml2thuoct_bhtts = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.T_BHTT).ToArray();
            this.xml2thuocma_khoas = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.MA_KHOA).ToArray();
            this.xml2thuocma_bac_sis = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.MA_BAC_SI).ToArray();
            this.xml2thuocma_dich_vus = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.MA_DICH_VU).ToArray();
            // The two date fields of one entry are matched only by their shared index, since each
            // one lives in its own array.
            this.xml2thuocngay_yls = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.NGAY_YL).ToArray();
            this.xml2thuocngay_th_yls = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.NGAY_TH_YL).ToArray();
            this.xml2thuocma_pttts = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.MA_PTTT).ToArray();
            this.xml2thuocnguon_ctras = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.NGUON_CTRA).ToArray();
            this.xml2thuocvet_thuong_tps = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.VET_THUONG_TP).ToArray();
            // After this line all 39 arrays have the list's length. insert tests only
            // xml2thuocma_lks to decide whether to write the table, so that array stands for the
            // whole set.
            this.xml2thuocdu_phongs = thuoc.DSACH_CHI_TIET_THUOC.Select(x => x.DU_PHONG).ToArray();
        }

        /// <summary>
        /// Applies the same row-to-column pivot as xml2 to DSACH_CHI_TIET_DVKT, producing 47 arrays
        /// that insert writes to xml3dvkt. An empty list leaves that table out, and a null list
        /// throws ArgumentNullException from the first Select.
        /// </summary>
        public void xml3(CHITIEU_CHITIET_DVKT_VTYT dvkt)
        {
            // insert checks this array before adding its xml3dvkt step. For example, a list of two
            // entries gives Length 2 and two xml3dvkt rows that share one xmlkeyid.
            this.xml3dvktma_lks = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_LK).ToArray();
            this.xml3dvktstts = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.STT).ToArray();
            this.xml3dvktma_dich_vus = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_DICH_VU).ToArray();
            this.xml3dvktma_pttt_qts = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_PTTT_QT).ToArray();
            this.xml3dvktma_vat_tus = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_VAT_TU).ToArray();
            this.xml3dvktma_nhoms = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_NHOM).ToArray();
            this.xml3dvktgoi_vtyts = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.GOI_VTYT).ToArray();
            this.xml3dvktten_vat_tus = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.TEN_VAT_TU).ToArray();
            this.xml3dvktten_dich_vus = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.TEN_DICH_VU).ToArray();
            this.xml3dvktma_xang_daus = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_XANG_DAU).ToArray();
            this.xml3dvktdon_vi_tinhs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.DON_VI_TINH).ToArray();
            this.xml3dvktpham_vis = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.PHAM_VI).ToArray();
            // The quantity and the two unit prices stay separate strings per entry; THANH_TIEN_BV
            // and THANH_TIEN_BH are copied as they are, not recomputed from them.
            this.xml3dvktso_luongs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.SO_LUONG).ToArray();
            this.xml3dvktdon_gia_bvs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.DON_GIA_BV).ToArray();
            this.xml3dvktdon_gia_bhs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.DON_GIA_BH).ToArray();
            this.xml3dvkttt_thaus = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.TT_THAU).ToArray();
            this.xml3dvkttyle_tt_dvs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.TYLE_TT_DV).ToArray();
            this.xml3dvkttyle_tt_bhs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.TYLE_TT_BH).ToArray();
            this.xml3dvktthanh_tien_bvs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.THANH_TIEN_BV).ToArray();
            this.xml3dvktthanh_tien_bhs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.THANH_TIEN_BH).ToArray();
            this.xml3dvktt_trantts = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.T_TRANTT).ToArray();
            this.xml3dvktmuc_huongs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MUC_HUONG).ToArray();
            this.xml3dvktt_nguonkhac_nsnns = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.T_NGUONKHAC_NSNN).ToArray();
            this.xml3dvktt_nguonkhac_vtnns = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.T_NGUONKHAC_VTNN).ToArray();
            this.xml3dvktt_nguonkhac_vttns = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.T_NGUONKHAC_VTTN).ToArray();
            this.xml3dvktt_nguonkhac_cls = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.T_NGUONKHAC_CL).ToArray();
            this.xml3dvktt_nguonkhacs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.T_NGUONKHAC).ToArray();
            this.xml3dvktt_bntts = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.T_BNTT).ToArray();
            this.xml3dvktt_bnccts = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.T_BNCCT).ToArray();
            this.xml3dvktt_bhtts = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.T_BHTT).ToArray();
            this.xml3dvktma_khoas = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_KHOA).ToArray();
            // An entry without MA_GIUONG keeps its position in this array as a null element, so
            // the columns of every later entry stay aligned with their own index.
            this.xml3dvktma_giuongs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_GIUONG).ToArray();
            this.xml3dvktma_bac_sis = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_BAC_SI).ToArray();
            this.xml3dvktnguoi_thuc_hiens = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.NGUOI_THUC_HIEN).ToArray();
            this.xml3dvktma_benhs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_BENH).ToArray();
            this.xml3dvktma_benh_yhcts = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_BENH_YHCT).ToArray();
            this.xml3dvktngay_yls = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.NGAY_YL).ToArray();
            this.xml3dvktngay_th_yls = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.NGAY_TH_YL).ToArray();
            this.xml3dvktngay_kqs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.NGAY_KQ).ToArray();
            this.xml3dvktma_pttts = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_PTTT).ToArray();
            this.xml3dvktvet_thuong_tps = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.VET_THUONG_TP).ToArray();
            this.xml3dvktpp_vo_cams = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.PP_VO_CAM).ToArray();
            this.xml3dvktvi_tri_th_dvkts = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.VI_TRI_TH_DVKT).ToArray();
            this.xml3dvktma_mays = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_MAY).ToArray();
            this.xml3dvktma_hieu_sps = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.MA_HIEU_SP).ToArray();
            this.xml3dvkttai_su_dungs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.TAI_SU_DUNG).ToArray();
            this.xml3dvktdu_phongs = dvkt.DSACH_CHI_TIET_DVKT.Select(x => x.DU_PHONG).ToArray();
        }

        /// <summary>
        /// Turns DSACH_CHI_TIET_CLS into 12 parallel arrays. insert writes them to xml4cls only
        /// when the list has at least one entry, and a null list throws from the first Select.
        /// </summary>
        public void xml4(CHITIEU_CHITIET_DICHVUCANLAMSANG item)
        {
            // Each element is the MA_LK of its own entry, not patientrecordid, so every xml4cls
            // row keeps the key its entry carried; all of these rows are tied to the header only
            // through xmlkeyid.
            this.xml4clsma_lks = item.DSACH_CHI_TIET_CLS.Select(x => x.MA_LK).ToArray();
            this.xml4clsstts = item.DSACH_CHI_TIET_CLS.Select(x => x.STT).ToArray();
            this.xml4clsma_dich_vus = item.DSACH_CHI_TIET_CLS.Select(x => x.MA_DICH_VU).ToArray();
            this.xml4clsma_chi_sos = item.DSACH_CHI_TIET_CLS.Select(x => x.MA_CHI_SO).ToArray();
            this.xml4clsten_chi_sos = item.DSACH_CHI_TIET_CLS.Select(x => x.TEN_CHI_SO).ToArray();
            // GIA_TRI and DON_VI_DO are paired by index alone. Keeping the list order identical
            // across both Select calls is what keeps each value next to its unit.
            this.xml4clsgia_tris = item.DSACH_CHI_TIET_CLS.Select(x => x.GIA_TRI).ToArray();
            this.xml4clsdon_vi_dos = item.DSACH_CHI_TIET_CLS.Select(x => x.DON_VI_DO).ToArray();
            this.xml4clsmo_tas = item.DSACH_CHI_TIET_CLS.Select(x => x.MO_TA).ToArray();
            this.xml4clsket_luans = item.DSACH_CHI_TIET_CLS.Select(x => x.KET_LUAN).ToArray();
            this.xml4clsngay_kqs = item.DSACH_CHI_TIET_CLS.Select(x => x.NGAY_KQ).ToArray();
            this.xml4clsma_bs_doc_kqs = item.DSACH_CHI_TIET_CLS.Select(x => x.MA_BS_DOC_KQ).ToArray();
            this.xml4clsdu_phongs = item.DSACH_CHI_TIET_CLS.Select(x => x.DU_PHONG).ToArray();
        }
        /// <summary>
        /// Turns DSACH_CHI_TIET_DIEN_BIEN_BENH into nine parallel arrays for xml5dienbien, with the
        /// same rules as xml2: an empty list is skipped by insert, and a null list throws
        /// ArgumentNullException.
        /// </summary>
        public void xml5(CHITIEU_CHITIET_DIENBIENLAMSANG item)
        {
            this.xml5dienbienma_lks = item.DSACH_CHI_TIET_DIEN_BIEN_BENH.Select(x => x.MA_LK).ToArray();
            this.xml5dienbienstts = item.DSACH_CHI_TIET_DIEN_BIEN_BENH.Select(x => x.STT).ToArray();
            this.xml5dienbiendien_bien_lss = item.DSACH_CHI_TIET_DIEN_BIEN_BENH.Select(x => x.DIEN_BIEN_LS).ToArray();
            this.xml5dienbiengiai_doan_benhs = item.DSACH_CHI_TIET_DIEN_BIEN_BENH.Select(x => x.GIAI_DOAN_BENH).ToArray();
            this.xml5dienbienhoi_chans = item.DSACH_CHI_TIET_DIEN_BIEN_BENH.Select(x => x.HOI_CHAN).ToArray();
            this.xml5dienbienphau_thuats = item.DSACH_CHI_TIET_DIEN_BIEN_BENH.Select(x => x.PHAU_THUAT).ToArray();
            this.xml5dienbienthoi_diem_dblss = item.DSACH_CHI_TIET_DIEN_BIEN_BENH.Select(x => x.THOI_DIEM_DBLS).ToArray();
            this.xml5dienbiennguoi_thuc_hiens = item.DSACH_CHI_TIET_DIEN_BIEN_BENH.Select(x => x.NGUOI_THUC_HIEN).ToArray();
            this.xml5dienbiendu_phongs = item.DSACH_CHI_TIET_DIEN_BIEN_BENH.Select(x => x.DU_PHONG).ToArray();
        }

        /// <summary>
        /// Copies a single-entry section as scalars, so insert writes at most one xml7giayravien
        /// row. Whether that row is written depends only on MA_LK: if this method is never called,
        /// or the entry's MA_LK is null, empty or whitespace, the table is left out.
        /// </summary>
        public void xml7(CHI_TIEU_DU_LIEU_GIAY_RA_VIEN item)
        {
            this.xml7giayravienma_lk = item.MA_LK;
            this.xml7giayravienso_luu_tru = item.SO_LUU_TRU;
            this.xml7giayravienma_yte = item.MA_YTE;
            this.xml7giayravienma_khoa_rv = item.MA_KHOA_RV;
            this.xml7giayravienngay_vao = item.NGAY_VAO;
            this.xml7giayravienngay_ra = item.NGAY_RA;
            // The fields from MA_DINH_CHI_THAI to TUOI_THAI are copied even when they are empty.
            // No field here is conditional, so every call overwrites all 26 properties.
            this.xml7giayravienma_dinh_chi_thai = item.MA_DINH_CHI_THAI;
            this.xml7giayraviennguyennhan_dinhchi = item.NGUYENNHAN_DINHCHI;
            this.xml7giayravienthoigian_dinhchi = item.THOIGIAN_DINHCHI;
            this.xml7giayravientuoi_thai = item.TUOI_THAI;
            this.xml7giayravienchan_doan_rv = item.CHAN_DOAN_RV;
            this.xml7giayravienpp_dieutri = item.PP_DIEUTRI;
            this.xml7giayravienghi_chu = item.GHI_CHU;
            this.xml7giayravienma_ttdv = item.MA_TTDV;
            this.xml7giayravienma_bs = item.MA_BS;
            this.xml7giayravienten_bs = item.TEN_BS;
            this.xml7giayravienngay_ct = item.NGAY_CT;
            this.xml7giayravienma_cha = item.MA_CHA;
            this.xml7giayravienma_me = item.MA_ME;
            this.xml7giayravienma_the_tam = item.MA_THE_TAM;
            this.xml7giayravienho_ten_cha = item.HO_TEN_CHA;
            this.xml7giayravienho_ten_me = item.HO_TEN_ME;
            this.xml7giayravienso_ngay_nghi = item.SO_NGAY_NGHI;
            this.xml7giayravienngoaitru_tungay = item.NGOAITRU_TUNGAY;
            this.xml7giayravienngoaitru_denngay = item.NGOAITRU_DENNGAY;
            this.xml7giayraviendu_phong = item.DU_PHONG;
        }
        
        /// <summary>
        /// Copies a single-entry section as scalars. insert decides whether to write it from
        /// xml8tomtathsma_loai_kcb, not from the ma_lk copied on the next line.
        /// </summary>
        public void xml8(CHI_TIEU_DU_LIEU_TOM_TAT_HO_SO_BENH_AN item)
        {
            this.xml8tomtathsma_lk = item.MA_LK;
            this.xml8tomtathsma_loai_kcb = item.MA_LOAI_KCB;
            this.xml8tomtathsho_ten_cha = item.HO_TEN_CHA;
            this.xml8tomtathsho_ten_me = item.HO_TEN_ME;
            this.xml8tomtathsnguoi_giam_ho = item.NGUOI_GIAM_HO;
            this.xml8tomtathsdon_vi = item.DON_VI;
            this.xml8tomtathsngay_vao = item.NGAY_VAO;
            this.xml8tomtathsngay_ra = item.NGAY_RA;
            this.xml8tomtathschan_doan_vao = item.CHAN_DOAN_VAO;
            this.xml8tomtathschan_doan_rv = item.CHAN_DOAN_RV;
            this.xml8tomtathsqt_benhly = item.QT_BENHLY;
            this.xml8tomtathstomtat_kq = item.TOMTAT_KQ;
            this.xml8tomtathspp_dieutri = item.PP_DIEUTRI;
            this.xml8tomtathsngay_sinhcon = item.NGAY_SINHCON;
            this.xml8tomtathsngay_conchet = item.NGAY_CONCHET;
            this.xml8tomtathsso_conchet = item.SO_CONCHET;
            this.xml8tomtathsket_qua_dtri = item.KET_QUA_DTRI;
            this.xml8tomtathsghi_chu = item.GHI_CHU;
            this.xml8tomtathsma_ttdv = item.MA_TTDV;
            this.xml8tomtathsngay_ct = item.NGAY_CT;
            this.xml8tomtathsma_the_tam = item.MA_THE_TAM;
            this.xml8tomtathsdu_phong = item.DU_PHONG;
        }
  
        /// <summary>
        /// Turns DSACH_GIAYCHUNGSINH into 34 parallel arrays. Unlike the other list sections there
        /// is no STT array, so no sequence column comes from this section. An empty list is skipped
        /// by insert, and a null list throws ArgumentNullException.
        /// </summary>
        public void xml9(CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINH item)
        {
            // insert checks this array before adding the xml9 step. For example, one entry gives
            // one-element arrays and one xml9giaychungsinh row.
            this.xml9giaychungsinhma_lks = item.DSACH_GIAYCHUNGSINH.Select(x => x.MA_LK).ToArray();
            this.xml9giaychungsinhma_bhxh_nnds = item.DSACH_GIAYCHUNGSINH.Select(x => x.MA_BHXH_NND).ToArray();
            this.xml9giaychungsinhma_the_nnds = item.DSACH_GIAYCHUNGSINH.Select(x => x.MA_THE_NND).ToArray();
            this.xml9giaychungsinhho_ten_nnds = item.DSACH_GIAYCHUNGSINH.Select(x => x.HO_TEN_NND).ToArray();
            this.xml9giaychungsinhngaysinh_nnds = item.DSACH_GIAYCHUNGSINH.Select(x => x.NGAYSINH_NND).ToArray();
            this.xml9giaychungsinhma_dantoc_nnds = item.DSACH_GIAYCHUNGSINH.Select(x => x.MA_DANTOC_NND).ToArray();
            this.xml9giaychungsinhso_cccd_nnds = item.DSACH_GIAYCHUNGSINH.Select(x => x.SO_CCCD_NND).ToArray();
            this.xml9giaychungsinhngaycap_cccd_nnds = item.DSACH_GIAYCHUNGSINH.Select(x => x.NGAYCAP_CCCD_NND).ToArray();
            this.xml9giaychungsinhnoicap_cccd_nnds = item.DSACH_GIAYCHUNGSINH.Select(x => x.NOICAP_CCCD_NND).ToArray();
            this.xml9giaychungsinhnoi_cu_tru_nnds = item.DSACH_GIAYCHUNGSINH.Select(x => x.NOI_CU_TRU_NND).ToArray();
            this.xml9giaychungsinhma_quoctichs = item.DSACH_GIAYCHUNGSINH.Select(x => x.MA_QUOCTICH).ToArray();
            this.xml9giaychungsinhmatinh_cu_trus = item.DSACH_GIAYCHUNGSINH.Select(x => x.MATINH_CU_TRU).ToArray();
            this.xml9giaychungsinhmahuyen_cu_trus = item.DSACH_GIAYCHUNGSINH.Select(x => x.MAHUYEN_CU_TRU).ToArray();
            this.xml9giaychungsinhmaxa_cu_trus = item.DSACH_GIAYCHUNGSINH.Select(x => x.MAXA_CU_TRU).ToArray();
            this.xml9giaychungsinhho_ten_chas = item.DSACH_GIAYCHUNGSINH.Select(x => x.HO_TEN_CHA).ToArray();
            this.xml9giaychungsinhma_the_tams = item.DSACH_GIAYCHUNGSINH.Select(x => x.MA_THE_TAM).ToArray();
            this.xml9giaychungsinhho_ten_cons = item.DSACH_GIAYCHUNGSINH.Select(x => x.HO_TEN_CON).ToArray();
            this.xml9giaychungsinhgioi_tinh_cons = item.DSACH_GIAYCHUNGSINH.Select(x => x.GIOI_TINH_CON).ToArray();
            this.xml9giaychungsinhso_cons = item.DSACH_GIAYCHUNGSINH.Select(x => x.SO_CON).ToArray();
            this.xml9giaychungsinhlan_sinhs = item.DSACH_GIAYCHUNGSINH.Select(x => x.LAN_SINH).ToArray();
            this.xml9giaychungsinhso_con_songs = item.DSACH_GIAYCHUNGSINH.Select(x => x.SO_CON_SONG).ToArray();
            this.xml9giaychungsinhcan_nang_cons = item.DSACH_GIAYCHUNGSINH.Select(x => x.CAN_NANG_CON).ToArray();
            this.xml9giaychungsinhngay_sinh_cons = item.DSACH_GIAYCHUNGSINH.Select(x => x.NGAY_SINH_CON).ToArray();
            this.xml9giaychungsinhnoi_sinh_cons = item.DSACH_GIAYCHUNGSINH.Select(x => x.NOI_SINH_CON).ToArray();
            this.xml9giaychungsinhtinh_trang_cons = item.DSACH_GIAYCHUNGSINH.Select(x => x.TINH_TRANG_CON).ToArray();
            this.xml9giaychungsinhsinhcon_phauthuats = item.DSACH_GIAYCHUNGSINH.Select(x => x.SINHCON_PHAUTHUAT).ToArray();
            this.xml9giaychungsinhsinhcon_duoi32tuans = item.DSACH_GIAYCHUNGSINH.Select(x => x.SINHCON_DUOI32TUAN).ToArray();
            this.xml9giaychungsinhghi_chus = item.DSACH_GIAYCHUNGSINH.Select(x => x.GHI_CHU).ToArray();
            this.xml9giaychungsinhnguoi_do_des = item.DSACH_GIAYCHUNGSINH.Select(x => x.NGUOI_DO_DE).ToArray();
            this.xml9giaychungsinhnguoi_ghi_phieus = item.DSACH_GIAYCHUNGSINH.Select(x => x.NGUOI_GHI_PHIEU).ToArray();
            this.xml9giaychungsinhngay_cts = item.DSACH_GIAYCHUNGSINH.Select(x => x.NGAY_CT).ToArray();
            this.xml9giaychungsinhsos = item.DSACH_GIAYCHUNGSINH.Select(x => x.SO).ToArray();
            this.xml9giaychungsinhquyen_sos = item.DSACH_GIAYCHUNGSINH.Select(x => x.QUYEN_SO).ToArray();
            this.xml9giaychungsinhma_ttdvs = item.DSACH_GIAYCHUNGSINH.Select(x => x.MA_TTDV).ToArray();

        }
    
        /// <summary>
        /// Copies a single-entry section that insert writes to xml13chuyentuyen only when MA_LK is
        /// non-blank. PP_DIEUTRI and PP_DIEU_TRI are two distinct properties, each bound to its own
        /// column, so both are copied.
        /// </summary>
        public void xml13(CHI_TIEU_GIAYCHUYENTUYEN item)
        {
            this.xml13chuyentuyenma_lk = item.MA_LK;
            this.xml13chuyentuyenso_hoso = item.SO_HOSO;
            this.xml13chuyentuyenso_chuyentuyen = item.SO_CHUYENTUYEN;
            this.xml13chuyentuyengiay_chuyen_tuyen = item.GIAY_CHUYEN_TUYEN;
            this.xml13chuyentuyenma_cskcb = item.MA_CSKCB;
            this.xml13chuyentuyenma_noi_di = item.MA_NOI_DI;
            this.xml13chuyentuyenma_noi_den = item.MA_NOI_DEN;
            this.xml13chuyentuyenho_ten = item.HO_TEN;
            this.xml13chuyentuyenngay_sinh = item.NGAY_SINH;
            this.xml13chuyentuyengioi_tinh = item.GIOI_TINH;
            this.xml13chuyentuyenma_quoctich = item.MA_QUOCTICH;
            this.xml13chuyentuyenma_dantoc = item.MA_DANTOC;
            this.xml13chuyentuyenma_nghe_nghiep = item.MA_NGHE_NGHIEP;
            this.xml13chuyentuyendia_chi = item.DIA_CHI;
            this.xml13chuyentuyenma_the_bhyt = item.MA_THE_BHYT;
            this.xml13chuyentuyengt_the_den = item.GT_THE_DEN;
            this.xml13chuyentuyenngay_vao = item.NGAY_VAO;
            this.xml13chuyentuyenngay_vao_noi_tru = item.NGAY_VAO_NOI_TRU;
            this.xml13chuyentuyenngay_ra = item.NGAY_RA;
            this.xml13chuyentuyendau_hieu_ls = item.DAU_HIEU_LS;
            this.xml13chuyentuyenchan_doan_rv = item.CHAN_DOAN_RV;
            this.xml13chuyentuyenqt_benhly = item.QT_BENHLY;
            this.xml13chuyentuyentomtat_kq = item.TOMTAT_KQ;
            this.xml13chuyentuyenpp_dieutri = item.PP_DIEUTRI;
            this.xml13chuyentuyenma_benh_chinh = item.MA_BENH_CHINH;
            this.xml13chuyentuyenma_benh_kt = item.MA_BENH_KT;
            this.xml13chuyentuyenma_benh_yhct = item.MA_BENH_YHCT;
            this.xml13chuyentuyenten_dich_vu = item.TEN_DICH_VU;
            this.xml13chuyentuyenten_thuoc = item.TEN_THUOC;
            this.xml13chuyentuyenpp_dieu_tri = item.PP_DIEU_TRI;
            this.xml13chuyentuyenma_loai_rv = item.MA_LOAI_RV;
            this.xml13chuyentuyenma_lydo_ct = item.MA_LYDO_CT;
            this.xml13chuyentuyenhuong_dieu_tri = item.HUONG_DIEU_TRI;
            this.xml13chuyentuyenphuongtien_vc = item.PHUONGTIEN_VC;
            this.xml13chuyentuyenhoten_nguoi_ht = item.HOTEN_NGUOI_HT;
            this.xml13chuyentuyenchucdanh_nguoi_ht = item.CHUCDANH_NGUOI_HT;
            this.xml13chuyentuyenma_bac_si = item.MA_BAC_SI;
            this.xml13chuyentuyenma_ttdv = item.MA_TTDV;
            this.xml13chuyentuyendu_phong = item.DU_PHONG;
        }
    
        /// <summary>
        /// Copies a single-entry section that insert writes to xml14hentaikham only when MA_LK is
        /// non-blank, the same rule as xml7 and xml13.
        /// </summary>
        public void xml14(CHI_TIEU_GIAYHEN_KHAMLAI item)
        {
            this.xml14hentaikhamma_lk = item.MA_LK;
            this.xml14hentaikhamso_giayhen_kl = item.SO_GIAYHEN_KL;
            this.xml14hentaikhamma_cskcb = item.MA_CSKCB;
            this.xml14hentaikhamho_ten = item.HO_TEN;
            this.xml14hentaikhamngay_sinh = item.NGAY_SINH;
            this.xml14hentaikhamgioi_tinh = item.GIOI_TINH;
            this.xml14hentaikhamdia_chi = item.DIA_CHI;
            this.xml14hentaikhamma_the_bhyt = item.MA_THE_BHYT;
            this.xml14hentaikhamgt_the_den = item.GT_THE_DEN;
            this.xml14hentaikhamngay_vao = item.NGAY_VAO;
            this.xml14hentaikhamngay_vao_noi_tru = item.NGAY_VAO_NOI_TRU;
            this.xml14hentaikhamngay_ra = item.NGAY_RA;
            // NGAY_HEN_KL is copied as text; it is not compared with NGAY_RA or any other date
            // here.
            this.xml14hentaikhamngay_hen_kl = item.NGAY_HEN_KL;
            this.xml14hentaikhamchan_doan_rv = item.CHAN_DOAN_RV;
            this.xml14hentaikhamma_benh_chinh = item.MA_BENH_CHINH;
            this.xml14hentaikhamma_benh_kt = item.MA_BENH_KT;
            this.xml14hentaikhamma_benh_yhct = item.MA_BENH_YHCT;
            this.xml14hentaikhamma_doituong_kcb = item.MA_DOITUONG_KCB;
            this.xml14hentaikhamma_bac_si = item.MA_BAC_SI;
            this.xml14hentaikhamma_ttdv = item.MA_TTDV;
            this.xml14hentaikhamngay_ct = item.NGAY_CT;
            this.xml14hentaikhamdu_phong = item.DU_PHONG;
        }

        /// <summary>
        /// insert neither reads nor sets this property. The generated key comes back only as
        /// insert's return value, so a caller that wants it on the object must assign it there.
        /// </summary>
        public long keyid { get; set; }
        public string keyfilename { get; set; }
        public string ngaylap { get; set; }
        public string patientrecordid { get; set; }
        public string probj { get; set; }
        public string hoten130 { get; set; }
        public string phieuhen { get; set; }
            
        /// <summary>
        /// Scalars filled by xml0, one per field of its single entry. Each property starts as null
        /// and changes only when xml0 runs.
        /// </summary>
        public string xml0checkinma_lk { get; set; }
                 
        public string xml0checkinstt { get; set; }
                 
        public string xml0checkinma_bn { get; set; }
                 
        public string xml0checkinho_ten { get; set; }
                 
        public string xml0checkinso_cccd { get; set; }
                 
        public string xml0checkinngay_sinh { get; set; }
                 
        public string xml0checkingioi_tinh { get; set; }
                 
        public string xml0checkinma_the_bhyt { get; set; }
                 
        public string xml0checkinma_dkbd { get; set; }
                 
        public string xml0checkingt_the_tu { get; set; }
                 
        public string xml0checkingt_the_den { get; set; }
                 
        public string xml0checkinma_doituong_kcb { get; set; }
                 
        public string xml0checkinngay_vao { get; set; }
                 
        public string xml0checkinma_loai_kcb { get; set; }
                 
        public string xml0checkinma_cskcb { get; set; }
                 
        public string xml0checkinma_dich_vu { get; set; }
                 
        public string xml0checkinten_dich_vu { get; set; }
                 
        public string xml0checkinngay_yl { get; set; }
                 
        public string xml0checkindu_phong { get; set; }
                 
        public string xml0checkin_ly_do_vnt { get; set; }
                 
        public string xml0checkinngay_vao_noi_tru { get; set; }
                 
        public string xml0checkinten_thuoc { get; set; }
                 
        public string xml0checkinma_thuoc { get; set; }
                 
        public string xml0checkinten_vat_tu { get; set; }
                 
        public string xml0checkinma_vat_tu { get; set; }
                 
        public string xml0checkin_ma_ly_do_vnt { get; set; }
            
        /// <summary>
        /// Scalars filled by xml1 and bound, in this order, to the final INSERT INTO xml1tonghop.
        /// If xml1 is never called they stay null, and that row is still sent with nulls in these
        /// columns, because the summary INSERT has no gate.
        /// </summary>
        public string xml1tonghopma_lk { get; set; }
                 
        public string xml1tonghopstt { get; set; }
                 
        public string xml1tonghopma_bn { get; set; }
                 
        public string xml1tonghopho_ten { get; set; }
                 
        public string xml1tonghopso_cccd { get; set; }
                 
        public string xml1tonghopngay_sinh { get; set; }
                 
        public string xml1tonghopgioi_tinh { get; set; }
                 
        public string xml1tonghopma_quoctich { get; set; }
                 
        public string xml1tonghopma_dantoc { get; set; }
                 
        public string xml1tonghopma_nghe_nghiep { get; set; }
                 
        public string xml1tonghopdia_chi { get; set; }
                 
        public string xml1tonghopmatinh_cu_tru { get; set; }
                 
        public string xml1tonghopmahuyen_cu_tru { get; set; }
                 
        public string xml1tonghopmaxa_cu_tru { get; set; }
                 
        public string xml1tonghopdien_thoai { get; set; }
                 
        public string xml1tonghopma_the_bhyt { get; set; }
                 
        public string xml1tonghopma_dkbd { get; set; }
                 
        public string xml1tonghopgt_the_tu { get; set; }
                 
        public string xml1tonghopgt_the_den { get; set; }
                 
        public string xml1tonghopngay_mien_cct { get; set; }
                 
        public string xml1tonghoply_do_vv { get; set; }
                 
        public string xml1tonghoply_do_vnt { get; set; }
                 
        public string xml1tonghopma_ly_do_vnt { get; set; }
                 
        public string xml1tonghopchan_doan_vao { get; set; }
                 
        public string xml1tonghopchan_doan_rv { get; set; }
                 
        public string xml1tonghopma_benh_chinh { get; set; }
                 
        public string xml1tonghopma_benh_kt { get; set; }
                 
        public string xml1tonghopma_benh_yhct { get; set; }
                 
        public string xml1tonghopma_pttt_qt { get; set; }
                 
        public string xml1tonghopma_doituong_kcb { get; set; }
                 
        public string xml1tonghopma_noi_di { get; set; }
                 
        public string xml1tonghopma_noi_den { get; set; }
                 
        public string xml1tonghopma_tai_nan { get; set; }
                 
        public string xml1tonghopngay_vao { get; set; }
                 
        public string xml1tonghopngay_vao_noi_tru { get; set; }
                 
        public string xml1tonghopngay_ra { get; set; }
                 
        public string xml1tonghopgiay_chuyen_tuyen { get; set; }
                 
        public string xml1tonghopso_ngay_dtri { get; set; }
                 
        public string xml1tonghoppp_dieu_tri { get; set; }
                 
        public string xml1tonghopket_qua_dtri { get; set; }
                 
        public string xml1tonghopma_loai_rv { get; set; }
                 
        public string xml1tonghopghi_chu { get; set; }
                 
        public string xml1tonghopngay_ttoan { get; set; }
                 
        public string xml1tonghopt_thuoc { get; set; }
                 
        public string xml1tonghopt_vtyt { get; set; }
                 
        public string xml1tonghopt_tongchi_bv { get; set; }
                 
        public string xml1tonghopt_tongchi_bh { get; set; }
                 
        public string xml1tonghopt_bntt { get; set; }
                 
        public string xml1tonghopt_bncct { get; set; }
                 
        public string xml1tonghopt_bhtt { get; set; }
                 
        public string xml1tonghopt_nguonkhac { get; set; }
                 
        public string xml1tonghopt_bhtt_gdv { get; set; }
                 
        public string xml1tonghopnam_qt { get; set; }
                 
        public string xml1tonghopthang_qt { get; set; }
                 
        public string xml1tonghopma_loai_kcb { get; set; }
                 
        public string xml1tonghopma_khoa { get; set; }
                 
        public string xml1tonghopma_cskcb { get; set; }
                 
        public string xml1tonghopma_khuvuc { get; set; }
                 
        public string xml1tonghopcan_nang { get; set; }
                 
        public string xml1tonghopcan_nang_con { get; set; }
                 
        public string xml1tonghopnam_nam_lien_tuc { get; set; }
                 
        public string xml1tonghopngay_tai_kham { get; set; }
                 
        public string xml1tonghopma_hsba { get; set; }
                 
        public string xml1tonghopma_ttdv { get; set; }
                 
        public string xml1tonghopnhom_mau { get; set; }
                 
        public string xml1tonghopdu_phong { get; set; }

        /// <summary>
        /// Parallel arrays from xml2, all of one length. They are null until xml2 runs, and insert
        /// treats null exactly like an empty array.
        /// </summary>
        public string[] xml2thuocma_lks { get; set; }
                   
        public string[] xml2thuocstts { get; set; }
                   
        public string[] xml2thuocma_thuocs { get; set; }
                   
        public string[] xml2thuocma_pp_chebiens { get; set; }
                   
        public string[] xml2thuocma_cskcb_thuocs { get; set; }
                   
        public string[] xml2thuocma_nhoms { get; set; }
                   
        public string[] xml2thuocten_thuocs { get; set; }
                   
        public string[] xml2thuocdon_vi_tinhs { get; set; }
                   
        public string[] xml2thuocham_luongs { get; set; }
                   
        public string[] xml2thuocduong_dungs { get; set; }
                   
        public string[] xml2thuocdang_bao_ches { get; set; }
                   
        public string[] xml2thuoclieu_dungs { get; set; }
                   
        public string[] xml2thuoccach_dungs { get; set; }
                   
        public string[] xml2thuocso_dang_kys { get; set; }
                   
        public string[] xml2thuoctt_thaus { get; set; }
                   
        public string[] xml2thuocpham_vis { get; set; }
                   
        public string[] xml2thuoctyle_tt_bhs { get; set; }
                   
        public string[] xml2thuocso_luongs { get; set; }
                   
        public string[] xml2thuocdon_gias { get; set; }
                   
        public string[] xml2thuocthanh_tien_bvs { get; set; }
                   
        public string[] xml2thuocthanh_tien_bhs { get; set; }
                   
        public string[] xml2thuoct_nguonkhac_nsnns { get; set; }
                   
        public string[] xml2thuoct_nguonkhac_vtnns { get; set; }
                   
        public string[] xml2thuoct_nguonkhac_vttns { get; set; }
                   
        public string[] xml2thuoct_nguonkhac_cls { get; set; }
                   
        public string[] xml2thuoct_nguonkhacs { get; set; }
                   
        public string[] xml2thuocmuc_huongs { get; set; }
                   
        public string[] xml2thuoct_bntts { get; set; }
                   
        public string[] xml2thuoct_bnccts { get; set; }
                   
        public string[] xml2thuoct_bhtts { get; set; }
                   
        public string[] xml2thuocma_khoas { get; set; }
                   
        public string[] xml2thuocma_bac_sis { get; set; }
                   
        public string[] xml2thuocma_dich_vus { get; set; }
                   
        public string[] xml2thuocngay_yls { get; set; }
                   
        public string[] xml2thuocngay_th_yls { get; set; }
                   
        public string[] xml2thuocma_pttts { get; set; }
                   
        public string[] xml2thuocnguon_ctras { get; set; }
                   
        public string[] xml2thuocvet_thuong_tps { get; set; }
                   
        public string[] xml2thuocdu_phongs { get; set; }

        /// <summary>
        /// Parallel arrays from xml3, bound to the insxml3 step. Every array must have the length
        /// of xml3dvktma_lks, since only that array is tested and all of them are unnested
        /// together.
        /// </summary>
        public string[] xml3dvktma_lks { get; set; }
                   
        public string[] xml3dvktstts { get; set; }
                   
        public string[] xml3dvktma_dich_vus { get; set; }
                   
        public string[] xml3dvktma_pttt_qts { get; set; }
                   
        public string[] xml3dvktma_vat_tus { get; set; }
                   
        public string[] xml3dvktma_nhoms { get; set; }
                   
        public string[] xml3dvktgoi_vtyts { get; set; }
                   
        public string[] xml3dvktten_vat_tus { get; set; }
                   
        public string[] xml3dvktten_dich_vus { get; set; }
                   
        public string[] xml3dvktma_xang_daus { get; set; }
                   
        public string[] xml3dvktdon_vi_tinhs { get; set; }
                   
        public string[] xml3dvktpham_vis { get; set; }
                   
        public string[] xml3dvktso_luongs { get; set; }
                   
        public string[] xml3dvktdon_gia_bvs { get; set; }
                   
        public string[] xml3dvktdon_gia_bhs { get; set; }
                   
        public string[] xml3dvkttt_thaus { get; set; }
                   
        public string[] xml3dvkttyle_tt_dvs { get; set; }
                   
        public string[] xml3dvkttyle_tt_bhs { get; set; }
                   
        public string[] xml3dvktthanh_tien_bvs { get; set; }
                   
        public string[] xml3dvktthanh_tien_bhs { get; set; }
                   
        public string[] xml3dvktt_trantts { get; set; }
                   
        public string[] xml3dvktmuc_huongs { get; set; }
                   
        public string[] xml3dvktt_nguonkhac_nsnns { get; set; }
                   
        public string[] xml3dvktt_nguonkhac_vtnns { get; set; }
                   
        public string[] xml3dvktt_nguonkhac_vttns { get; set; }
                   
        public string[] xml3dvktt_nguonkhac_cls { get; set; }
                   
        public string[] xml3dvktt_nguonkhacs { get; set; }
                   
        public string[] xml3dvktt_bntts { get; set; }
                   
        public string[] xml3dvktt_bnccts { get; set; }
                   
        public string[] xml3dvktt_bhtts { get; set; }
                   
        public string[] xml3dvktma_khoas { get; set; }
                   
        public string[] xml3dvktma_giuongs { get; set; }
                   
        public string[] xml3dvktma_bac_sis { get; set; }
                   
        public string[] xml3dvktnguoi_thuc_hiens { get; set; }
                   
        public string[] xml3dvktma_benhs { get; set; }
                   
        public string[] xml3dvktma_benh_yhcts { get; set; }
                   
        public string[] xml3dvktngay_yls { get; set; }
                   
        public string[] xml3dvktngay_th_yls { get; set; }
                   
        public string[] xml3dvktngay_kqs { get; set; }
                   
        public string[] xml3dvktma_pttts { get; set; }
                   
        public string[] xml3dvktvet_thuong_tps { get; set; }
                   
        public string[] xml3dvktpp_vo_cams { get; set; }
                   
        public string[] xml3dvktvi_tri_th_dvkts { get; set; }
                   
        public string[] xml3dvktma_mays { get; set; }
                   
        public string[] xml3dvktma_hieu_sps { get; set; }
                   
        public string[] xml3dvkttai_su_dungs { get; set; }
                   
        public string[] xml3dvktdu_phongs { get; set; }

        /// <summary>
        /// Parallel arrays from xml4. They hold the list entries column by column, in list order,
        /// and feed the insxml4 step.
        /// </summary>
        public string[] xml4clsma_lks { get; set; }
                   
        public string[] xml4clsstts { get; set; }
                   
        public string[] xml4clsma_dich_vus { get; set; }
                   
        public string[] xml4clsma_chi_sos { get; set; }
                   
        public string[] xml4clsten_chi_sos { get; set; }
                   
        public string[] xml4clsgia_tris { get; set; }
                   
        public string[] xml4clsdon_vi_dos { get; set; }
                   
        public string[] xml4clsmo_tas { get; set; }
                   
        public string[] xml4clsket_luans { get; set; }
                   
        public string[] xml4clsngay_kqs { get; set; }
                   
        public string[] xml4clsma_bs_doc_kqs { get; set; }
                   
        public string[] xml4clsdu_phongs { get; set; }

        /// <summary>
        /// Parallel arrays from xml5, feeding the insxml5 step. Null until xml5 runs, which omits
        /// that step.
        /// </summary>
        public string[] xml5dienbienma_lks { get; set; }
                 
        public string[] xml5dienbienstts { get; set; }
                 
        public string[] xml5dienbiendien_bien_lss { get; set; }
                 
        public string[] xml5dienbiengiai_doan_benhs { get; set; }
                 
        public string[] xml5dienbienhoi_chans { get; set; }
                 
        public string[] xml5dienbienphau_thuats { get; set; }
                 
        public string[] xml5dienbienthoi_diem_dblss { get; set; }
                 
        public string[] xml5dienbiennguoi_thuc_hiens { get; set; }
                 
        public string[] xml5dienbiendu_phongs { get; set; }

        /// <summary>
        /// Scalars from xml7. xml7giayravienma_lk doubles as the gate: a blank value keeps every
        /// other property in this group out of the database.
        /// </summary>
        public string xml7giayravienma_lk { get; set; }
                
        public string xml7giayravienso_luu_tru { get; set; }
                
        public string xml7giayravienma_yte { get; set; }
                
        public string xml7giayravienma_khoa_rv { get; set; }
                
        public string xml7giayravienngay_vao { get; set; }
                
        public string xml7giayravienngay_ra { get; set; }
                
        public string xml7giayravienma_dinh_chi_thai { get; set; }
                
        public string xml7giayraviennguyennhan_dinhchi { get; set; }
                
        public string xml7giayravienthoigian_dinhchi { get; set; }
                
        public string xml7giayravientuoi_thai { get; set; }
                
        public string xml7giayravienchan_doan_rv { get; set; }
                
        public string xml7giayravienpp_dieutri { get; set; }
                
        public string xml7giayravienghi_chu { get; set; }
                
        public string xml7giayravienma_ttdv { get; set; }
                
        public string xml7giayravienma_bs { get; set; }
                
        public string xml7giayravienten_bs { get; set; }
                
        public string xml7giayravienngay_ct { get; set; }
                
        public string xml7giayravienma_cha { get; set; }
                
        public string xml7giayravienma_me { get; set; }
                
        public string xml7giayravienma_the_tam { get; set; }
                
        public string xml7giayravienho_ten_cha { get; set; }
                
        public string xml7giayravienho_ten_me { get; set; }
                
        public string xml7giayravienso_ngay_nghi { get; set; }
                
        public string xml7giayravienngoaitru_tungay { get; set; }
                
        public string xml7giayravienngoaitru_denngay { get; set; }
                
        public string xml7giayraviendu_phong { get; set; }

        /// <summary>
        /// Scalars from xml8. Their gate is xml8tomtathsma_loai_kcb, so xml8tomtathsma_lk may be
        /// blank in a stored row.
        /// </summary>
        public string xml8tomtathsma_lk { get; set; }
                 
        public string xml8tomtathsma_loai_kcb { get; set; }
                 
        public string xml8tomtathsho_ten_cha { get; set; }
                 
        public string xml8tomtathsho_ten_me { get; set; }
                 
        public string xml8tomtathsnguoi_giam_ho { get; set; }
                 
        public string xml8tomtathsdon_vi { get; set; }
                 
        public string xml8tomtathsngay_vao { get; set; }
                 
        public string xml8tomtathsngay_ra { get; set; }
                 
        public string xml8tomtathschan_doan_vao { get; set; }
                 
        public string xml8tomtathschan_doan_rv { get; set; }
                 
        public string xml8tomtathsqt_benhly { get; set; }
                 
        public string xml8tomtathstomtat_kq { get; set; }
                 
        public string xml8tomtathspp_dieutri { get; set; }
                 
        public string xml8tomtathsngay_sinhcon { get; set; }
                 
        public string xml8tomtathsngay_conchet { get; set; }
                 
        public string xml8tomtathsso_conchet { get; set; }
                 
        public string xml8tomtathsket_qua_dtri { get; set; }
                 
        public string xml8tomtathsghi_chu { get; set; }
                 
        public string xml8tomtathsma_ttdv { get; set; }
                 
        public string xml8tomtathsngay_ct { get; set; }
                 
        public string xml8tomtathsma_the_tam { get; set; }
                 
        public string xml8tomtathsdu_phong { get; set; }

        /// <summary>
        /// Parallel arrays from xml9, one per column of xml9giaychungsinh, with
        /// xml9giaychungsinhma_lks as the array insert tests.
        /// </summary>
        public string[] xml9giaychungsinhma_lks { get; set; }
                     
        public string[] xml9giaychungsinhma_bhxh_nnds { get; set; }
                     
        public string[] xml9giaychungsinhma_the_nnds { get; set; }
                     
        public string[] xml9giaychungsinhho_ten_nnds { get; set; }
                     
        public string[] xml9giaychungsinhngaysinh_nnds { get; set; }
                     
        public string[] xml9giaychungsinhma_dantoc_nnds { get; set; }
                     
        public string[] xml9giaychungsinhso_cccd_nnds { get; set; }
                     
        public string[] xml9giaychungsinhngaycap_cccd_nnds { get; set; }
                     
        public string[] xml9giaychungsinhnoicap_cccd_nnds { get; set; }
                     
        public string[] xml9giaychungsinhnoi_cu_tru_nnds { get; set; }
                     
        public string[] xml9giaychungsinhma_quoctichs { get; set; }
                     
        public string[] xml9giaychungsinhmatinh_cu_trus { get; set; }
                     
        public string[] xml9giaychungsinhmahuyen_cu_trus { get; set; }
                     
        public string[] xml9giaychungsinhmaxa_cu_trus { get; set; }
                     
        public string[] xml9giaychungsinhho_ten_chas { get; set; }
                     
        public string[] xml9giaychungsinhma_the_tams { get; set; }
                     
        public string[] xml9giaychungsinhho_ten_cons { get; set; }
                     
        public string[] xml9giaychungsinhgioi_tinh_cons { get; set; }
                     
        public string[] xml9giaychungsinhso_cons { get; set; }
                     
        public string[] xml9giaychungsinhlan_sinhs { get; set; }
                     
        public string[] xml9giaychungsinhso_con_songs { get; set; }
                     
        public string[] xml9giaychungsinhcan_nang_cons { get; set; }
                     
        public string[] xml9giaychungsinhngay_sinh_cons { get; set; }
                     
        public string[] xml9giaychungsinhnoi_sinh_cons { get; set; }
                     
        public string[] xml9giaychungsinhtinh_trang_cons { get; set; }
                     
        public string[] xml9giaychungsinhsinhcon_phauthuats { get; set; }
                     
        public string[] xml9giaychungsinhsinhcon_duoi32tuans { get; set; }
                     
        public string[] xml9giaychungsinhghi_chus { get; set; }
                     
        public string[] xml9giaychungsinhnguoi_do_des { get; set; }
                     
        public string[] xml9giaychungsinhnguoi_ghi_phieus { get; set; }
                     
        public string[] xml9giaychungsinhngay_cts { get; set; }
                     
        public string[] xml9giaychungsinhsos { get; set; }
                     
        public string[] xml9giaychungsinhquyen_sos { get; set; }
                     
        public string[] xml9giaychungsinhma_ttdvs { get; set; }

    
        /// <summary>
        /// Scalars from xml13, bound to the insxml13 step, which is added only when
        /// xml13chuyentuyenma_lk is non-blank.
        /// </summary>
        public string xml13chuyentuyenma_lk { get; set; }
                 
        public string xml13chuyentuyenso_hoso { get; set; }
                 
        public string xml13chuyentuyenso_chuyentuyen { get; set; }
                 
        public string xml13chuyentuyengiay_chuyen_tuyen { get; set; }
                 
        public string xml13chuyentuyenma_cskcb { get; set; }
                 
        public string xml13chuyentuyenma_noi_di { get; set; }
                 
        public string xml13chuyentuyenma_noi_den { get; set; }
                 
        public string xml13chuyentuyenho_ten { get; set; }
                 
        public string xml13chuyentuyenngay_sinh { get; set; }
                 
        public string xml13chuyentuyengioi_tinh { get; set; }
                 
        public string xml13chuyentuyenma_quoctich { get; set; }
                 
        public string xml13chuyentuyenma_dantoc { get; set; }
                 
        public string xml13chuyentuyenma_nghe_nghiep { get; set; }
                 
        public string xml13chuyentuyendia_chi { get; set; }
                 
        public string xml13chuyentuyenma_the_bhyt { get; set; }
                 
        public string xml13chuyentuyengt_the_den { get; set; }
                 
        public string xml13chuyentuyenngay_vao { get; set; }
                 
        public string xml13chuyentuyenngay_vao_noi_tru { get; set; }
                 
        public string xml13chuyentuyenngay_ra { get; set; }
                 
        public string xml13chuyentuyendau_hieu_ls { get; set; }
                 
        public string xml13chuyentuyenchan_doan_rv { get; set; }
                 
        public string xml13chuyentuyenqt_benhly { get; set; }
                 
        public string xml13chuyentuyentomtat_kq { get; set; }
                 
        public string xml13chuyentuyenpp_dieutri { get; set; }
                 
        public string xml13chuyentuyenma_benh_chinh { get; set; }
                 
        public string xml13chuyentuyenma_benh_kt { get; set; }
                 
        public string xml13chuyentuyenma_benh_yhct { get; set; }
                 
        public string xml13chuyentuyenten_dich_vu { get; set; }
                 
        public string xml13chuyentuyenten_thuoc { get; set; }
                 
        public string xml13chuyentuyenpp_dieu_tri { get; set; }
                 
        public string xml13chuyentuyenma_loai_rv { get; set; }
                 
        public string xml13chuyentuyenma_lydo_ct { get; set; }
                 
        public string xml13chuyentuyenhuong_dieu_tri { get; set; }
                 
        public string xml13chuyentuyenphuongtien_vc { get; set; }
                 
        public string xml13chuyentuyenhoten_nguoi_ht { get; set; }
                 
        public string xml13chuyentuyenchucdanh_nguoi_ht { get; set; }
                 
        public string xml13chuyentuyenma_bac_si { get; set; }
                 
        public string xml13chuyentuyenma_ttdv { get; set; }
                 
        public string xml13chuyentuyendu_phong { get; set; }

    
        /// <summary>
        /// Scalars from xml14, bound to the insxml14 step, which is added only when
        /// xml14hentaikhamma_lk is non-blank.
        /// </summary>
        public string xml14hentaikhamma_lk { get; set; }
                 
        public string xml14hentaikhamso_giayhen_kl { get; set; }
                 
        public string xml14hentaikhamma_cskcb { get; set; }
                 
        public string xml14hentaikhamho_ten { get; set; }
                 
        public string xml14hentaikhamngay_sinh { get; set; }
                 
        public string xml14hentaikhamgioi_tinh { get; set; }
                 
        public string xml14hentaikhamdia_chi { get; set; }
                 
        public string xml14hentaikhamma_the_bhyt { get; set; }
                 
        public string xml14hentaikhamgt_the_den { get; set; }
                 
        public string xml14hentaikhamngay_vao { get; set; }
                 
        public string xml14hentaikhamngay_vao_noi_tru { get; set; }
                 
        public string xml14hentaikhamngay_ra { get; set; }
                 
        public string xml14hentaikhamngay_hen_kl { get; set; }
                 
        public string xml14hentaikhamchan_doan_rv { get; set; }
                 
        public string xml14hentaikhamma_benh_chinh { get; set; }
                 
        public string xml14hentaikhamma_benh_kt { get; set; }
                 
        public string xml14hentaikhamma_benh_yhct { get; set; }
                 
        public string xml14hentaikhamma_doituong_kcb { get; set; }
                 
        public string xml14hentaikhamma_bac_si { get; set; }
                 
        public string xml14hentaikhamma_ttdv { get; set; }
                 
        public string xml14hentaikhamngay_ct { get; set; }

        public string xml14hentaikhamdu_phong { get; set; }
        /// <summary>
        /// Writes one record in one round trip and returns the key of its new xmlkey row. The SQL
        /// is assembled from fixed fragments: the data only decides which fragments are present,
        /// and every value travels as a parameter read from hoso by name. multitheard selects the
        /// connection: true opens a connection of its own, false goes through the shared
        /// dcxml.connectDB and dcxml.query.
        /// </summary>
        public static long insert(insertHoso hoso, bool multitheard = false)
        {
            // inskey heads the chain: it inserts the header row and exposes the generated keyid.
            // Every later step selects keyid FROM inskey, which is how all detail rows and the
            // summary row get the same xmlkeyid without a second query.
            string query = @"WITH inskey AS (INSERT INTO public.xmlkey(keyfilename, macskcb, ngaylap, soluonghoso, patientrecordid)
	VALUES (@keyfilename, @macskcb, @ngaylap, @soluonghoso, @patientrecordid)  RETURNING keyid)";

            // ?.Length > 0 is false both for a null array, because the lifted comparison null > 0
            // yields false, and for an empty one. So the step is added only when xml2 produced at
            // least one entry; for example, three entries give one insxml2 step that inserts three
            // rows.
            if (hoso.xml2thuocma_lks?.Length > 0)
                query += @", insxml2 AS  (INSERT INTO public.xml2thuoc(xmlkeyid, ma_lk, stt, ma_thuoc, ma_pp_chebien, ma_cskcb_thuoc, ma_nhom, ten_thuoc, don_vi_tinh, ham_luong, duong_dung, dang_bao_che, lieu_dung, cach_dung, so_dang_ky, tt_thau, pham_vi, tyle_tt_bh, so_luong, don_gia, thanh_tien_bv, thanh_tien_bh, t_nguonkhac_nsnn, t_nguonkhac_vtnn, t_nguonkhac_vttn, t_nguonkhac_cl, t_nguonkhac, muc_huong, t_bntt, t_bncct, t_bhtt, ma_khoa, ma_bac_si, ma_dich_vu, ngay_yl, ngay_th_yl, ma_pttt, nguon_ctra, vet_thuong_tp, du_phong)
SELECT keyid, UNNEST(ARRAY[@xml2thuocma_lks]) as ma_lk, UNNEST(ARRAY[@xml2thuocstts]) as stt, UNNEST(ARRAY[@xml2thuocma_thuocs]) as ma_thuoc, UNNEST(ARRAY[@xml2thuocma_pp_chebiens]) as ma_pp_chebien, UNNEST(ARRAY[@xml2thuocma_cskcb_thuocs]) as ma_cskcb_thuoc, UNNEST(ARRAY[@xml2thuocma_nhoms]) as ma_nhom, UNNEST(ARRAY[@xml2thuocten_thuocs]) as ten_thuoc, UNNEST(ARRAY[@xml2thuocdon_vi_tinhs]) as don_vi_tinh, UNNEST(ARRAY[@xml2thuocham_luongs]) as ham_luong, UNNEST(ARRAY[@xml2thuocduong_dungs]) as duong_dung, UNNEST(ARRAY[@xml2thuocdang_bao_ches]) as dang_bao_che, UNNEST(ARRAY[@xml2thuoclieu_dungs]) as lieu_dung, UNNEST(ARRAY[@xml2thuoccach_dungs]) as cach_dung, UNNEST(ARRAY[@xml2thuocso_dang_kys]) as so_dang_ky, UNNEST(ARRAY[@xml2thuoctt_thaus]) as tt_thau, UNNEST(ARRAY[@xml2thuocpham_vis]) as pham_vi, UNNEST(ARRAY[@xml2thuoctyle_tt_bhs]) as tyle_tt_bh, UNNEST(ARRAY[@xml2thuocso_luongs]) as so_luong, UNNEST(ARRAY[@xml2thuocdon_gias]) as don_gia, UNNEST(ARRAY[@xml2thuocthanh_tien_bvs]) as thanh_tien_bv, UNNEST(ARRAY[@xml2thuocthanh_tien_bhs]) as thanh_tien_bh, UNNEST(ARRAY[@xml2thuoct_nguonkhac_nsnns]) as t_nguonkhac_nsnn, UNNEST(ARRAY[@xml2thuoct_nguonkhac_vtnns]) as t_nguonkhac_vtnn, UNNEST(ARRAY[@xml2thuoct_nguonkhac_vttns]) as t_nguonkhac_vttn, UNNEST(ARRAY[@xml2thuoct_nguonkhac_cls]) as t_nguonkhac_cl, UNNEST(ARRAY[@xml2thuoct_nguonkhacs]) as t_nguonkhac, UNNEST(ARRAY[@xml2thuocmuc_huongs]) as muc_huong, UNNEST(ARRAY[@xml2thuoct_bntts]) as t_bntt, UNNEST(ARRAY[@xml2thuoct_bnccts]) as t_bncct, UNNEST(ARRAY[@xml2thuoct_bhtts]) as t_bhtt, UNNEST(ARRAY[@xml2thuocma_khoas]) as ma_khoa, UNNEST(ARRAY[@xml2thuocma_bac_sis]) as ma_bac_si, UNNEST(ARRAY[@xml2thuocma_dich_vus]) as ma_dich_vu, UNNEST(ARRAY[@xml2thuocngay_yls]) as ngay_yl, UNNEST(ARRAY[@xml2thuocngay_th_yls]) as ngay_th_yl, UNNEST(ARRAY[@xml2thuocma_pttts]) as ma_pttt, UNNEST(ARRAY[@xml2thuocnguon_ctras]) as nguon_ctra, UNNEST(ARRAY[@xml2thuocvet_thuong_tps]) as vet_thuong_tp, UNNEST(ARRAY[@xml2thuocdu_phongs]) as du_phong
FROM (SELECT keyid FROM inskey) as rsxml2)";

            // As in insxml2, the SELECT list puts one UNNEST per array beside the constant keyid.
            // Several set-returning calls in one SELECT list advance together, so arrays of equal
            // length give exactly one row per index, each row taking element i from every array.
            // For example, two entries give two rows, each pairing its own ma_dich_vu with its own
            // so_luong.
            if (hoso.xml3dvktma_lks?.Length > 0)
                query += @", insxml3 AS (INSERT INTO public.xml3dvkt(xmlkeyid, ma_lk, stt, ma_dich_vu, ma_pttt_qt, ma_vat_tu, ma_nhom, goi_vtyt, ten_vat_tu, ten_dich_vu, ma_xang_dau, don_vi_tinh, pham_vi, so_luong, don_gia_bv, don_gia_bh, tt_thau, tyle_tt_dv, tyle_tt_bh, thanh_tien_bv, thanh_tien_bh, t_trantt, muc_huong, t_nguonkhac_nsnn, t_nguonkhac_vtnn, t_nguonkhac_vttn, t_nguonkhac_cl, t_nguonkhac, t_bntt, t_bncct, t_bhtt, ma_khoa, ma_giuong, ma_bac_si, nguoi_thuc_hien, ma_benh, ma_benh_yhct, ngay_yl, ngay_th_yl, ngay_kq, ma_pttt, vet_thuong_tp, pp_vo_cam, vi_tri_th_dvkt, ma_may, ma_hieu_sp, tai_su_dung, du_phong)
SELECT keyid, UNNEST(ARRAY[@xml3dvktma_lks]) as ma_lk, UNNEST(ARRAY[@xml3dvktstts]) as stt, UNNEST(ARRAY[@xml3dvktma_dich_vus]) as ma_dich_vu, UNNEST(ARRAY[@xml3dvktma_pttt_qts]) as ma_pttt_qt, UNNEST(ARRAY[@xml3dvktma_vat_tus]) as ma_vat_tu, UNNEST(ARRAY[@xml3dvktma_nhoms]) as ma_nhom, UNNEST(ARRAY[@xml3dvktgoi_vtyts]) as goi_vtyt, UNNEST(ARRAY[@xml3dvktten_vat_tus]) as ten_vat_tu, UNNEST(ARRAY[@xml3dvktten_dich_vus]) as ten_dich_vu, UNNEST(ARRAY[@xml3dvktma_xang_daus]) as ma_xang_dau, UNNEST(ARRAY[@xml3dvktdon_vi_tinhs]) as don_vi_tinh, UNNEST(ARRAY[@xml3dvktpham_vis]) as pham_vi, UNNEST(ARRAY[@xml3dvktso_luongs]) as so_luong, UNNEST(ARRAY[@xml3dvktdon_gia_bvs]) as don_gia_bv, UNNEST(ARRAY[@xml3dvktdon_gia_bhs]) as don_gia_bh, UNNEST(ARRAY[@xml3dvkttt_thaus]) as tt_thau, UNNEST(ARRAY[@xml3dvkttyle_tt_dvs]) as tyle_tt_dv, UNNEST(ARRAY[@xml3dvkttyle_tt_bhs]) as tyle_tt_bh, UNNEST(ARRAY[@xml3dvktthanh_tien_bvs]) as thanh_tien_bv, UNNEST(ARRAY[@xml3dvktthanh_tien_bhs]) as thanh_tien_bh, UNNEST(ARRAY[@xml3dvktt_trantts]) as t_trantt, UNNEST(ARRAY[@xml3dvktmuc_huongs]) as muc_huong, UNNEST(ARRAY[@xml3dvktt_nguonkhac_nsnns]) as t_nguonkhac_nsnn, UNNEST(ARRAY[@xml3dvktt_nguonkhac_vtnns]) as t_nguonkhac_vtnn, UNNEST(ARRAY[@xml3dvktt_nguonkhac_vttns]) as t_nguonkhac_vttn, UNNEST(ARRAY[@xml3dvktt_nguonkhac_cls]) as t_nguonkhac_cl, UNNEST(ARRAY[@xml3dvktt_nguonkhacs]) as t_nguonkhac, UNNEST(ARRAY[@xml3dvktt_bntts]) as t_bntt, UNNEST(ARRAY[@xml3dvktt_bnccts]) as t_bncct, UNNEST(ARRAY[@xml3dvktt_bhtts]) as t_bhtt, UNNEST(ARRAY[@xml3dvktma_khoas]) as ma_khoa, UNNEST(ARRAY[@xml3dvktma_giuongs]) as ma_giuong, UNNEST(ARRAY[@xml3dvktma_bac_sis]) as ma_bac_si, UNNEST(ARRAY[@xml3dvktnguoi_thuc_hiens]) as nguoi_thuc_hien, UNNEST(ARRAY[@xml3dvktma_benhs]) as ma_benh, UNNEST(ARRAY[@xml3dvktma_benh_yhcts]) as ma_benh_yhct, UNNEST(ARRAY[@xml3dvktngay_yls]) as ngay_yl, UNNEST(ARRAY[@xml3dvktngay_th_yls]) as ngay_th_yl, UNNEST(ARRAY[@xml3dvktngay_kqs]) as ngay_kq, UNNEST(ARRAY[@xml3dvktma_pttts]) as ma_pttt, UNNEST(ARRAY[@xml3dvktvet_thuong_tps]) as vet_thuong_tp, UNNEST(ARRAY[@xml3dvktpp_vo_cams]) as pp_vo_cam, UNNEST(ARRAY[@xml3dvktvi_tri_th_dvkts]) as vi_tri_th_dvkt, UNNEST(ARRAY[@xml3dvktma_mays]) as ma_may, UNNEST(ARRAY[@xml3dvktma_hieu_sps]) as ma_hieu_sp, UNNEST(ARRAY[@xml3dvkttai_su_dungs]) as tai_su_dung, UNNEST(ARRAY[@xml3dvktdu_phongs]) as du_phong
FROM (SELECT keyid FROM inskey) as rsxml3)";

            // INSERT ... SELECT matches values to the column list by position, not by the as
            // aliases, which only serve the reader. The column list and the SELECT list must
            // therefore stay in the same order whenever a column is added or moved.
            if (hoso.xml4clsma_lks?.Length > 0)
                query += @", insxml4 AS (INSERT INTO public.xml4cls(xmlkeyid, ma_lk, stt, ma_dich_vu, ma_chi_so, ten_chi_so, gia_tri, don_vi_do, mo_ta, ket_luan, ngay_kq, ma_bs_doc_kq, du_phong)
SELECT keyid, UNNEST(ARRAY[@xml4clsma_lks]) as ma_lk, UNNEST(ARRAY[@xml4clsstts]) as stt, UNNEST(ARRAY[@xml4clsma_dich_vus]) as ma_dich_vu, UNNEST(ARRAY[@xml4clsma_chi_sos]) as ma_chi_so, UNNEST(ARRAY[@xml4clsten_chi_sos]) as ten_chi_so, UNNEST(ARRAY[@xml4clsgia_tris]) as gia_tri, UNNEST(ARRAY[@xml4clsdon_vi_dos]) as don_vi_do, UNNEST(ARRAY[@xml4clsmo_tas]) as mo_ta, UNNEST(ARRAY[@xml4clsket_luans]) as ket_luan, UNNEST(ARRAY[@xml4clsngay_kqs]) as ngay_kq, UNNEST(ARRAY[@xml4clsma_bs_doc_kqs]) as ma_bs_doc_kq, UNNEST(ARRAY[@xml4clsdu_phongs]) as du_phong
FROM (SELECT keyid FROM inskey) as rsxml4)";
            // Adds the nine xml5 arrays to xml5dienbien under the same key. The equal length that
            // xml5 guarantees is what keeps the values of one entry on the same row.
            if (hoso.xml5dienbienma_lks?.Length > 0)
                query += @", insxml5 AS (INSERT INTO public.xml5dienbien(xmlkeyid, ma_lk, stt, dien_bien_ls, giai_doan_benh, hoi_chan, phau_thuat, thoi_diem_dbls, nguoi_thuc_hien, du_phong)SELECT keyid, UNNEST(ARRAY[@xml5dienbienma_lks]) as ma_lk, UNNEST(ARRAY[@xml5dienbienstts]) as stt, UNNEST(ARRAY[@xml5dienbiendien_bien_lss]) as dien_bien_ls, UNNEST(ARRAY[@xml5dienbiengiai_doan_benhs]) as giai_doan_benh, UNNEST(ARRAY[@xml5dienbienhoi_chans]) as hoi_chan, UNNEST(ARRAY[@xml5dienbienphau_thuats]) as phau_thuat, UNNEST(ARRAY[@xml5dienbienthoi_diem_dblss]) as thoi_diem_dbls, UNNEST(ARRAY[@xml5dienbiennguoi_thuc_hiens]) as nguoi_thuc_hien, UNNEST(ARRAY[@xml5dienbiendu_phongs]) as du_phong FROM (SELECT keyid FROM inskey) as rsxml5)";

            // Scalar sections insert one row with plain @ parameters instead of UNNEST. The gate
            // uses IsNullOrWhiteSpace, so a MA_LK consisting only of spaces counts as missing and
            // no xml7giayravien row is written.
            if (!string.IsNullOrWhiteSpace(hoso.xml7giayravienma_lk))
                query += @", insxml7 AS (INSERT INTO public.xml7giayravien(xmlkeyid, ma_lk, so_luu_tru, ma_yte, ma_khoa_rv, ngay_vao, ngay_ra, ma_dinh_chi_thai, nguyennhan_dinhchi, thoigian_dinhchi, tuoi_thai, chan_doan_rv, pp_dieutri, ghi_chu, ma_ttdv, ma_bs, ten_bs, ngay_ct, ma_cha, ma_me, ma_the_tam, ho_ten_cha, ho_ten_me, so_ngay_nghi, ngoaitru_tungay, ngoaitru_denngay, du_phong)
SELECT keyid, @xml7giayravienma_lk, @xml7giayravienso_luu_tru, @xml7giayravienma_yte, @xml7giayravienma_khoa_rv, @xml7giayravienngay_vao, @xml7giayravienngay_ra, @xml7giayravienma_dinh_chi_thai, @xml7giayraviennguyennhan_dinhchi, @xml7giayravienthoigian_dinhchi, @xml7giayravientuoi_thai, @xml7giayravienchan_doan_rv, @xml7giayravienpp_dieutri, @xml7giayravienghi_chu, @xml7giayravienma_ttdv, @xml7giayravienma_bs, @xml7giayravienten_bs, @xml7giayravienngay_ct, @xml7giayravienma_cha, @xml7giayravienma_me, @xml7giayravienma_the_tam, @xml7giayravienho_ten_cha, @xml7giayravienho_ten_me, @xml7giayravienso_ngay_nghi, @xml7giayravienngoaitru_tungay, @xml7giayravienngoaitru_denngay, @xml7giayraviendu_phong FROM (SELECT keyid FROM inskey) as rsxml7)";

            // Example of this gate: MA_LOAI_KCB empty and MA_LK set leaves the step out, while
            // MA_LOAI_KCB set and MA_LK null writes a row with a null ma_lk under the new key.
            if (!string.IsNullOrWhiteSpace(hoso.xml8tomtathsma_loai_kcb))
                query += @", insxml8 AS (INSERT INTO public.xml8tomtaths(xmlkeyid, ma_lk, ma_loai_kcb, ho_ten_cha, ho_ten_me, nguoi_giam_ho, don_vi, ngay_vao, ngay_ra, chan_doan_vao, chan_doan_rv, qt_benhly, tomtat_kq, pp_dieutri, ngay_sinhcon, ngay_conchet, so_conchet, ket_qua_dtri, ghi_chu, ma_ttdv, ngay_ct, ma_the_tam, du_phong)
SELECT keyid, @xml8tomtathsma_lk, @xml8tomtathsma_loai_kcb, @xml8tomtathsho_ten_cha, @xml8tomtathsho_ten_me, @xml8tomtathsnguoi_giam_ho, @xml8tomtathsdon_vi, @xml8tomtathsngay_vao, @xml8tomtathsngay_ra, @xml8tomtathschan_doan_vao, @xml8tomtathschan_doan_rv, @xml8tomtathsqt_benhly, @xml8tomtathstomtat_kq, @xml8tomtathspp_dieutri, @xml8tomtathsngay_sinhcon, @xml8tomtathsngay_conchet, @xml8tomtathsso_conchet, @xml8tomtathsket_qua_dtri, @xml8tomtathsghi_chu, @xml8tomtathsma_ttdv, @xml8tomtathsngay_ct, @xml8tomtathsma_the_tam, @xml8tomtathsdu_phong FROM (SELECT keyid FROM inskey) as rsxml8)";

            // Unnests the 34 xml9 arrays into xml9giaychungsinh. As in the other list steps, each
            // row carries its own ma_lk, while keyid is the same for all of them.
            if (hoso.xml9giaychungsinhma_lks?.Length > 0)
                query += @", insxml9 AS (INSERT INTO public.xml9giaychungsinh(xmlkeyid, ma_lk, ma_bhxh_nnd, ma_the_nnd, ho_ten_nnd, ngaysinh_nnd, ma_dantoc_nnd, so_cccd_nnd, ngaycap_cccd_nnd, noicap_cccd_nnd, noi_cu_tru_nnd, ma_quoctich, matinh_cu_tru, mahuyen_cu_tru, maxa_cu_tru, ho_ten_cha, ma_the_tam, ho_ten_con, gioi_tinh_con, so_con, lan_sinh, so_con_song, can_nang_con, ngay_sinh_con, noi_sinh_con, tinh_trang_con, sinhcon_phauthuat, sinhcon_duoi32tuan, ghi_chu, nguoi_do_de, nguoi_ghi_phieu, ngay_ct, so, quyen_so, ma_ttdv)
SELECT keyid, UNNEST(ARRAY[@xml9giaychungsinhma_lks]) as ma_lk, UNNEST(ARRAY[@xml9giaychungsinhma_bhxh_nnds]) as ma_bhxh_nnd, UNNEST(ARRAY[@xml9giaychungsinhma_the_nnds]) as ma_the_nnd, UNNEST(ARRAY[@xml9giaychungsinhho_ten_nnds]) as ho_ten_nnd, UNNEST(ARRAY[@xml9giaychungsinhngaysinh_nnds]) as ngaysinh_nnd, UNNEST(ARRAY[@xml9giaychungsinhma_dantoc_nnds]) as ma_dantoc_nnd, UNNEST(ARRAY[@xml9giaychungsinhso_cccd_nnds]) as so_cccd_nnd, UNNEST(ARRAY[@xml9giaychungsinhngaycap_cccd_nnds]) as ngaycap_cccd_nnd, UNNEST(ARRAY[@xml9giaychungsinhnoicap_cccd_nnds]) as noicap_cccd_nnd, UNNEST(ARRAY[@xml9giaychungsinhnoi_cu_tru_nnds]) as noi_cu_tru_nnd, UNNEST(ARRAY[@xml9giaychungsinhma_quoctichs]) as ma_quoctich, UNNEST(ARRAY[@xml9giaychungsinhmatinh_cu_trus]) as matinh_cu_tru, UNNEST(ARRAY[@xml9giaychungsinhmahuyen_cu_trus]) as mahuyen_cu_tru, UNNEST(ARRAY[@xml9giaychungsinhmaxa_cu_trus]) as maxa_cu_tru, UNNEST(ARRAY[@xml9giaychungsinhho_ten_chas]) as ho_ten_cha, UNNEST(ARRAY[@xml9giaychungsinhma_the_tams]) as ma_the_tam, UNNEST(ARRAY[@xml9giaychungsinhho_ten_cons]) as ho_ten_con, UNNEST(ARRAY[@xml9giaychungsinhgioi_tinh_cons]) as gioi_tinh_con, UNNEST(ARRAY[@xml9giaychungsinhso_cons]) as so_con, UNNEST(ARRAY[@xml9giaychungsinhlan_sinhs]) as lan_sinh, UNNEST(ARRAY[@xml9giaychungsinhso_con_songs]) as so_con_song, UNNEST(ARRAY[@xml9giaychungsinhcan_nang_cons]) as can_nang_con, UNNEST(ARRAY[@xml9giaychungsinhngay_sinh_cons]) as ngay_sinh_con, UNNEST(ARRAY[@xml9giaychungsinhnoi_sinh_cons]) as noi_sinh_con, UNNEST(ARRAY[@xml9giaychungsinhtinh_trang_cons]) as tinh_trang_con, UNNEST(ARRAY[@xml9giaychungsinhsinhcon_phauthuats]) as sinhcon_phauthuat, UNNEST(ARRAY[@xml9giaychungsinhsinhcon_duoi32tuans]) as sinhcon_duoi32tuan, UNNEST(ARRAY[@xml9giaychungsinhghi_chus]) as ghi_chu, UNNEST(ARRAY[@xml9giaychungsinhnguoi_do_des]) as nguoi_do_de, UNNEST(ARRAY[@xml9giaychungsinhnguoi_ghi_phieus]) as nguoi_ghi_phieu, UNNEST(ARRAY[@xml9giaychungsinhngay_cts]) as ngay_ct, UNNEST(ARRAY[@xml9giaychungsinhsos]) as so, UNNEST(ARRAY[@xml9giaychungsinhquyen_sos]) as quyen_so, UNNEST(ARRAY[@xml9giaychungsinhma_ttdvs]) as ma_ttdv FROM (SELECT keyid FROM inskey) as rsxml9)";

            // Same whitespace rule as insxml7, applied to the xml13 section's MA_LK.
            if (!string.IsNullOrWhiteSpace(hoso.xml13chuyentuyenma_lk))
                query += @", insxml13 AS (INSERT INTO public.xml13chuyentuyen(xmlkeyid, ma_lk, so_hoso, so_chuyentuyen, giay_chuyen_tuyen, ma_cskcb, ma_noi_di, ma_noi_den, ho_ten, ngay_sinh, gioi_tinh, ma_quoctich, ma_dantoc, ma_nghe_nghiep, dia_chi, ma_the_bhyt, gt_the_den, ngay_vao, ngay_vao_noi_tru, ngay_ra, dau_hieu_ls, chan_doan_rv, qt_benhly, tomtat_kq, pp_dieutri, ma_benh_chinh, ma_benh_kt, ma_benh_yhct, ten_dich_vu, ten_thuoc, pp_dieu_tri, ma_loai_rv, ma_lydo_ct, huong_dieu_tri, phuongtien_vc, hoten_nguoi_ht, chucdanh_nguoi_ht, ma_bac_si, ma_ttdv, du_phong)
SELECT keyid, @xml13chuyentuyenma_lk, @xml13chuyentuyenso_hoso, @xml13chuyentuyenso_chuyentuyen, @xml13chuyentuyengiay_chuyen_tuyen, @xml13chuyentuyenma_cskcb, @xml13chuyentuyenma_noi_di, @xml13chuyentuyenma_noi_den, @xml13chuyentuyenho_ten, @xml13chuyentuyenngay_sinh, @xml13chuyentuyengioi_tinh, @xml13chuyentuyenma_quoctich, @xml13chuyentuyenma_dantoc, @xml13chuyentuyenma_nghe_nghiep, @xml13chuyentuyendia_chi, @xml13chuyentuyenma_the_bhyt, @xml13chuyentuyengt_the_den, @xml13chuyentuyenngay_vao, @xml13chuyentuyenngay_vao_noi_tru, @xml13chuyentuyenngay_ra, @xml13chuyentuyendau_hieu_ls, @xml13chuyentuyenchan_doan_rv, @xml13chuyentuyenqt_benhly, @xml13chuyentuyentomtat_kq, @xml13chuyentuyenpp_dieutri, @xml13chuyentuyenma_benh_chinh, @xml13chuyentuyenma_benh_kt, @xml13chuyentuyenma_benh_yhct, @xml13chuyentuyenten_dich_vu, @xml13chuyentuyenten_thuoc, @xml13chuyentuyenpp_dieu_tri, @xml13chuyentuyenma_loai_rv, @xml13chuyentuyenma_lydo_ct, @xml13chuyentuyenhuong_dieu_tri, @xml13chuyentuyenphuongtien_vc, @xml13chuyentuyenhoten_nguoi_ht, @xml13chuyentuyenchucdanh_nguoi_ht, @xml13chuyentuyenma_bac_si, @xml13chuyentuyenma_ttdv, @xml13chuyentuyendu_phong FROM (SELECT keyid FROM inskey) as rsxml13)";

            // Same whitespace rule, applied to the xml14 section's MA_LK. This is the last
            // optional step, so the comma-prefixed fragments always follow inskey, and the WITH
            // list stays well formed whatever subset is present.
            if (!string.IsNullOrWhiteSpace(hoso.xml14hentaikhamma_lk))
                query += @", insxml14 AS (INSERT INTO public.xml14hentaikham(xmlkeyid, ma_lk, so_giayhen_kl, ma_cskcb, ho_ten, ngay_sinh, gioi_tinh, dia_chi, ma_the_bhyt, gt_the_den, ngay_vao, ngay_vao_noi_tru, ngay_ra, ngay_hen_kl, chan_doan_rv, ma_benh_chinh, ma_benh_kt, ma_benh_yhct, ma_doituong_kcb, ma_bac_si, ma_ttdv, ngay_ct, du_phong)
SELECT keyid, @xml14hentaikhamma_lk, @xml14hentaikhamso_giayhen_kl, @xml14hentaikhamma_cskcb, @xml14hentaikhamho_ten, @xml14hentaikhamngay_sinh, @xml14hentaikhamgioi_tinh, @xml14hentaikhamdia_chi, @xml14hentaikhamma_the_bhyt, @xml14hentaikhamgt_the_den, @xml14hentaikhamngay_vao, @xml14hentaikhamngay_vao_noi_tru, @xml14hentaikhamngay_ra, @xml14hentaikhamngay_hen_kl, @xml14hentaikhamchan_doan_rv, @xml14hentaikhamma_benh_chinh, @xml14hentaikhamma_benh_kt, @xml14hentaikhamma_benh_yhct, @xml14hentaikhamma_doituong_kcb, @xml14hentaikhamma_bac_si, @xml14hentaikhamma_ttdv, @xml14hentaikhamngay_ct, @xml14hentaikhamdu_phong FROM (SELECT keyid FROM inskey) as rsxml14)";

            // This INSERT is the primary statement and is always present, so every stored record
            // gets an xml1tonghop row. PostgreSQL runs each data-modifying WITH step exactly once
            // even when the primary statement never reads it, so the section steps execute
            // although only inskey is referenced here. All steps belong to one statement, so a
            // failure in any of them leaves none of the rows behind. RETURNING hands back the
            // xmlkey key as the single result row.
            query += @" INSERT INTO public.xml1tonghop(xlmkeyid, ma_lk, stt, ma_bn, ho_ten, so_cccd, ngay_sinh, gioi_tinh, ma_quoctich, ma_dantoc, ma_nghe_nghiep, dia_chi, matinh_cu_tru, mahuyen_cu_tru, maxa_cu_tru, dien_thoai, ma_the_bhyt, ma_dkbd, gt_the_tu, gt_the_den, ngay_mien_cct, ly_do_vv, ly_do_vnt, ma_ly_do_vnt, chan_doan_vao, chan_doan_rv, ma_benh_chinh, ma_benh_kt, ma_benh_yhct, ma_pttt_qt, ma_doituong_kcb, ma_noi_di, ma_noi_den, ma_tai_nan, ngay_vao, ngay_vao_noi_tru, ngay_ra, giay_chuyen_tuyen, so_ngay_dtri, pp_dieu_tri, ket_qua_dtri, ma_loai_rv, ghi_chu, ngay_ttoan, t_thuoc, t_vtyt, t_tongchi_bv, t_tongchi_bh, t_bntt, t_bncct, t_bhtt, t_nguonkhac, t_bhtt_gdv, nam_qt, thang_qt, ma_loai_kcb, ma_khoa, ma_cskcb, ma_khuvuc, can_nang, can_nang_con, nam_nam_lien_tuc, ngay_tai_kham, ma_hsba, ma_ttdv, nhom_mau, du_phong)
SELECT keyid,@xml1tonghopma_lk, @xml1tonghopstt, @xml1tonghopma_bn, @xml1tonghopho_ten, @xml1tonghopso_cccd, @xml1tonghopngay_sinh, @xml1tonghopgioi_tinh, @xml1tonghopma_quoctich, @xml1tonghopma_dantoc, @xml1tonghopma_nghe_nghiep, @xml1tonghopdia_chi, @xml1tonghopmatinh_cu_tru, @xml1tonghopmahuyen_cu_tru, @xml1tonghopmaxa_cu_tru, @xml1tonghopdien_thoai, @xml1tonghopma_the_bhyt, @xml1tonghopma_dkbd, @xml1tonghopgt_the_tu, @xml1tonghopgt_the_den, @xml1tonghopngay_mien_cct, @xml1tonghoply_do_vv, @xml1tonghoply_do_vnt, @xml1tonghopma_ly_do_vnt, @xml1tonghopchan_doan_vao, @xml1tonghopchan_doan_rv, @xml1tonghopma_benh_chinh, @xml1tonghopma_benh_kt, @xml1tonghopma_benh_yhct, @xml1tonghopma_pttt_qt, @xml1tonghopma_doituong_kcb, @xml1tonghopma_noi_di, @xml1tonghopma_noi_den, @xml1tonghopma_tai_nan, @xml1tonghopngay_vao, @xml1tonghopngay_vao_noi_tru, @xml1tonghopngay_ra, @xml1tonghopgiay_chuyen_tuyen, @xml1tonghopso_ngay_dtri, @xml1tonghoppp_dieu_tri, @xml1tonghopket_qua_dtri, @xml1tonghopma_loai_rv, @xml1tonghopghi_chu, @xml1tonghopngay_ttoan, @xml1tonghopt_thuoc, @xml1tonghopt_vtyt, @xml1tonghopt_tongchi_bv, @xml1tonghopt_tongchi_bh, @xml1tonghopt_bntt, @xml1tonghopt_bncct, @xml1tonghopt_bhtt, @xml1tonghopt_nguonkhac, @xml1tonghopt_bhtt_gdv, @xml1tonghopnam_qt, @xml1tonghopthang_qt, @xml1tonghopma_loai_kcb, @xml1tonghopma_khoa, @xml1tonghopma_cskcb, @xml1tonghopma_khuvuc, @xml1tonghopcan_nang, @xml1tonghopcan_nang_con, @xml1tonghopnam_nam_lien_tuc, @xml1tonghopngay_tai_kham, @xml1tonghopma_hsba, @xml1tonghopma_ttdv, @xml1tonghopnhom_mau, @xml1tonghopdu_phong FROM (SELECT keyid FROM inskey) as rsxml1 RETURNING xlmkeyid as keyid";

            // Both branches run the identical SQL with hoso as the parameter object; they differ
            // only in the connection used and in how failures reach the caller.
            if (multitheard)
            {
                // Parallel callers each open a connection of their own rather than sharing
                // dcxml.connectDB.
                using var connection = new NpgsqlConnection(dcxml.connectString);
                // Query<long> reads the single RETURNING column. Dapper opens the new connection
                // for the call, and the using declaration disposes of it when the block ends. No
                // catch surrounds this branch, so a database error propagates to the caller
                // instead of turning into 0.
                var rs = connection.Query<long>(query, hoso).ToArray();
                // One row is expected, because the summary INSERT selects from the single inskey
                // row. Any guards the empty result, which falls through to the final return.
                if (rs.Any()) return rs.First();
            }
            else
            {
                // Without a shared connection the statement is never sent, and the method falls
                // through to the final return.
                if (dcxml.connectDB != null)
                {
                    // dcxml.query reports success through its bool result and passes the rows back
                    // through rs. Only a true result with at least one row yields a key.
                    if (dcxml.query<long>(query, out var rs, hoso))
                    {
                        if (rs.Any())
                        {
                            return rs.First();
                        }
                    }
                }
            }
            // 0 is the result for every unsuccessful path. Callers must treat 0 as "not stored".
            return 0;
        }
    }
}
