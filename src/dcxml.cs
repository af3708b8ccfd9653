/*
 * Keeps one shared PostgreSQL connection and its connection string in static fields and runs
 * Dapper queries and commands on that connection. Either constructor sets this shared state, so
 * one must run before query or Execute, and each new instance replaces the connection that every
 * caller uses. Both helpers swallow exceptions, retry, and report success as a bool instead of
 * throwing.
 */
using Dapper;
using Npgsql;
using System.Collections.Generic;
using System.Windows;

namespace XMLBHYT
{
    class dcxml
    {
        public static string connectString;
        private static NpgsqlConnection _ConnectDB;

        public static NpgsqlConnection connectDB
        {
            get { return _ConnectDB; }
            set { _ConnectDB = value; }
        }

        public dcxml(string _connectString)
        {
            connectString = _connectString;
            connectDB = new NpgsqlConnection(connectString);
        }

        /// <summary>
        /// Builds the string from the Host, Port, Database, UserId and Password entries in the WPF
        /// Application.Current.Properties bag, which must already be filled when this runs.
        /// </summary>
        public dcxml()
        {
            connectString = string.Format("Host={0};Port={1};Database={2};User Id={3};Password={4};",
                Application.Current.Properties["Host"],
                Application.Current.Properties["Port"],
               Application.Current.Properties["Database"],
               Application.Current.Properties["UserId"],
                Application.Current.Properties["Password"]);
            connectDB = new NpgsqlConnection(connectString);
        }

        /// <summary>
        /// Returns a new connection built from the last stored string, separate from the shared
        /// connectDB, so the caller owns it and must dispose it.
        /// </summary>
        public static NpgsqlConnection Connect()
        {
            return new NpgsqlConnection(connectString);
        }

        /// <summary>
        /// Tries at most 20 times. Dapper opens a closed connection for the call and closes it
        /// again, so after a failure the state is usually not Open and the loop retries; if the
        /// connection was left Open, the first failure ends the loop. Query buffers its results by
        /// default, so dataReturn is already loaded when true is returned. On giving up, dataReturn
        /// is null and the result is false.
        /// </summary>
        public static bool query<T>(string sqlquerry, out IEnumerable<T> dataReturn, object data = null)
        {
            int counttry = 0;
            do
            {
                try
                {
                    if (data == null)
                    {
                        dataReturn = connectDB.Query<T>(sqlquerry);
                    }
                    else
                    {
                        dataReturn = connectDB.Query<T>(sqlquerry, data);
                    }
                    return true;
                }
                catch
                {
                }
                counttry += 1;
                if (counttry == 20)
                {
                    break;
                };
            }
            while (connectDB.State != System.Data.ConnectionState.Open);
            dataReturn = null;
            return false;
        }





        /// <summary>
        /// Same retry rule as query: at most 20 attempts, stopping after one failure when connectDB
        /// is Open; true means one attempt finished without an exception.
        /// </summary>
        public static bool Execute(string sql, object data = null)
        {
            int counttry = 0;
            do
            {
                try
                {
                    if (data == null)
                    {
                        connectDB.Execute(sql);
                    }
                    else
                    {
                        connectDB.Execute(sql, data);
                    }
                    return true;
                }
                catch
                {
                }
                counttry += 1;
                if (counttry == 20)
                {
                    break;
                };
            }
            while (connectDB.State != System.Data.ConnectionState.Open);

            return false;
        }
    }
}
