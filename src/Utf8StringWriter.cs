using System.IO;
using System.Text;

namespace XMLBHYT
{
    /// <summary>
    /// A StringWriter that reports UTF-8, so XmlSerializer writes encoding="utf-8" in the
    /// declaration of the text that is then stored as UTF-8 bytes.
    /// </summary>
    class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding => Encoding.UTF8;
    }
}
