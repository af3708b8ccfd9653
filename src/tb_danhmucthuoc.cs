/*
 * Represents one row of a drug catalog with bindable properties, and either reads every row as one
 * combined key or inserts a new row. The key joins four text columns, so a caller can check a
 * drug's identity with one string lookup. Dapper binds the insert's parameters to the properties
 * by name.
 */
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Dapper;
using Npgsql;
namespace XMLBHYT
{
    public class tb_danhmucthuoc : INotifyPropertyChanged
    {
        private int _danhmucthuocid;
        public int danhmucthuocid
        {
            get { return _danhmucthuocid; }
            set { _danhmucthuocid = value; OnPropertyChanged(); }
        }
        private string _mathuoc;
        public string mathuoc
        {
            get { return _mathuoc; }
            set { _mathuoc = value; OnPropertyChanged(); }
        }
        private string _tenhoatchat;
        public string tenhoatchat
        {
            get { return _tenhoatchat; }
            set { _tenhoatchat = value; OnPropertyChanged(); }
        }
        private string _tenthuoc;
        public string tenthuoc
        {
            get { return _tenthuoc; }
            set { _tenthuoc = value; OnPropertyChanged(); }
        }
        private string _donvitinh;
        public string donvitinh
        {
            get { return _donvitinh; }
            set { _donvitinh = value; OnPropertyChanged(); }
        }
        private string _hamluong;
        public string hamluong
        {
            get { return _hamluong; }
            set { _hamluong = value; OnPropertyChanged(); }
        }
        private string _duongdung;
        public string duongdung
        {
            get { return _duongdung; }
            set { _duongdung = value; OnPropertyChanged(); }
        }
        private string _maduongdung;
        public string maduongdung
        {
            get { return _maduongdung; }
            set { _maduongdung = value; OnPropertyChanged(); }
        }
        private string _sodangky;
        public string sodangky
        {
            get { return _sodangky; }
            set { _sodangky = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Both prices are whole numbers stored as long.
        /// </summary>
        private long _dongia;
        public long dongia
        {
            get { return _dongia; }
            set { _dongia = value; OnPropertyChanged(); }
        }
        private long _dongiabh;
        public long dongiabh
        {
            get { return _dongiabh; }
            set { _dongiabh = value; OnPropertyChanged(); }
        }
        private string _ttthau;
        public string ttthau
        {
            get { return _ttthau; }
            set { _ttthau = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// tungay and denngay are long numbers, not DateTime; they are written as they are.
        /// </summary>
        private long  _tungay;
        public long tungay
        {
            get { return _tungay; }
            set { _tungay = value; OnPropertyChanged(); }
        }
        private long  _denngay;
        public long denngay
        {
            get { return _denngay; }
            set { _denngay = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// The three "ax" fields are separate from mathuoc, tenhoatchat and tenthuoc; the check key
        /// is built from the "ax" code and name.
        /// </summary>
        private string _mahoatchatax;
        public string mahoatchatax
        {
            get { return _mahoatchatax; }
            set { _mahoatchatax = value; OnPropertyChanged(); }
        }
        private string _tenhoatchatax;
        public string tenhoatchatax
        {
            get { return _tenhoatchatax; }
            set { _tenhoatchatax = value; OnPropertyChanged(); }
        }
        private string _tenthuocax;
        public string tenthuocax
        {
            get { return _tenthuocax; }
            set { _tenthuocax = value; OnPropertyChanged(); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        public static async Task<string[]> selectcheckthuocAsync()
        {
            using NpgsqlConnection connect = dcxml.Connect();
            // Key order is mahoatchatax, tenthuocax, ttthau, sodangky with no separator; for
            // example 'H1', 'T', '2', 'S' gives 'H1T2S'. Without a separator, 'H1'+'T2' and
            // 'H1T'+'2' give the same key, and NULL parts count as empty.
            return connect.Query<string>("SELECT CONCAT(mahoatchatax,tenthuocax,ttthau,sodangky) mathuoc FROM tb_danhmucthuoc;").ToArray();
        }
        public static bool inser(tb_danhmucthuoc dmthuoc)
        {
            string strSQL;
            strSQL = "INSERT INTO tb_danhmucthuoc(mathuoc, tenhoatchat, tenthuoc, donvitinh, hamluong, duongdung, maduongdung, sodangky, dongia, dongiabh, ttthau, tungay, denngay, mahoatchatax, tenhoatchatax, tenthuocax) " +
                "VALUES(@mathuoc, @tenhoatchat, @tenthuoc, @donvitinh, @hamluong, @duongdung, @maduongdung, @sodangky, @dongia, @dongiabh, @ttthau, @tungay, @denngay, @mahoatchatax, @tenhoatchatax, @tenthuocax);";
            using var connection = new NpgsqlConnection(dcxml.connectString);
            // Opens its own connection instead of going through dcxml.Connect, and returns true
            // when a row was written.
            return connection.Execute(strSQL, dmthuoc) > 0;
        }        
    }
}
