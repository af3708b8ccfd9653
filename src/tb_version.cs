/*
 * Holds a single version string in ver.
 */
namespace XMLBHYT
{
    public class tb_version
    {
        public string ver { get; set; }
    }
}
