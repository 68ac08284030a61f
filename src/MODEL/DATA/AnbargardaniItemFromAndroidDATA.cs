/*
 * Represents one counted line of an Anbargardani: the product's id, code, FanniCode and name, and
 * the decimal Shomaresh value. It is linked to its header through AnbargardaniFromAndroidId, and
 * every property is a plain field accessor with no checks.
 */
namespace IxleMex.MODEL.DATA
{
    public class AnbargardaniItemFromAndroidDATA
    {

        private int _AnbargardaniItemFromAndroidId;
        /// <summary>
        /// This back-reference to the parent's id is not filled in when the item is added to the
        /// parent's list, so it stays 0 until it is set.
        /// </summary>
        private int _AnbargardaniFromAndroidId ;
        private int _ProductId ;
        private string _ProductCode ;
        private string _ProductFanniCode ;
        private string _ProductName ;
        /// <summary>
        /// Uses decimal rather than int, so fractional counts such as 2.5 are kept exactly.
        /// </summary>
        private decimal _Shomaresh ;

        #region ---------------------------------------------------  properties
        public int AnbargardaniItemFromAndroidId {
            get { return _AnbargardaniItemFromAndroidId; }
            set { _AnbargardaniItemFromAndroidId = value; }
        }
        public int AnbargardaniFromAndroidId {
            get { return _AnbargardaniFromAndroidId; }
            set { _AnbargardaniFromAndroidId = value; }
        }

        public int ProductId {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        public string ProductCode {
            get { return _ProductCode; }
            set { _ProductCode = value; }
        }
        public string ProductFanniCode {
            get { return _ProductFanniCode; }
            set { _ProductFanniCode = value; }
        }
        public string ProductName {
            get { return _ProductName; }
            set { _ProductName = value; }
        }
        public decimal Shomaresh {
            get { return _Shomaresh; }
            set { _Shomaresh = value; }
        }

        #endregion ------------------------------------------------  properties  

    }
}
