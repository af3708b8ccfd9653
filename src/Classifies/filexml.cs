using System.Collections.Concurrent;
using System.IO;
using System.Xml.Serialization;

namespace XMLBHYT.Classifies
{
    /// <summary>
    /// One XML file of a run: filetypeid 1 is a check-in file, 2 a claim file; bagFiles holds one
    /// filevalue per record, and the file is moved to the error folder unless all of them pass.
    /// </summary>
    class filexml
    {
        public string filename { get; set; }
        public int filetypeid { get; set; }
        public ConcurrentBag<filevalue> bagFiles { get; set; }

        /// <summary>
        /// Reads xml with XmlSerializer; false with default(T) when the text does not parse.
        /// </summary>
        public static bool tryParseXML<T>(string xml, out T result)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (StringReader reader = new StringReader(xml))
                {
                    result = (T)serializer.Deserialize(reader);
                }
                return true;
            }
            catch
            {
                result = default(T);
                return false;
            }
        }
    }

    /// <summary>
    /// The outcome of one record: ktradung stays true while every rule passes.
    /// </summary>
    class filevalue
    {
        public string patientrecordid { get; set; }
        public bool ktradung { get; set; }
    }
}
