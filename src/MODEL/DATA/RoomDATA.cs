/*
 * Pairs a RoomNumber string with a Room_CustomerId, the same name that serves as the id on
 * Room_CustomerDATA; nothing here checks that the id exists.
 */
namespace IxleMex.MODEL.DATA
{
    public class RoomDATA
    {

        private string _RoomNumber;
        public string RoomNumber
        {
            get { return _RoomNumber; }
            set { _RoomNumber = value; }
        }

        private int _Room_CustomerId;
        public int Room_CustomerId
        {
            get { return _Room_CustomerId; }
            set { _Room_CustomerId = value; }
        }
    }
}
