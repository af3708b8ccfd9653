/*
 * Describes one check rule with change notification, and loads the enabled rules from PostgreSQL
 * in ascending id order. Each rule carries a list of type ids, a value and an error text.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ComponentModel;
using Dapper;
using Npgsql;
namespace XMLBHYT
{
    public class tb_conditionxml : INotifyPropertyChanged
    {
        private int _conditionxmlid;
        public int conditionxmlid
        {
            get { return _conditionxmlid; }
            set { _conditionxmlid = value; OnPropertyChanged(); }
        }
        private DateTime _conditionxmldate;
        public DateTime conditionxmldate
        {
            get { return _conditionxmldate; }
            set { _conditionxmldate = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// One rule can apply to several type ids at once, so they are held as an array.
        /// </summary>
        private int[] _conditionxmltypeid;
        public int[] conditionxmltypeid
        {
            get { return _conditionxmltypeid; }
            set { _conditionxmltypeid = value; OnPropertyChanged(); }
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
        private bool _conditionxmlenable;
        public bool conditionxmlenable
        {
            get { return _conditionxmlenable; }
            set { _conditionxmlenable = value; OnPropertyChanged(); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        /// <summary>
        /// Dapper buffers rows by default, so the sequence is fully read before the using statement
        /// disposes the connection.
        /// </summary>
        public async static Task<IEnumerable<tb_conditionxml>> getallAsync()
        {
            using NpgsqlConnection connect = dcxml.Connect();
            // Rows whose conditionxmlenable is false or NULL do not pass the WHERE clause.
            return connect.Query<tb_conditionxml>("SELECT * FROM public.tb_conditionxml WHERE conditionxmlenable ORDER BY conditionxmlid ASC;");
        }
    }
}
