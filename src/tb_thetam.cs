/*
 * Maps rows of tb_thetam and provides one insert and two reads against that table, each on its own
 * connection built from dcxml.connectString. Properties raise PropertyChanged on every set.
 * getMaxThoiDiemCap reads the largest thoi_diem_cap_int stored. getTheTam looks up a row by
 * ma_so_bhxh, limited to doi_tuong 'Trẻ em', and prefers a row that carries a so_cccd value.
 */
using Dapper;
using Npgsql;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace XMLBHYT
{
    public class tb_thetam : INotifyPropertyChanged
    {
        private int _thetamid;

        private string _ho_ten;

        private string _ma_so_bhxh;

        private string _ngay_sinh;

        private string _gioi_tinh;

        private string _so_cccd;

        private string _nguoi_giam_ho;

        private string _doi_tuong;

        private string _log_dia_chi;

        private string _thoi_diem_cap;

        private long _thoi_diem_cap_int;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public int thetamid { get => this._thetamid; set { this._thetamid = value; this.OnPropertyChanged("thetamid"); } }

        public string ho_ten { get => this._ho_ten; set { this._ho_ten = value; this.OnPropertyChanged("ho_ten"); } }

        public string ma_so_bhxh { get => this._ma_so_bhxh; set { this._ma_so_bhxh = value; this.OnPropertyChanged("ma_so_bhxh"); } }

        public string ngay_sinh { get => this._ngay_sinh; set { this._ngay_sinh = value; this.OnPropertyChanged("ngay_sinh"); } }

        public string gioi_tinh { get => this._gioi_tinh; set { this._gioi_tinh = value; this.OnPropertyChanged("gioi_tinh"); } }

        public string so_cccd { get => this._so_cccd; set { this._so_cccd = value; this.OnPropertyChanged("so_cccd"); } }

        public string nguoi_giam_ho { get => this._nguoi_giam_ho; set { this._nguoi_giam_ho = value; this.OnPropertyChanged("nguoi_giam_ho"); } }

        public string doi_tuong { get => this._doi_tuong; set { this._doi_tuong = value; this.OnPropertyChanged("doi_tuong"); } }

        public string log_dia_chi { get => this._log_dia_chi; set { this._log_dia_chi = value; this.OnPropertyChanged("log_dia_chi"); } }

        public string thoi_diem_cap { get => this._thoi_diem_cap; set { this._thoi_diem_cap = value; this.OnPropertyChanged("thoi_diem_cap"); } }

        public long thoi_diem_cap_int { get => this._thoi_diem_cap_int; set { this._thoi_diem_cap_int = value; this.OnPropertyChanged("thoi_diem_cap_int"); } }

        public static bool inser(tb_thetam thetam)
        {
            // 'Pooling=false' is appended with no separator, so it forms its own key only if
            // connectString ends with ';'. With pooling off, disposing the connection closes the
            // physical connection instead of returning it to a pool.
            using (NpgsqlConnection con = new NpgsqlConnection(dcxml.connectString + "Pooling=false"))
            {
                // Returns true when at least one row was inserted. thetamid is not in the column
                // list, so its value on thetam is not written.
                return con.Execute("INSERT INTO tb_thetam(ho_ten, ma_so_bhxh, ngay_sinh, gioi_tinh, so_cccd, nguoi_giam_ho, doi_tuong, log_dia_chi, thoi_diem_cap, thoi_diem_cap_int)  VALUES(@ho_ten, @ma_so_bhxh, @ngay_sinh, @gioi_tinh, @so_cccd, @nguoi_giam_ho, @doi_tuong, @log_dia_chi, @thoi_diem_cap, @thoi_diem_cap_int);", thetam) > 0;
            }
        }

        public static long getMaxThoiDiemCap()
        {
            using (NpgsqlConnection con = new NpgsqlConnection(dcxml.connectString))
            {
                // An aggregate without GROUP BY yields exactly one row even on an empty table,
                // where the max is NULL. The alias lets Dapper map the result onto
                // thoi_diem_cap_int.
                var read = con.Query<tb_thetam>("select max(thoi_diem_cap_int) thoi_diem_cap_int from tb_thetam;");
                if (read.Any())
                {
                    return read.First().thoi_diem_cap_int;
                }
            }
            // Reached only if the query returned no row at all.
            return -1;
        }

        public static tb_thetam getTheTam(string ma_so_bhxh)
        {
            using (NpgsqlConnection con = new NpgsqlConnection(dcxml.connectString))
            {
                // The anonymous object's property name supplies the @ma_so_bhxh parameter.
                var read = con.Query<tb_thetam>("select * from tb_thetam where ma_so_bhxh = @ma_so_bhxh and doi_tuong = 'Trẻ em';", new
                {
                    ma_so_bhxh
                });
                if (read.Any())
                {
                    // Rows whose so_cccd is null, empty or whitespace are skipped here. For
                    // example, with two matches where the first has so_cccd " " and the second has
                    // a number, the second is returned. With no ORDER BY, which row counts as
                    // first depends on the order in which the database returns them.
                    var haveCCCD = read.Where(x => !string.IsNullOrWhiteSpace(x.so_cccd));
                    if (haveCCCD.Any())
                    {
                        return haveCCCD.First();
                    }
                    else
                    {
                        return read.First();
                    }
                }
            }
            // null means no row matched both the code and the doi_tuong filter.
            return null;
        }
    }
}
