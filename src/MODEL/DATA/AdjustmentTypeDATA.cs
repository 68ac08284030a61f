/*
 * Holds an adjustment type's id and name as plain get-set properties; AdjustmentDATA creates an
 * empty one on demand when no type has been set.
 */
namespace IxleMex.MODEL.DATA
{
    public class AdjustmentTypeDATA
    {
        private int _AdjustmentTypeId;
        private string _AdjustmentTypeName;

        public int AdjustmentTypeId { get { return _AdjustmentTypeId; } set { _AdjustmentTypeId = value; } }
        public string AdjustmentTypeName { get { return _AdjustmentTypeName; } set { _AdjustmentTypeName = value; } }
    }
}
