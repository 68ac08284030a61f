/*
 * Pairs a UOMId with a UOMName; SpeedInvoiceItemDATA creates an empty one on first read of TheUOM.
 */
namespace IxleMex.MODEL.DATA
{
    public class UOMDATA
    {
        private int _UOMId;
        public int UOMId
        {
            get { return _UOMId; }
            set { _UOMId = value; }
        }
        private string _UOMName;
        public string UOMName
        {
            get { return _UOMName; }
            set { _UOMName = value; }
        }
    }
}
