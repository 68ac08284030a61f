/*
 * Holds one print-setup record: the user and report it belongs to, the FieldName and ColName it
 * maps, its OnvaneTitr text, the Namayesh flag, Col position, the Ghalam name, size, colour code
 * and style, and the JahateNamayesh and Pahna values. Every member is a plain get/set over a
 * private field with no validation, so null strings, zeros and negative numbers are all stored as
 * given. There are two constructors: an empty one, and one that fills every property except
 * UserId, ReportKey and ReportNameOfUser.
 */
using System;
namespace IxleMex.MODEL.DATA
{
    public class AdvancedPrintSetupDATA
    {
        #region Private fields
        /// <summary>
        /// UserId, ReportKey and ReportNameOfUser can only be filled through their properties; the
        /// eleven-argument constructor leaves them at 0, null and null.
        /// </summary>
        private int _UserId;
        private string _ReportKey;
        private string _ReportNameOfUser;
        private string _FieldName;
        private string _ColName;
        private string _OnvaneTitr;
        private bool _Namayesh;
        private int _Col;
        private string _GhalamName;
        private Int32 _GhalamSize;
        /// <summary>
        /// A plain Int32; nothing here packs, splits or range-checks it, so its meaning is left to
        /// the code that reads it.
        /// </summary>
        private Int32 _GhalamForeColorCode;
        private string _GhalamStyle;
        private int _JahateNamayesh;
        private int _Pahna;
        #endregion

        #region Properties
        public int UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                _UserId=value;
            }
        }
        public string ReportKey
        {
            get
            {
                return _ReportKey;
            }
            set
            {
                _ReportKey=value;
            }
        }
        public string ReportNameOfUser
        {
            get
            {
                return _ReportNameOfUser;
            }
            set
            {
                _ReportNameOfUser=value;
            }
        }
        public string FieldName {
            get {
                return _FieldName;
            }
            set {
                _FieldName = value;
            }
        }
        public string ColName {
            get {
                return _ColName;
            }
            set {
                _ColName = value;
            }
        }
        public string OnvaneTitr {
            get {
                return _OnvaneTitr;
            }
            set {
                _OnvaneTitr = value;
            }
        }
        public bool Namayesh {
            get {
                return _Namayesh;
            }
            set {
                _Namayesh = value;
            }
        }
        public int Col {
            get {
                return _Col;
            }
            set {
                _Col = value;
            }
        }
        public string GhalamName {
            get {
                return _GhalamName;
            }
            set {
                _GhalamName = value;
            }
        }
        public Int32 GhalamSize {
            get {
                return _GhalamSize;
            }
            set {
                _GhalamSize = value;
            }
        }
        public Int32 GhalamForeColorCode {
            get {
                return _GhalamForeColorCode;
            }
            set {
                _GhalamForeColorCode = value;
            }
        }
        public string GhalamStyle {
            get {
                return _GhalamStyle;
            }
            set {
                _GhalamStyle = value;
            }
        }
        public int JahateNamayesh {
            get {
                return _JahateNamayesh;
            }
            set {
                _JahateNamayesh = value;
            }
        }
        public int Pahna {
            get {
                return _Pahna;
            }
            set {
                _Pahna = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves every field at its default (0, false or null), so callers can fill the properties
        /// one by one.
        /// </summary>
        public AdvancedPrintSetupDATA()
        { }
        /// <summary>
        /// The parameter names reuse the private field names, so inside this body each underscore
        /// name refers to the parameter, and the values reach the fields through the property
        /// setters; the last parameter, _Pahana, feeds the Pahna property.
        /// </summary>
        public AdvancedPrintSetupDATA(string _FieldName, string _ColName, string _OnvaneTitr, bool _Namayesh, int _Col, string _GhalamName, Int32 _GhalamSize, Int32 _GhalamForeColorCode, string _GhalamStyle, int _JahateNamayesh, int _Pahana) {
            FieldName = _FieldName;
            ColName = _ColName;
            OnvaneTitr = _OnvaneTitr;
            Namayesh = _Namayesh;
            Col = _Col;
            GhalamName = _GhalamName;
            GhalamSize = _GhalamSize;
            GhalamForeColorCode = _GhalamForeColorCode;
            GhalamStyle = _GhalamStyle;
            JahateNamayesh = _JahateNamayesh;
            Pahna = _Pahana;
        }
        #endregion
    }
}
