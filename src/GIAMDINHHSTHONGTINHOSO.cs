/*
 * XML-serializable data class holding a date string, a record count and a list of records, where
 * each record is an array of file entries. The attributes on DANHSACHHOSO map the jagged array so
 * that the outer items become HOSO elements and the inner items become FILEHOSO elements inside
 * each HOSO.
 */
using System;

namespace XMLBHYT
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class GIAMDINHHSTHONGTINHOSO
    {

        private string nGAYLAPField;

        private int sOLUONGHOSOField;

        private GIAMDINHHSTHONGTINHOSOHOSOFILEHOSO[][] dANHSACHHOSOField;

        public string NGAYLAP
        {
            get
            {
                return this.nGAYLAPField;
            }
            set
            {
                this.nGAYLAPField = value;
            }
        }

        /// <summary>
        /// This is a separate stored value; nothing here keeps it equal to the number of HOSO
        /// entries.
        /// </summary>
        public int SOLUONGHOSO
        {
            get
            {
                return this.sOLUONGHOSOField;
            }
            set
            {
                this.sOLUONGHOSOField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("HOSO", IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FILEHOSO", IsNullable = false, NestingLevel = 1)]
        public GIAMDINHHSTHONGTINHOSOHOSOFILEHOSO[][] DANHSACHHOSO
        {
            get
            {
                return this.dANHSACHHOSOField;
            }
            set
            {
                this.dANHSACHHOSOField = value;
            }
        }
    }


}
