/*
 * Represents one row of a medical supplies catalog with bindable properties, and either reads
 * every row as one combined key or inserts a new row. The key joins the group code, the supply
 * name and ttthau, so a caller can check an item with one string lookup. The insert maps each
 * property to the column of the same name.
 */
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Dapper;
using Npgsql;
namespace XMLBHYT
{
    public class tb_danhmucvattu : INotifyPropertyChanged
    {
        private int _danhmucvattuid;
        public int danhmucvattuid
        {
            get { return _danhmucvattuid; }
            set { _danhmucvattuid = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// manhom is the first part of the check key built in selectcheckvattuAsync.
        /// </summary>
        private string _manhom;
        public string manhom
        {
            get { return _manhom; }
            set { _manhom = value; OnPropertyChanged(); }
        }
        private string _tenthuongmai;
        public string tenthuongmai
        {
            get { return _tenthuongmai; }
            set { _tenthuongmai = value; OnPropertyChanged(); }
        }
        private string _quycach;
        public string quycach
        {
            get { return _quycach; }
            set { _quycach = value; OnPropertyChanged(); }
        }
        private string _nuocsx;
        public string nuocsx
        {
            get { return _nuocsx; }
            set { _nuocsx = value; OnPropertyChanged(); }
        }
        private string _nhasx;
        public string nhasx
        {
            get { return _nhasx; }
            set { _nhasx = value; OnPropertyChanged(); }
        }
        private string _dvt;
        public string dvt
        {
            get { return _dvt; }
            set { _dvt = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Prices, norm and quantity are doubles here, unlike the long prices of the drug catalog.
        /// </summary>
        private double _gia;
        public double gia
        {
            get { return _gia; }
            set { _gia = value; OnPropertyChanged(); }
        }
        private double _giabhyt;
        public double giabhyt
        {
            get { return _giabhyt; }
            set { _giabhyt = value; OnPropertyChanged(); }
        }
        private double _dinhmuc;
        public double dinhmuc
        {
            get { return _dinhmuc; }
            set { _dinhmuc = value; OnPropertyChanged(); }
        }
        private double _soluong;
        public double soluong
        {
            get { return _soluong; }
            set { _soluong = value; OnPropertyChanged(); }
        }
        private string _loaithau;
        public string loaithau
        {
            get { return _loaithau; }
            set { _loaithau = value; OnPropertyChanged(); }
        }
        private string _mahieu;
        public string mahieu
        {
            get { return _mahieu; }
            set { _mahieu = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// tyle is held as text, so it is stored as given and not computed with.
        /// </summary>
        private string _tyle;
        public string tyle
        {
            get { return _tyle; }
            set { _tyle = value; OnPropertyChanged(); }
        }
        private string _quyetdinh;
        public string quyetdinh
        {
            get { return _quyetdinh; }
            set { _quyetdinh = value; OnPropertyChanged(); }
        }
        private string _nhathau;
        public string nhathau
        {
            get { return _nhathau; }
            set { _nhathau = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// A second group code, kept beside manhom; only manhom goes into the check key.
        /// </summary>
        private string _manhom5937;
        public string manhom5937
        {
            get { return _manhom5937; }
            set { _manhom5937 = value; OnPropertyChanged(); }
        }
        private string _hinhthucdauthau;
        public string hinhthucdauthau
        {
            get { return _hinhthucdauthau; }
            set { _hinhthucdauthau = value; OnPropertyChanged(); }
        }
        private string _donvidauthau;
        public string donvidauthau
        {
            get { return _donvidauthau; }
            set { _donvidauthau = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// mavtytbv and tenvtytbv are separate from manhom and tenthuongmai; tenvtytbv is the name
        /// used in the check key.
        /// </summary>
        private string _mavtytbv;
        public string mavtytbv
        {
            get { return _mavtytbv; }
            set { _mavtytbv = value; OnPropertyChanged(); }
        }
        private string _tenvtytbv;
        public string tenvtytbv
        {
            get { return _tenvtytbv; }
            set { _tenvtytbv = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// tungay and denngay are doubles here, where the other catalogs use int or long; they are
        /// written as they are.
        /// </summary>
        private double  _tungay;
        public double tungay
        {
            get { return _tungay; }
            set { _tungay = value; OnPropertyChanged(); }
        }
        private double  _denngay;
        public double denngay
        {
            get { return _denngay; }
            set { _denngay = value; OnPropertyChanged(); }
        }
        private string _ttthau;
        public string ttthau
        {
            get { return _ttthau; }
            set { _ttthau = value; OnPropertyChanged(); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        public static async Task<string[]> selectcheckvattuAsync()
        {
            using NpgsqlConnection connect = dcxml.Connect();
            // Key order is manhom, tenvtytbv, ttthau with no separator and NULLs treated as empty,
            // so 'N1', NULL, '3' gives 'N13', the same key as 'N1', '3', NULL.
            return connect.Query<string>("SELECT CONCAT(manhom,tenvtytbv,ttthau) manhom FROM tb_danhmucvattu").ToArray();
        }
        /// <summary>
        /// Writes all 23 properties except danhmucvattuid, which the table supplies. The parameter
        /// names must match the property names exactly, and there is no conflict clause, so a
        /// repeated item is written again as a new row.
        /// </summary>
        public static bool inser(tb_danhmucvattu dmvattu)
        {
            string strSQL;
            strSQL = "INSERT INTO tb_danhmucvattu(manhom, tenthuongmai, quycach, nuocsx, nhasx, dvt, gia, giabhyt, dinhmuc, soluong, loaithau, mahieu, tyle, quyetdinh, nhathau, manhom5937, hinhthucdauthau, donvidauthau, mavtytbv, tenvtytbv, tungay, denngay, ttthau) " +
                "VALUES(@manhom, @tenthuongmai, @quycach, @nuocsx, @nhasx, @dvt, @gia, @giabhyt, @dinhmuc, @soluong, @loaithau, @mahieu, @tyle, @quyetdinh, @nhathau, @manhom5937, @hinhthucdauthau, @donvidauthau, @mavtytbv, @tenvtytbv, @tungay, @denngay, @ttthau);";
            using var connection = new NpgsqlConnection(dcxml.connectString);
            // Returns true when a row was written.
            return connection.Execute(strSQL, dmvattu) > 0;
        }
    }
}
