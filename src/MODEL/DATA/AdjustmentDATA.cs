/*
 * Holds one adjustment record as plain properties over private fields, plus a nested
 * AdjustmentTypeDATA object.
 */
namespace IxleMex.MODEL.DATA
{
    public class AdjustmentDATA
    {
        private int _AdjustmentId;
        private int _AdjustmentTypeId;
        AdjustmentTypeDATA _theAdjusmentType;
        private int _SarfaslId;
        private string _AdjustmentName;
        private string _AdjustmentAliasName;
        private bool _IsPercent;
        private decimal _BaseValue;
        private byte[] _myTimeStamp;

        public int AdjustmentId { get { return _AdjustmentId; } set { _AdjustmentId = value; } }
        public int AdjustmentTypeId { get { return _AdjustmentTypeId; } set { _AdjustmentTypeId = value; } }
        /// <summary>
        /// The getter creates an empty AdjustmentTypeDATA on first read, so it never returns null,
        /// and assigning null only makes the next read create a fresh one. Nothing keeps that
        /// object's AdjustmentTypeId in step with the AdjustmentTypeId property above.
        /// </summary>
        public AdjustmentTypeDATA theAdjusmentType
        {
            get
            {
                if (_theAdjusmentType == null)
                {
                    _theAdjusmentType = new AdjustmentTypeDATA();
                }
                return _theAdjusmentType;
            }
            set
            {
                _theAdjusmentType = value;
            }

        }
        public int SarfaslId { get { return _SarfaslId; } set { _SarfaslId = value; } }
        public string AdjustmentName { get { return _AdjustmentName; } set { _AdjustmentName = value; } }
        public string AdjustmentAliasName { get { return _AdjustmentAliasName; } set { _AdjustmentAliasName = value; } }
        public bool IsPercent { get { return _IsPercent; } set { _IsPercent = value; } }
        public decimal BaseValue { get { return _BaseValue; } set { _BaseValue = value; } }
        public byte[] MyTimeStamp { get { return _myTimeStamp; } set { _myTimeStamp = value; } }
    }
}
