/*
 * Holds a city code and name together with the code and name of its state, as four plain fields
 * behind get/set properties.
 */
namespace IxleMex.MODEL.DATA
{
    public class CityDATA
    {
        #region  Private Fields
        private int _CityCode;
        private string _CityName;
        /// <summary>
        /// StateName is stored alongside StateCode rather than looked up from it, so the two agree
        /// only if the caller fills both.
        /// </summary>
        private int _StateCode;
        private string _StateName;

        
        #endregion
        #region Public Properties
        public int CityCode {
            get { return _CityCode; }
            set { _CityCode = value; }
        }

        public string CityName {
            get { return _CityName; }
            set { _CityName = value; }
        }
       
        public int StateCode {
            get { return _StateCode; }
            set { _StateCode = value; }
        }

        public string StateName {

            get { return _StateName; }
            set { _StateName=value;}
        }
        #endregion
    }
}
