/*
 * Holds one outcome of checking a record against a condition, with change notification for bound
 * views, and stores it in tb_checkedxml. insert writes the row and reads back the generated id,
 * either on a connection of its own or through the shared dcxml query helper. selectToday reads
 * back the rows dated after the start of the current date, newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Dapper;
using Npgsql;
namespace XMLBHYT
{
    public class tb_checkedxml : INotifyPropertyChanged
    {
        private long _checkedxmlid;
        /// <summary>
        /// Every setter in this class raises PropertyChanged even when the new value equals the old
        /// one.
        /// </summary>
        public long checkedxmlid
        {
            get { return _checkedxmlid; }
            set { _checkedxmlid = value; OnPropertyChanged(); }
        }
        private DateTime _checkedxmldate;
        public DateTime checkedxmldate
        {
            get { return _checkedxmldate; }
            set { _checkedxmldate = value; OnPropertyChanged(); }
        }
        private int _conditionxmlid;
        public int conditionxmlid
        {
            get { return _conditionxmlid; }
            set { _conditionxmlid = value; OnPropertyChanged(); }
        }
        private string _conditionxmlvalue;
        public string conditionxmlvalue
        {
            get { return _conditionxmlvalue; }
            set { _conditionxmlvalue = value; OnPropertyChanged(); }
        }
        private string _conditionxmlerror;
        public string conditionxmlerror
        {
            get { return _conditionxmlerror; }
            set { _conditionxmlerror = value; OnPropertyChanged(); }
        }
        private string _checkedxmlnotification;
        public string checkedxmlnotification
        {
            get { return _checkedxmlnotification; }
            set { _checkedxmlnotification = value; OnPropertyChanged(); }
        }
        private string _patientrecordid;
        public string patientrecordid
        {
            get { return _patientrecordid; }
            set { _patientrecordid = value; OnPropertyChanged(); }
        }
        private string _remember;
        public string remember
        {
            get { return _remember; }
            set { _remember = value; OnPropertyChanged(); }
        }
        private long _keyid;
        public long keyid
        {
            get { return _keyid; }
            set { _keyid = value; OnPropertyChanged(); }
        }
        private bool _infiller;
        public bool infiller
        {
            get { return _infiller; }
            set { _infiller = value; OnPropertyChanged(); }
        }
        private int _filetypeid;
        public int filetypeid
        {
            get { return _filetypeid; }
            set { _filetypeid = value; OnPropertyChanged(); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters call this with no
        /// argument.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// With multitheard true, each call opens its own connection from dcxml.connectString
        /// instead of going through dcxml.connectDB, so calls running side by side do not share one
        /// connection.
        /// </summary>
        public static int insert(tb_checkedxml item, bool multitheard = false)
        {
            // Only six columns are written; checkedxmldate, remember, infiller and filetypeid are
            // not supplied, so the table fills them in, and RETURNING sends back the new
            // checkedxmlid.
            string strSQL = "INSERT INTO public.tb_checkedxml(conditionxmlid, conditionxmlvalue, conditionxmlerror, checkedxmlnotification, patientrecordid, keyid) VALUES(@conditionxmlid, @conditionxmlvalue, @conditionxmlerror, @checkedxmlnotification, @patientrecordid, @keyid) RETURNING checkedxmlid;";
            if (multitheard)
            {
                using var connection = new NpgsqlConnection(dcxml.connectString);               
                var result = connection.Query<int>(strSQL, item).ToArray();
                if (result.Any()) return result.First();
            }
            else
            {
                // The shared path is skipped when dcxml.connectDB is null, which leads to the 0
                // result below.
                if (dcxml.connectDB != null)
                    if (dcxml.query(strSQL, out IEnumerable<int> data, item))
                        if (data.Any()) return data.First();
            }
            // Returns 0 when no id came back, when the shared connection is null, or when
            // dcxml.query reports false.
            return 0;
        }
        public static IEnumerable<tb_checkedxml> selectToday()
        {
            // CURRENT_DATE is midnight at the start of today, and the strict comparison leaves out
            // a row stamped exactly at 00:00:00.
            string strSQL = "SELECT * FROM tb_checkedxml WHERE checkedxmldate > CURRENT_DATE ORDER BY checkedxmlid DESC";
            if (dcxml.query(strSQL, out IEnumerable<tb_checkedxml> data))
                if (data.Any()) return data;
            // A failed query or no rows gives an empty sequence, never null.
            return Enumerable.Empty<tb_checkedxml>();
        }
    }
}
