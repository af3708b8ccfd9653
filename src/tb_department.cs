/*
 * Fetches the department list with an HTTP GET to the address held under the config key "Api115"
 * plus "/dep". It turns the JSON reply into bindable department objects. ToString returns the
 * name, so list controls show it without a template.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Npgsql;
using RestSharp;

namespace XMLBHYT
{
    public class tb_department : INotifyPropertyChanged
    {
        private int _departmentid;
        public int departmentid
        {
            get { return _departmentid; }
            set { _departmentid = value; OnPropertyChanged(); }
        }
        private string _departmentname;
        public string departmentname
        {
            get { return _departmentname; }
            set { _departmentname = value; OnPropertyChanged(); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        public async static Task<IEnumerable<tb_department>> getallAsync()
        {
            var client = new RestClient();
            var request = new RestRequest( $"{ApplicationConfigs.getApplicationConfig("Api115")}/dep",  Method.Get);
            var response = await client.ExecuteAsync(request);
            // Only a null body counts as no data; the status code is not checked, so any body that
            // comes back is handed to the JSON parser.
            if (response.Content == null)
            {
                return Enumerable.Empty<tb_department>();
            }
            return JsonConvert.DeserializeObject<IEnumerable<tb_department>>(response.Content);
        }
        /// <summary>
        /// Returns departmentname as it is, which may be null.
        /// </summary>
        public override string ToString()
        {
            return departmentname;
        }
    }
   
}
