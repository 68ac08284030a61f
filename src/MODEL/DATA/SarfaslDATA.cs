/*
 * Holds a SarfaslId, a SarfaslName, a SarfaslCode, three further code strings and a Description,
 * all as independent plain properties.
 */
namespace IxleMex.MODEL.DATA
{
    public class SarfaslDATA
    {

        private int _SarfaslId;
        public int SarfaslId
        {
            get { return _SarfaslId; }
            set { _SarfaslId = value; }
        }


        private string _SarfaslName;
        public string SarfaslName
        {
            get { return _SarfaslName; }
            set { _SarfaslName = value; }
        }


        /// <summary>
        /// SarfaslCode is not built from Col_Code, Moien_Code and Tafzili_Code. Each of the four
        /// strings is set on its own, so if they are meant to agree, the caller has to set them
        /// together.
        /// </summary>
        private string _SarfaslCode;
        public string SarfaslCode
        {
            get { return _SarfaslCode; }
            set { _SarfaslCode = value; }
        }


        /// <summary>
        /// All the codes are strings, so leading zeros and non-digit characters are kept exactly as
        /// given.
        /// </summary>
        private string _Col_Code;
        public string Col_Code
        {
            get { return _Col_Code; }
            set { _Col_Code = value; }
        }

        private string _Moien_Code;
        public string Moien_Code
        {
            get { return _Moien_Code; }
            set { _Moien_Code = value; }
        }

        private string _Tafzili_Code;
        public string Tafzili_Code
        {
            get { return _Tafzili_Code; }
            set { _Tafzili_Code = value; }
        }


        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
    }
}
