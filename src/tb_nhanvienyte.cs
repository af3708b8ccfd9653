/*
 * Maps rows of public.tb_nhanvienyte to a bindable object with change notification and offers two
 * reads, both ordered by nhanvienid ascending. getallAsync returns every row through a connection
 * from dcxml.Connect(), while getHearder returns only the rows with nhanvienvitri = 2 and goes
 * through dcxml.query.
 */
using Dapper;
using Npgsql;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace XMLBHYT
{
    public class tb_nhanvienyte : INotifyPropertyChanged
    {
        private int _nhanvienid;

        private string _nhanvienmabhxh;

        private int _nhanvienvitri;

        private string _nhanvienname;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public int nhanvienid { get => this._nhanvienid; set { this._nhanvienid = value; this.OnPropertyChanged("nhanvienid"); } }

        public string nhanvienmabhxh { get => this._nhanvienmabhxh; set { this._nhanvienmabhxh = value; this.OnPropertyChanged("nhanvienmabhxh"); } }

        public int nhanvienvitri { get => this._nhanvienvitri; set { this._nhanvienvitri = value; this.OnPropertyChanged("nhanvienvitri"); } }

        public string nhanvienname { get => this._nhanvienname; set { this._nhanvienname = value; this.OnPropertyChanged("nhanvienname"); } }

        public static async Task<IEnumerable<tb_nhanvienyte>> getallAsync()
        {
            // No await is used, so the query finishes on the caller's thread before the
            // already-completed task is returned.
            using (NpgsqlConnection connect = dcxml.Connect())
            {
                return connect.Query<tb_nhanvienyte>("SELECT * FROM public.tb_nhanvienyte ORDER BY nhanvienid ASC;");
            }
        }

        public static IEnumerable<tb_nhanvienyte> getHearder()
        {
            string qstring = "SELECT * FROM public.tb_nhanvienyte WHERE nhanvienvitri = 2 ORDER BY nhanvienid ASC;";
            IEnumerable<tb_nhanvienyte> read;
            // When dcxml.query reports failure, an empty sequence is returned instead of null, so
            // callers can enumerate the result without a null check.
            if (dcxml.query(qstring, out read))
            {
                return read;
            }
            return Enumerable.Empty<tb_nhanvienyte>();
        }
    }
}
