/*
 * Holds a user's id, name, password string and boolean flags as auto-properties that nothing here
 * transforms.
 */
namespace IxleMex.MODEL.DATA
{
    public class UserDATA
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        public bool SuperVisor { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// FewGuest is a bool here, whereas the invoice classes hold FewGuest as an int.
        /// </summary>
        public bool FewGuest { get; set; }
        public bool NoLessInEdit { get; set; }
        public bool NoDelInEdit { get; set; }
        public bool DeleteRestForiInvoice { get; set; }
        public bool CanResendAnbargardaniFromAndroid { get; set; }
    }
}
