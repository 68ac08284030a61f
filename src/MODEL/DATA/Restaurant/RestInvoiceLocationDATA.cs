/*
 * Holds a LocationId, a LocationName and a MyTimeStamp byte array as plain properties.
 */
namespace IxleMex.MODEL.DATA
{
    public class RestInvoiceLocationDATA
    {
        private int _LocationId;
        public int LocationId
        {
            get { return _LocationId; }
            set { _LocationId = value; }
        }
        private string _LocationName;
        public string LocationName
        {
            get { return _LocationName; }
            set { _LocationName = value; }
        }
        /// <summary>
        /// The getter hands back the stored array itself, not a copy, so changing its bytes changes
        /// what this object holds.
        /// </summary>
        private byte[] _myTimeStamp;
        public byte[] MyTimeStamp
        {
            get { return _myTimeStamp; }
            set { _myTimeStamp = value; }
        }
    }
}
