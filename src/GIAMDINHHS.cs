/*
 * Declares the XmlSerializer shapes of a claim file's outer envelope: the root GIAMDINHHS holds a
 * THONGTINDONVI block with the facility code and a THONGTINHOSO block with the records.
 * XmlSerializer matches each element to the public property of the same name, case included, so an
 * element renamed in the file leaves its property null. The private fields only hold values, and
 * the serializer never reads them. A table such as TONG_HOP is reached only by decoding a FILEHOSO
 * entry's NOIDUNGFILE and parsing that text on its own.
 */
namespace XMLBHYT
{
    /// <summary>
    /// XML-serializable root of a claim file: the facility block and the record list whose
    /// FILEHOSO entries carry the XML tables in Base64.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class GIAMDINHHS
    {

        private GIAMDINHHSTHONGTINDONVI tHONGTINDONVIField;

        private GIAMDINHHSTHONGTINHOSO tHONGTINHOSOField;

        /// <summary>
        /// Filled from the &lt;THONGTINDONVI&gt; child element, and left null when the file has
        /// none.
        /// </summary>
        public GIAMDINHHSTHONGTINDONVI THONGTINDONVI
        {
            get
            {
                return this.tHONGTINDONVIField;
            }
            set
            {
                this.tHONGTINDONVIField = value;
            }
        }

        public GIAMDINHHSTHONGTINHOSO THONGTINHOSO
        {
            get
            {
                return this.tHONGTINHOSOField;
            }
            set
            {
                this.tHONGTINHOSOField = value;
            }
        }
    }

    /// <summary>
    /// AnonymousType keeps this type from being emitted as a named schema type, so the serializer
    /// matches it only as the nested element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class GIAMDINHHSTHONGTINDONVI
    {

        private string mACSKCBField;

        /// <summary>
        /// The raw text of &lt;MACSKCB&gt;; nothing in this class compares it with the MACSKCB that
        /// registration sets.
        /// </summary>
        public string MACSKCB
        {
            get
            {
                return this.mACSKCBField;
            }
            set
            {
                this.mACSKCBField = value;
            }
        }
    }

    /// <summary>
    /// One table of a record: LOAIHOSO names it (XML1..XML14), NOIDUNGFILE holds its XML in
    /// Base64.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class GIAMDINHHSTHONGTINHOSOHOSOFILEHOSO
    {

        private string lOAIHOSOField;

        private string nOIDUNGFILEField;

        public string LOAIHOSO
        {
            get
            {
                return this.lOAIHOSOField;
            }
            set
            {
                this.lOAIHOSOField = value;
            }
        }

        /// <summary>
        /// Base64 text: it has to be decoded to bytes and then to a string before a table can be
        /// parsed from it.
        /// </summary>
        public string NOIDUNGFILE
        {
            get
            {
                return this.nOIDUNGFILEField;
            }
            set
            {
                this.nOIDUNGFILEField = value;
            }
        }
    }
}
