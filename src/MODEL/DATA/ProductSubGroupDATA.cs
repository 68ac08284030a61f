/*
 * Second-level product group: its own ProductSubGroupId and name, plus the ProductMainGroupId of
 * its parent. That parent id is only a number and is not checked against any ProductMainGroupDATA.
 * All three members are plain get/set pairs that default to 0 or null.
 */
namespace IxleMex.MODEL.DATA
{
    public class ProductSubGroupDATA
    {
        private int _ProductMainGroupId;
        private int _ProductSubGroupId ;
        private string _ProductSubGroupName;

        #region Public Properties
        public int ProductMainGroupId {
            get {
                return _ProductMainGroupId;
            }
            set {
                _ProductMainGroupId=value;
            }
        }
        public int ProductSubGroupId {
            get {
                return _ProductSubGroupId;
            }
            set {
                _ProductSubGroupId=value;
            }
        }
        public string ProductSubGroupName {
            get {
                return _ProductSubGroupName;
            }
            set {
                _ProductSubGroupName=value;
            }
        }

        #endregion
    }
}
