/*
 * Defines a record type built on ModelBase whose setters all go through SetProperty, along with
 * the plain EKip and Vitri classes it nests. Its eKip property holds an EKip, whose data array
 * lists Vitri entries. Each Vitri pairs a role code and name with a UserID, an STT and a ChiTra
 * value.
 */
namespace XMLBHYT
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly, unlike the
    /// public EKip and Vitri it exposes.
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

        public EKip eKip { get => this._ekip; set => this.SetProperty(ref this._ekip, value, "eKip"); }

    }

    public class EKip
    {
        /// <summary>
        /// data is null on a new EKip, since nothing here initializes it.
        /// </summary>
        public Vitri[] data { get; set; }
    }

    public class Vitri
    {
        public int DM_PTTT_ViTriID { get; set; }

        public string DM_PTTT_VaiTroCode { get; set; }

        public string DM_PTTT_VaiTroName { get; set; }

        public int UserID { get; set; }

        public int STT { get; set; }

        public float ChiTra { get; set; }
    }
}
