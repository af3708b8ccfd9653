/*
 * Maps rows of public.tb_icdx to a bindable object and reads and writes that table with Dapper
 * over Npgsql. Each property setter stores its value and then raises PropertyChanged with the
 * property's own name, so a bound view refreshes on every assignment. insert writes one object as
 * a new row, and getHLAsync returns only the rows whose icdxhieuluc equals 'Có'. The two methods
 * get their connection in different ways: insert builds one from dcxml.connectString, while
 * getHLAsync takes one from dcxml.Connect().
 */
using Dapper;
using Npgsql;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace XMLBHYT
{
    public class tb_icdx : INotifyPropertyChanged
    {
        private int _icdxid;
        
        private string _icdxcode;
        
        private string _icdxname;
        
        private string _icdxgroup;
        
        private string _icdxmantinh;
        
        private string _icdxgioitinh;
        
        private string _icdxthuonggap;
        
        private string _icdxbenhnam;
        
        private string _icdxkhongbh;
        
        private string _icdxngoaids;
        
        private string _icdxchuyenkhoa;
        
        private string _icdxmota;
        
        private string _icdxhieuluc;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter below passes its name explicitly, so the CallerMemberName default is not
        /// relied on. The event fires even when the new value equals the old one, and nothing
        /// happens while no handler is attached.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public int icdxid { get => this._icdxid; set { this._icdxid = value; this.OnPropertyChanged("icdxid"); } }

        public string icdxcode { get => this._icdxcode; set { this._icdxcode = value; this.OnPropertyChanged("icdxcode"); } }

        public string icdxname { get => this._icdxname; set { this._icdxname = value; this.OnPropertyChanged("icdxname"); } }

        public string icdxgroup { get => this._icdxgroup; set { this._icdxgroup = value; this.OnPropertyChanged("icdxgroup"); } }

        public string icdxmantinh { get => this._icdxmantinh; set { this._icdxmantinh = value; this.OnPropertyChanged("icdxmantinh"); } }

        public string icdxgioitinh { get => this._icdxgioitinh; set { this._icdxgioitinh = value; this.OnPropertyChanged("icdxgioitinh"); } }

        public string icdxthuonggap { get => this._icdxthuonggap; set { this._icdxthuonggap = value; this.OnPropertyChanged("icdxthuonggap"); } }

        public string icdxbenhnam { get => this._icdxbenhnam; set { this._icdxbenhnam = value; this.OnPropertyChanged("icdxbenhnam"); } }

        public string icdxkhongbh { get => this._icdxkhongbh; set { this._icdxkhongbh = value; this.OnPropertyChanged("icdxkhongbh"); } }

        public string icdxngoaids { get => this._icdxngoaids; set { this._icdxngoaids = value; this.OnPropertyChanged("icdxngoaids"); } }

        public string icdxchuyenkhoa { get => this._icdxchuyenkhoa; set { this._icdxchuyenkhoa = value; this.OnPropertyChanged("icdxchuyenkhoa"); } }

        public string icdxmota { get => this._icdxmota; set { this._icdxmota = value; this.OnPropertyChanged("icdxmota"); } }

        public string icdxhieuluc { get => this._icdxhieuluc; set { this._icdxhieuluc = value; this.OnPropertyChanged("icdxhieuluc"); } }
    
        public static void insert(tb_icdx icd)
        {
            string qstring = "INSERT INTO public.tb_icdx(icdxcode, icdxname, icdxgroup, icdxmantinh, icdxgioitinh, icdxthuonggap, icdxbenhnam, icdxkhongbh, icdxngoaids, icdxchuyenkhoa, icdxmota, icdxhieuluc) VALUES(@icdxcode, @icdxname, @icdxgroup, @icdxmantinh, @icdxgioitinh, @icdxthuonggap, @icdxbenhnam, @icdxkhongbh, @icdxngoaids, @icdxchuyenkhoa, @icdxmota, @icdxhieuluc);";
            using (NpgsqlConnection con = new NpgsqlConnection(dcxml.connectString))
            {
                con.Execute(qstring, icd);
            }
        }

        /// <summary>
        /// Query buffers by default. The rows are read into memory before the using block
        /// disposes the connection, so the returned sequence can still be enumerated afterwards.
        /// </summary>
        public static async Task<IEnumerable<tb_icdx>> getHLAsync()
        {
            // The method contains no await, so the query runs synchronously on the caller's thread
            // and the returned task is already complete.
            using (NpgsqlConnection connect = dcxml.Connect())
            {
                // The filter is an exact comparison with the literal 'Có', so rows holding any
                // other value, or NULL, in icdxhieuluc are left out.
                return connect.Query<tb_icdx>("SELECT * FROM public.tb_icdx WHERE icdxhieuluc = 'Có';");
            }
        }
    }
}
