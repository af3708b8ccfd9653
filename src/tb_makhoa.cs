/*
 * Adds codes to a single-column PostgreSQL table, clears it, or reads every code back. Each write
 * opens a connection of its own.
 */
using System.Linq;
using System.Threading.Tasks;
using Npgsql;
using Dapper;
namespace XMLBHYT
{
    class tb_makhoa
    {
        public string makhoacode { get; set; }
        public static bool inser(string makhoacode)
        {
            using var connection = new NpgsqlConnection(dcxml.connectString);
            // A repeated code is ignored and gives false.
            return connection.Execute("INSERT INTO public.tb_makhoa(makhoacode) VALUES (@makhoacode) ON CONFLICT(makhoacode) DO NOTHING;", new { makhoacode }) > 0;
        }
        /// <summary>
        /// Deletes all rows; returns false when the table was already empty.
        /// </summary>
        public static bool delete()
        {
            using var connection = new NpgsqlConnection(dcxml.connectString);
            return connection.Execute("DELETE FROM public.tb_makhoa;") > 0;
        }
        public static async Task<string[]> selectallAsync()
        {
            using NpgsqlConnection connect = dcxml.Connect();
            return connect.Query<string>("SELECT makhoacode FROM tb_makhoa;").ToArray();
        }
    }
}
