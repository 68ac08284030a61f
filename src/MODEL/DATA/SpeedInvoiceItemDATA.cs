/*
 * Holds one invoice line: its own id and its parent's id, product and unit ids with ProductData
 * and UOMDATA objects created on first read, quantities, prices, discount values, Maliat and
 * Avarez, kitchen ids and two time strings. Every field is stored as set. Nothing here derives
 * TotalPrice, SubTotalPrice or DiscountValue from Price, Few and DiscountPercent, so whoever fills
 * the object keeps them consistent. TheProduct and TheUOM never read as null, and FirstTime and
 * EndTime read as empty strings rather than null.
 */
namespace IxleMex.MODEL.DATA
{
    public class SpeedInvoiceItemDATA
    {
        private int _SpeedInvoiceItemId;
        public int SpeedInvoiceItemId
        {
            get { return _SpeedInvoiceItemId; }
            set { _SpeedInvoiceItemId = value; }
        }
        /// <summary>
        /// SpeedInvoiceId links the line to its header. Adding the line to
        /// SpeedInvoiceDATA.theSpeedInvoiceItem does not set this value.
        /// </summary>
        private int _SpeedInvoiceId;
        public int SpeedInvoiceId
        {
            get { return _SpeedInvoiceId; }
            set { _SpeedInvoiceId = value; }
        }
        private int _AnbarId;
        public int AnbarId
        {
            get { return _AnbarId; }
            set { _AnbarId = value; }
        }
        /// <summary>
        /// ProductId is stored separately from TheProduct, as UOMId is from TheUOM, and no setter
        /// updates its partner.
        /// </summary>
        private int _ProductId;
        public int ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }
        /// <summary>
        /// The first read creates and keeps an empty ProductData, so later reads return that same
        /// object. Assigning null makes the next read build a new one.
        /// </summary>
        private ProductData _theProduct;
        public ProductData TheProduct
        {
            get
            {
                if (_theProduct == null)
                {
                    _theProduct = new ProductData();
                }
                return _theProduct;
            }
            set { _theProduct = value; }
        }
        private string _ProductCode;
        public string ProductCode
        {
            get { return _ProductCode; }
            set { _ProductCode = value; }
        }
        private int _BaseUOMId;
        public int BaseUOMId
        {
            get { return _BaseUOMId; }
            set { _BaseUOMId = value; }
        }
        private int _UOMId;
        public int UOMId
        {
            get { return _UOMId; }
            set { _UOMId = value; }
        }
        private UOMDATA _theUOM;
        public UOMDATA TheUOM
        {
            get
            {
                if (_theUOM == null)
                {
                    _theUOM = new UOMDATA();
                }
                return _theUOM;
            }
            set { _theUOM = value; }
        }
        /// <summary>
        /// FewInUOM and Few are separate decimals, and nothing converts between them through UOMId
        /// or BaseUOMId.
        /// </summary>
        private decimal _FewInUOM;
        public decimal FewInUOM
        {
            get { return _FewInUOM; }
            set { _FewInUOM = value; }
        }
        private decimal _Few;
        public decimal Few
        {
            get { return _Few; }
            set { _Few = value; }
        }
        /// <summary>
        /// Price, TotalPrice, SubTotalPrice, DiscountPercent and DiscountValue are plain fields.
        /// For example, Price 50 with Few 3 leaves TotalPrice at 0 until a caller sets it.
        /// </summary>
        private decimal _Price;
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }
        private string _Description;
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        private decimal _TotalPrice;
        public decimal TotalPrice
        {
            get { return _TotalPrice; }
            set { _TotalPrice = value; }
        }
        private decimal _AvePurchasePrice;
        public decimal AvePurchasePrice
        {
            get { return _AvePurchasePrice; }
            set { _AvePurchasePrice = value; }
        }
        private decimal _PurchasePrice;
        public decimal PurchasePrice
        {
            get { return _PurchasePrice; }
            set { _PurchasePrice = value; }
        }
        /// <summary>
        /// IsSaleWithDiscount only stores the flag, and no discount field here reads it.
        /// </summary>
        private bool _IsSaleWithDiscount;
        public bool IsSaleWithDiscount
        {
            get { return _IsSaleWithDiscount; }
            set { _IsSaleWithDiscount = value; }
        }
        private int _KitchenId;
        public int KitchenId
        {
            get { return _KitchenId; }
            set { _KitchenId = value; }
        }
        /// <summary>
        /// OtherKitchen is an int held next to KitchenId, and nothing here checks either value.
        /// </summary>
        private int _OtherKitchen;
        public int OtherKitchen
        {
            get { return _OtherKitchen; }
            set { _OtherKitchen = value; }
        }
        private decimal _SubTotalPrice;
        public decimal SubTotalPrice
        {
            get { return _SubTotalPrice; }
            set { _SubTotalPrice = value; }
        }
        private decimal _DiscountPercent;
        public decimal DiscountPercent
        {
            get { return _DiscountPercent; }
            set { _DiscountPercent = value; }
        }
        private decimal _DiscountValue;
        public decimal DiscountValue
        {
            get { return _DiscountValue; }
            set { _DiscountValue = value; }
        }
        /// <summary>
        /// A null value, whether never set or assigned explicitly, reads back as "" and is replaced
        /// in the field. Callers can therefore call string methods on it without a null check.
        /// </summary>
        private string _FirstTime;
        public string FirstTime
        {
            get
            {
                if (_FirstTime == null)
                {
                    _FirstTime = "";
                }
                return _FirstTime;
            }
            set { _FirstTime = value; }
        }
        /// <summary>
        /// EndTime follows the same null-to-empty rule as FirstTime, and the two strings are never
        /// compared or parsed.
        /// </summary>
        private string _EndTime;
        public string EndTime
        {
            get
            {
                if (_EndTime == null)
                {
                    _EndTime = "";
                }
                return _EndTime;
            }
            set { _EndTime = value; }
        }
        /// <summary>
        /// Maliat and Avarez are stored per line; this class does not add them into the header's
        /// SumMaliat and SumAvarez.
        /// </summary>
        private decimal _Maliat;
        public decimal Maliat
        {
            get { return _Maliat; }
            set { _Maliat = value; }
        }
        private decimal _Avarez;
        public decimal Avarez
        {
            get { return _Avarez; }
            set { _Avarez = value; }
        }
    }
}
