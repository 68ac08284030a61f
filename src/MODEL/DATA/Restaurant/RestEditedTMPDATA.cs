/*
 * Holds one flat record in which invoice id, title, product, location, customer and user appear
 * side by side as plain values rather than nested objects, so a row can be filled and read without
 * lookups. Nothing links the id fields to the name fields. TitleId and TitleName, ProductId and
 * ProductName, and the other pairs stay in step only if the caller sets both.
 */
using System;

namespace IxleMex.MODEL.DATA
{

    public class RestEditedTMPDATA
    {

        private int _SpeedInvoiceId;
        public int SpeedInvoiceId
        {
            get { return _SpeedInvoiceId; }
            set { _SpeedInvoiceId = value; }
        }

        private int _TitleId;
        public int TitleId
        {
            get { return _TitleId; }
            set { _TitleId = value; }
        }

        private string _TitleName;
        public string TitleName
        {
            get { return _TitleName; }
            set { _TitleName = value; }
        }

        private int _ProductId;
        public int ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        private string _ProductName;
        public string ProductName
        {
            get { return _ProductName; }
            set { _ProductName = value; }
        }

        /// <summary>
        /// Few is a decimal here, so fractional values are kept; FewGuest below is an int.
        /// </summary>
        private decimal _Few;
        public decimal Few
        {
            get { return _Few; }
            set { _Few = value; }
        }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _LocationName;
        public string LocationName
        {
            get { return _LocationName; }
            set { _LocationName = value; }
        }

        private int _FewGuest;
        public int FewGuest
        {
            get { return _FewGuest; }
            set { _FewGuest = value; }
        }

        /// <summary>
        /// StartDate and StartTime are separate. The time is a string that nothing here checks or
        /// merges into StartDate. StartDate reads DateTime.MinValue until it is set.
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

        private string _CustomerName;
        public string CustomerName
        {
            get { return _CustomerName; }
            set { _CustomerName = value; }
        }

        private string _UserName;
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        private string _ItemDescription;
        public string ItemDescription
        {
            get { return _ItemDescription; }
            set { _ItemDescription = value; }
        }

        /// <summary>
        /// DeskNumber is a decimal, not an int, which matches the same field on SpeedInvoiceDATA.
        /// </summary>
        private decimal _DeskNumber;
        public decimal DeskNumber
        {
            get { return _DeskNumber; }
            set { _DeskNumber = value; }
        }

        private int _PlaceId;
        public int PlaceId
        {
            get { return _PlaceId; }
            set { _PlaceId = value; }
        }

        /// <summary>
        /// Outer_Order reads false on a new instance until a caller sets it.
        /// </summary>
        private bool _Outer_Order;
        public bool Outer_Order
        {
            get { return _Outer_Order; }
            set { _Outer_Order = value; }
        }

        /// <summary>
        /// KitchenId is 0 on a new instance. The same name appears on SpeedInvoiceItemDATA and
        /// PublicRestPrinterItemKitchenDATA, but nothing here ties these values together.
        /// </summary>
        private int _KitchenId;
        public int KitchenId
        {
            get { return _KitchenId; }
            set { _KitchenId = value; }
        }
    }
}
