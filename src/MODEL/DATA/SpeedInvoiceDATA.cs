/*
 * Holds an invoice header together with its lines and adjustments: plain id, payment, total and
 * flag fields, plus nested CustomerDATA, UserDATA and RestInvoiceLocationDATA objects and two
 * lists. The nested members are created on first read, so code can add items or read customer
 * fields on a fresh instance without null checks. Ids and nested objects are stored separately
 * with no syncing. None of the totals is recomputed from theSpeedInvoiceItem or
 * TheSpeedInvoiceAdjustment, so whoever fills the object has to keep them consistent.
 */
using System;
using System.Collections.Generic;

namespace IxleMex.MODEL.DATA
{
    public class SpeedInvoiceDATA
    {
        private int _SpeedInvoiceId;
        public int SpeedInvoiceId
        {
            get { return _SpeedInvoiceId; }
            set { _SpeedInvoiceId = value; }
        }
        /// <summary>
        /// CustomerId is independent of TheCustomer, and setting one never changes the other.
        /// </summary>
        private int _CustomerId;
        public int CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }
        /// <summary>
        /// Reading TheCustomer on a new instance creates and keeps an empty CustomerDATA, so
        /// repeated reads return the same object. Assigning null only clears it until the next read
        /// makes a fresh one.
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
        /// <summary>
        /// The getter makes an empty List on first read, so items can be added at once. If a
        /// fixed-size IList such as an array is assigned, Add on it throws NotSupportedException.
        /// Added items keep whatever SpeedInvoiceId they already hold.
        /// </summary>
        private IList<SpeedInvoiceItemDATA> _theSpeedInvoiceItem;
        public IList<SpeedInvoiceItemDATA> theSpeedInvoiceItem
        {
            get
            {
                if (_theSpeedInvoiceItem == null)
                { _theSpeedInvoiceItem = new List<SpeedInvoiceItemDATA>(); }
                return _theSpeedInvoiceItem;
            }
            set { _theSpeedInvoiceItem = value; }
        }

        private int _InvoiceVasetehId;
        public int InvoiceVasetehId
        {
            get { return _InvoiceVasetehId; }
            set { _InvoiceVasetehId = value; }
        }
        private int _UserId;
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        /// <summary>
        /// Follows the same pattern as TheCustomer: an empty UserDATA appears on first read, and it
        /// is kept separate from UserId.
        /// </summary>
        private UserDATA _theUser;
        public UserDATA TheUser
        {
            get
            {
                if (_theUser == null)
                {
                    _theUser = new UserDATA();
                }
                return _theUser;
            }
            set { _theUser = value; }
        }
        private int _StatusId;
        public int StatusId
        {
            get { return _StatusId; }
            set { _StatusId = value; }
        }
        /// <summary>
        /// StartDate reads DateTime.MinValue until it is set. The time of day is kept separately as
        /// the StartTime string, which nothing here parses.
        /// </summary>
        private DateTime _StartDate;
        public DateTime StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }
        private string _StartTime;
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }
        /// <summary>
        /// FNaghd, FNesieh and Fcart are stored separately, and nothing here checks that they add
        /// up to TotalPrice or any other total.
        /// </summary>
        private decimal _FNaghd;
        public decimal FNaghd
        {
            get { return _FNaghd; }
            set { _FNaghd = value; }
        }
        private decimal _FNesieh;
        public decimal FNesieh
        {
            get { return _FNesieh; }
            set { _FNesieh = value; }
        }
        private decimal _Fcart;
        public decimal Fcart
        {
            get { return _Fcart; }
            set { _Fcart = value; }
        }
        /// <summary>
        /// BankAccountIdForCart is stored apart from Fcart, and nothing here ties it to Fcart being
        /// non-zero.
        /// </summary>
        private int _BankAccountIdForCart;
        public int BankAccountIdForCart
        {
            get { return _BankAccountIdForCart; }
            set { _BankAccountIdForCart = value; }
        }
        private decimal _DeskNumber;
        public decimal DeskNumber
        {
            get { return _DeskNumber; }
            set { _DeskNumber = value; }
        }
        private bool _Outer_Order;
        public bool Outer_Order
        {
            get { return _Outer_Order; }
            set { _Outer_Order = value; }
        }
        /// <summary>
        /// SubTotalPrice, TotalCharge, TotalDiscount and TotalPrice are plain stored values. For
        /// example, adding an item whose TotalPrice is 100 leaves all four unchanged until a caller
        /// sets them.
        /// </summary>
        private decimal _SubTotalPrice;
        public decimal SubTotalPrice
        {
            get { return _SubTotalPrice; }
            set { _SubTotalPrice = value; }
        }
        private decimal _TotalCharge;
        public decimal TotalCharge
        {
            get { return _TotalCharge; }
            set { _TotalCharge = value; }
        }
        private decimal _TotalDiscount;
        public decimal TotalDiscount
        {
            get { return _TotalDiscount; }
            set { _TotalDiscount = value; }
        }
        private decimal _TotalPrice;
        public decimal TotalPrice
        {
            get { return _TotalPrice; }
            set { _TotalPrice = value; }
        }
        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        private decimal _TotalProduct;
        public decimal TotalProduct
        {
            get { return _TotalProduct; }
            set { _TotalProduct = value; }
        }
        private bool _SaveFlag;
        public bool SaveFlag
        {
            get { return _SaveFlag; }
            set { _SaveFlag = value; }
        }
        /// <summary>
        /// InvoiceType is a char that reads '\0' until it is set, and any character is accepted.
        /// </summary>
        private char _InvoiceType;
        public char InvoiceType
        {
            get { return _InvoiceType; }
            set { _InvoiceType = value; }
        }
        private int _ShiftId;
        public int ShiftId
        {
            get { return _ShiftId; }
            set { _ShiftId = value; }
        }
        private int _LocationId;
        public int LocationId
        {
            get { return _LocationId; }
            set { _LocationId = value; }
        }
        /// <summary>
        /// TheLocation is created on first read like TheCustomer. Its LocationId is not linked to
        /// this object's LocationId.
        /// </summary>
        private RestInvoiceLocationDATA _theLocation;
        public RestInvoiceLocationDATA TheLocation
        {
            get
            {
                if (_theLocation == null)
                {
                    _theLocation = new RestInvoiceLocationDATA();
                }
                return _theLocation;
            }
            set { _theLocation = value; }
        }
        /// <summary>
        /// TheSpeedInvoiceAdjustment starts as an empty List on first read. Nothing in this class
        /// counts adjustments added here into TotalCharge or TotalDiscount.
        /// </summary>
        private IList<SpeedInvoiceAdjustmentDATA> _theSpeedInvoiceAdjustment;
        public IList<SpeedInvoiceAdjustmentDATA> TheSpeedInvoiceAdjustment
        {
            get
            {
                if (_theSpeedInvoiceAdjustment == null)
                { _theSpeedInvoiceAdjustment = new List<SpeedInvoiceAdjustmentDATA>(); }
                return _theSpeedInvoiceAdjustment;
            }
            set { _theSpeedInvoiceAdjustment = value; }
        }
        /// <summary>
        /// The getter returns the same array that was set, not a copy.
        /// </summary>
        private byte[] _myTimeStamp;
        public byte[] MyTimeStamp
        {
            get { return _myTimeStamp; }
            set { _myTimeStamp = value; }
        }
        private int _FewGuest;
        public int FewGuest
        {
            get { return _FewGuest; }
            set { _FewGuest = value; }
        }
        /// <summary>
        /// SumMaliat and SumAvarez are stored totals, not sums computed from each item's Maliat and
        /// Avarez.
        /// </summary>
        private decimal _SumMaliat;
        public decimal SumMaliat
        {
            get { return _SumMaliat; }
            set { _SumMaliat = value; }
        }
        private decimal _SumAvarez;
        public decimal SumAvarez
        {
            get { return _SumAvarez; }
            set { _SumAvarez = value; }
        }
    }
}
