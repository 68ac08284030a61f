/*
 * Top-level product group with an integer id and a name, each a plain get/set field.
 * ProductSubGroupDATA points back to it through ProductMainGroupId, and neither class holds a list
 * of the other.
 */
namespace IxleMex.MODEL.DATA
{
    public class ProductMainGroupDATA
    {
        private int _ProductMainGroupId;
        private string _ProductMainGroupName;


        #region Public Properties
        public int ProductMainGroupId {
            get {
                return _ProductMainGroupId;
            }
            set {
                _ProductMainGroupId=value;
            }
        }
        public string ProductMainGroupName {
            get {
                return _ProductMainGroupName;
            }
            set {
                _ProductMainGroupName=value;
            }
        }

        #endregion
    }
}
