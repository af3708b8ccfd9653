/*
 * Adds codes to a single-column PostgreSQL table, empties the table, or reads every code back.
 * Each write opens its own connection from dcxml.connectString.
 */
using System.Linq;
using System.Threading.Tasks;
using Npgsql;
using Dapper;
namespace XMLBHYT
{
    class tb_diachiquocgia
    {
        public string diachiquocgiacode { get; set; }
        public static bool inser(string diachiquocgiacode)
        {
            using var connection = new NpgsqlConnection(dcxml.connectString);
            // A code already in the table is skipped, and the call returns false.
            return connection.Execute("INSERT INTO public.tb_diachiquocgia(diachiquocgiacode) VALUES (@diachiquocgiacode) ON CONFLICT(diachiquocgiacode) DO NOTHING;", new { diachiquocgiacode }) > 0;
        }
        /// <summary>
        /// Removes every row and returns true only if at least one row was deleted, so an already
        /// empty table gives false.
        /// </summary>
        public static bool delete()
        {
            using var connection = new NpgsqlConnection(dcxml.connectString);
            {
                return connection.Execute("DELETE FROM public.tb_diachiquocgia;") > 0;
            }
        }
        public static async Task<string[]> selectallAsync()
        {
            using NpgsqlConnection connect = dcxml.Connect();
            return connect.Query<string>("SELECT diachiquocgiacode FROM tb_diachiquocgia;").ToArray();
        }
    }
}
