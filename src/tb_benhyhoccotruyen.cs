/*
 * Adds text codes to a single-column PostgreSQL table through Dapper and reads them all back; a
 * code that is already present is skipped rather than duplicated.
 */
using System.Linq;
using System.Threading.Tasks;
using Npgsql;
using Dapper;
namespace XMLBHYT
{
    class tb_benhyhoccotruyen
    {
        public string benhyhoccotruyencode { get; set; }
        public static bool inser(string benhyhoccotruyencode)
        {
            using var connection = new NpgsqlConnection(dcxml.connectString);
            // Returns true only when a row was added, so a repeated code gives false.
            return connection.Execute("INSERT INTO public.tb_benhyhoccotruyen(benhyhoccotruyencode) VALUES (@benhyhoccotruyencode) ON CONFLICT(benhyhoccotruyencode) DO NOTHING; ", new { benhyhoccotruyencode }) > 0;
        }
        public static async Task<string[]> selectallAsync()
        {
            using NpgsqlConnection connect = dcxml.Connect();
            // Yields one string per row, in no set order.
            return connect.Query<string>("SELECT benhyhoccotruyencode FROM tb_benhyhoccotruyen;").ToArray();
        }
    }
}
