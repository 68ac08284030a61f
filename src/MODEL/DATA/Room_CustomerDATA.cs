/*
 * Joins a Room_CustomerId to a CustomerId and keeps a CustomerDATA object beside them.
 */
namespace IxleMex.MODEL.DATA
{
    public class Room_CustomerDATA
    {

        private int _Room_CustomerId;
        public int Room_CustomerId
        {
            get { return _Room_CustomerId; }
            set { _Room_CustomerId = value; }
        }

        private int _CustomerId;
        public int CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }

        /// <summary>
        /// The getter creates an empty CustomerDATA on first read, so it never returns null, even
        /// after null is assigned. CustomerId is stored apart, and neither setter updates the
        /// other.
        /// </summary>
        private CustomerDATA _theCustomer;
        public CustomerDATA TheCustomer
        {
            get
            {
                if (_theCustomer == null)
                {
                    _theCustomer = new CustomerDATA();
                }
                return _theCustomer;
            }
            set { _theCustomer = value; }
        }
    }
}
