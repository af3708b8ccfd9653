/*
 * Groups, under one ma_lk key, arrays of records of the types held in xml1, xml2, xml3, xml7 and
 * xml9. Each property reads and writes its backing field directly, so arrays are kept as assigned
 * and stay null until set.
 */
namespace XMLBHYT
{
    public class xmlfull
    {
        string _ma_lk;
        TONG_HOP[] _xml1;
        DSACH_CHI_TIET_THUOC[] _xml2;
        CHITIEU_CHITIET_DVKT_VTYTCHI_TIET_DVKT[] _xml3;
        CHI_TIEU_DU_LIEU_GIAY_RA_VIEN[] _xml7;
        CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINHDU_LIEU_GIAY_CHUNG_SINH[] _xml9;
        public string ma_lk { get => _ma_lk; set => _ma_lk = value; }
        public TONG_HOP[] xml1 { get => _xml1; set => _xml1 = value; }
        public DSACH_CHI_TIET_THUOC[] xml2 { get => _xml2; set => _xml2 = value; }
        public CHITIEU_CHITIET_DVKT_VTYTCHI_TIET_DVKT[] xml3 { get => _xml3; set => _xml3 = value; }
        public CHI_TIEU_DU_LIEU_GIAY_RA_VIEN[] xml7 { get => _xml7; set => _xml7 = value; }
        public CHI_TIEU_DU_LIEU_GIAY_CHUNG_SINHDU_LIEU_GIAY_CHUNG_SINH[] xml9 { get => _xml9; set => _xml9 = value; }
    }

}
