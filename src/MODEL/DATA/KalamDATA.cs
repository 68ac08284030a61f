/*
 * Three-field holder for an integer NUM, a Kalam string and a SahabKalam string, each behind a
 * plain property with no checks and with 0 or null as its default.
 */
namespace IxleMex.MODEL.DATA
{
    public class KalamDATA
    {
        #region Private Fields
        private int _NUM;
        private string _Kalam;
        private string _SahabKalam;
        #endregion
        #region Public Properties
        public int NUM {
            get { return _NUM; }
            set { _NUM = value; ; }
        }

        public string Kalam {
            get { return _Kalam; }
            set { _Kalam = value; }
        }

        public string SahabKalam {
            get { return _SahabKalam; }
            set { _SahabKalam=value;}
        }
        #endregion
    }
}
