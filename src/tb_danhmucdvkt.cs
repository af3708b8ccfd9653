/*
 * Represents one row of a service catalog with bindable properties, and turns catalog rows into
 * single-string keys or inserts new rows. Each select concatenates columns into one key per row,
 * so a caller can check whether an item is known by looking for its key in the returned array. The
 * three selects differ only in which columns form the key and whether rows are filtered on
 * denngay.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Npgsql;
using RestSharp;
namespace XMLBHYT
{
    class tb_danhmucdvkt : INotifyPropertyChanged
    {
        private int _danhmucdvktid;
        public int danhmucdvktid
        {
            get { return _danhmucdvktid; }
            set { _danhmucdvktid = value; OnPropertyChanged(); }
        }
        private string _madvkt;
        public string madvkt
        {
            get { return _madvkt; }
            set { _madvkt = value; OnPropertyChanged(); }
        }
        private string _tendvkt;
        public string tendvkt
        {
            get { return _tendvkt; }
            set { _tendvkt = value; OnPropertyChanged(); }
        }
        private int _giadvkt;
        public int giadvkt
        {
            get { return _giadvkt; }
            set { _giadvkt = value; OnPropertyChanged(); }
        }
        private string _loaipttt;
        public string loaipttt
        {
            get { return _loaipttt; }
            set { _loaipttt = value; OnPropertyChanged(); }
        }
        private string _tendvkt_gia;
        public string tendvkt_gia
        {
            get { return _tendvkt_gia; }
            set { _tendvkt_gia = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// tungay and denngay are plain ints here; the queries below filter on denngay as a number.
        /// </summary>
        private int _tungay;
        public int tungay
        {
            get { return _tungay; }
            set { _tungay = value; OnPropertyChanged(); }
        }
        private int _denngay;
        public int denngay
        {
            get { return _denngay; }
            set { _denngay = value; OnPropertyChanged(); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }       
        public static async Task<string[]> selectdvktmoiAsync()
        {
            using NpgsqlConnection connect = dcxml.Connect();
            // Keeps only rows with denngay of 0 or more. CONCAT treats NULL as empty text, so
            // madvkt 'A', tendvkt_gia NULL and giadvkt 100 give the key 'A100'.
            return connect.Query<string>("SELECT CONCAT(madvkt,tendvkt_gia,giadvkt) manhom FROM tb_danhmucdvkt WHERE denngay >= 0;").ToArray();
        }
        public static async Task<string[]> selectdvktAsync()
        {
            using NpgsqlConnection connect = dcxml.Connect();
            // Same key as the previous method, but over every row.
            return connect.Query<string>("SELECT CONCAT(madvkt,tendvkt_gia,giadvkt) manhom FROM tb_danhmucdvkt").ToArray();
        }
        public static async Task<string[]> selectdvktEHCAsync()
        {
            using NpgsqlConnection connect = dcxml.Connect();
            // Leaves tendvkt_gia out of the key, so rows that differ only in that column give the
            // same key.
            return connect.Query<string>("SELECT CONCAT(madvkt,giadvkt) manhom FROM tb_danhmucdvkt").ToArray();
        }
        /// <summary>
        /// danhmucdvktid is not inserted, so the table supplies it; returns true when a row was
        /// written.
        /// </summary>
        public static bool inser(tb_danhmucdvkt dmdvkt)
        {
            string strSQL;
            strSQL = "INSERT INTO tb_danhmucdvkt(madvkt, tendvkt, giadvkt, loaipttt, tungay, denngay, tendvkt_gia) " + 
                "VALUES(@madvkt, @tendvkt, @giadvkt, @loaipttt, @tungay, @denngay, @tendvkt_gia);";
            using var connection = new NpgsqlConnection(dcxml.connectString);
            return connection.Execute(strSQL, dmdvkt) > 0;
        }
    }
}
