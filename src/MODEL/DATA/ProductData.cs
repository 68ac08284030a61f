/*
 * Large flat record for one product in one Anbar. It holds codes and name, purchase, average, last
 * and sale prices, discount settings, stock in Exist, group, kitchen and place ids, unit data,
 * Maliat and Avarez figures, weight values and a picture. Every figure is a stored field, so none
 * is recalculated when another changes: setting SalePrice to 100 and PercentDiscount to 10 leaves
 * SalePriceAfterDiscount at whatever it already held, which is 0 on a new object. TheKitchen and
 * TheUOM create default objects on first read, so callers can chain through them without null
 * checks.
 */
namespace IxleMex.MODEL.DATA
{
    public class ProductData
    {
        private int _ProductId;
        private int _AnbarId;
        /// <summary>
        /// AnbarName is a separate string rather than a lookup from AnbarId, so it keeps its value
        /// even if AnbarId changes.
        /// </summary>
        private string _AnbarName;
        private string _ProductCode;
        private string _ProductFanniCode;
        private string _ProductName;
        /// <summary>
        /// AvePurchasePrice, PurchasePrice, SalePrice and LastSalePrice are independent decimals,
        /// with no rule here that orders or links them.
        /// </summary>
        private decimal _AvePurchasePrice;
        private decimal _PurchasePrice;
        private decimal _SalePrice;
        private bool _IsActive;
        private string _Model;
        private int _UOMId;
        private string _P_Country;
        private string _Description;
        private decimal _LastSalePrice;
        /// <summary>
        /// The timestamp bytes are held by reference: the getter returns the stored array itself,
        /// and a null value stays null.
        /// </summary>
        private byte[] _myTimeStamp;
        private decimal _PercentDiscount;
        /// <summary>
        /// Exist is a decimal, so fractional stock such as 0.25 is kept, and nothing here stops it
        /// from going negative.
        /// </summary>
        private decimal _Exist;
        private int _ProductSubGroupId;
        private bool _Personeli;
        /// <summary>
        /// HasOtherKitchen and OtherKitchenId are set separately, so OtherKitchenId can be non-zero
        /// while the flag is false; KitchenId is a third, independent id.
        /// </summary>
        private bool _HasOtherKitchen;
        private int _OtherKitchenId;
        private string _BaseUOMName;
        private int _KitchenId;
        private int _PlaceId;
        /// <summary>
        /// Include_MaliatAvarez is only a flag; Maliat, Avarez and PhiTamamShodehAfterMaliatAvarez
        /// are not computed from it or from SalePrice in this class.
        /// </summary>
        private bool _Include_MaliatAvarez;
        private decimal _Maliat;
        private decimal _Avarez;
        /// <summary>
        /// WeightUnit is an int and Vazn a decimal, and they are stored without any conversion
        /// between them.
        /// </summary>
        private int _WeightUnit;
        private decimal _SalePriceAfterDiscount;
        /// <summary>
        /// ForceDiscountByValue, DiscountValue and PercentDiscount are stored side by side, and
        /// nothing here picks one over another; that choice is left to the code that reads them.
        /// </summary>
        private bool _ForceDiscountByValue;
        private decimal _DiscountValue;
        private decimal _MasrafkonandehPrice;
        private decimal _PhiTamamShodehAfterMaliatAvarez;
        private decimal _Vazn;
        /// <summary>
        /// Picture follows the same by-reference rule as the timestamp, so a large image stays in
        /// memory for as long as this object does.
        /// </summary>
        private byte[] _Picture;

        /// <summary>
        /// This backing field for TheKitchen starts null and is filled on the first read.
        /// </summary>
        KitchenDATA _TheKitchen;

        /// <summary>
        /// The getter returns a new, all-default KitchenDATA when nothing has been set, so
        /// p.TheKitchen.KitchenName on a fresh product yields null rather than throwing. That
        /// object is not given KitchenId, so KitchenId and TheKitchen.KitchenId match only if the
        /// caller sets both.
        /// </summary>
        public KitchenDATA TheKitchen {
            get {
                if (_TheKitchen==null) {
                    _TheKitchen=new KitchenDATA();
                }
                return _TheKitchen;
            }
            set {
                _TheKitchen=value;
            }
        }

        UOMDATA _TheUOM;
        /// <summary>
        /// Follows the same lazy pattern for the unit: a fresh UOMDATA is created on first read and
        /// kept, and it is not linked to UOMId or BaseUOMName.
        /// </summary>
        public UOMDATA TheUOM {
            get {
                if (_TheUOM==null) {
                    _TheUOM=new UOMDATA();
                }
                return _TheUOM;
            }
            set {
                _TheUOM=value;
            }
        }
        #region Public Properties
        public int ProductId {
            get {
                return _ProductId;
            }
            set {
                _ProductId=value;
            }
        }
        public int AnbarId {
            get {
                return _AnbarId;
            }
            set {
                _AnbarId = value;
            }
        }
        public string AnbarName {
            get {
                return _AnbarName;
            }
            set {
                _AnbarName=value;
            }
        }
        public string ProductCode {
            get {
                return _ProductCode;
            }
            set {
                _ProductCode=value;
            }
        }
        public string ProductFanniCode {
            get {
                return _ProductFanniCode;
            }
            set {
                _ProductFanniCode=value;
            }
        }
        public string ProductName {
            get {
                return _ProductName;
            }
            set {
                _ProductName=value;
            }
        }
        public decimal AvePurchasePrice {
            get {
                return _AvePurchasePrice;
            }
            set {
                _AvePurchasePrice=value;
            }
        }
        public decimal PurchasePrice {
            get {
                return _PurchasePrice;
            }
            set {
                _PurchasePrice=value;
            }
        }
        public decimal SalePrice {
            get {
                return _SalePrice;
            }
            set {
                _SalePrice=value;
            }
        }
       
        public bool IsActive {
            get {
                return _IsActive;
            }
            set {
                _IsActive=value;
            }
        }
        public string Model {
            get {
                return _Model;
            }
            set {
                _Model=value;
            }
        }
        public int UOMId {
            get {
                return _UOMId;
            }
            set {
                _UOMId=value;
            }
        }
        public string P_Country {
            get {
                return _P_Country;
            }
            set {
                _P_Country=value;
            }
        }
        public string Description {
            get {
                return _Description;
            }
            set {
                _Description=value;
            }
        }
        public decimal LastSalePrice {
            get {
                return _LastSalePrice;
            }
            set {
                _LastSalePrice=value;
            }
        }
        public byte[] MyTimeStamp {
            get {
                return _myTimeStamp;
            }
            set {
                _myTimeStamp=value;
            }
        }
        public decimal PercentDiscount {
            get {
                return _PercentDiscount;
            }
            set {
                _PercentDiscount=value;
            }
        }
        public decimal Exist {
            get {
                return _Exist;
            }
            set {
                _Exist=value;
            }
        }
        public int ProductSubGroupId {
            get {
                return _ProductSubGroupId;
            }
            set {
                _ProductSubGroupId=value;
            }
        }
        public bool Personeli {
            get {
                return _Personeli;
            }
            set {
                _Personeli=value;
            }
        }
        public bool HasOtherKitchen {
            get {
                return _HasOtherKitchen;
            }
            set {
                _HasOtherKitchen=value;
            }
        }
        public int OtherKitchenId {
            get {
                return _OtherKitchenId;
            }
            set {
                _OtherKitchenId=value;
            }
        }
        public string BaseUOMName {
            get {
                return _BaseUOMName;
            }
            set {
                _BaseUOMName=value;
            }
        }
        public int KitchenId {
            get {
                return _KitchenId;
            }
            set {
                _KitchenId=value;
            }
        }
        public int PlaceId {
            get {
                return _PlaceId;
            }
            set {
                _PlaceId=value;
            }
        }
        public bool Include_MaliatAvarez {
            get {
                return _Include_MaliatAvarez;
            }
            set {
                _Include_MaliatAvarez=value;
            }
        }
        public decimal Maliat {
            get {
                return _Maliat;
            }
            set {
                _Maliat=value;
            }
        }
        public decimal Avarez {
            get {
                return _Avarez;
            }
            set {
                _Avarez=value;
            }
        }
        public int WeightUnit {
            get {
                return _WeightUnit;
            }
            set {
                _WeightUnit=value;
            }
        }
        public decimal SalePriceAfterDiscount {
            get {
                return _SalePriceAfterDiscount;
            }
            set {
                _SalePriceAfterDiscount=value;
            }
        }
        public bool ForceDiscountByValue {
            get {
                return _ForceDiscountByValue;
            }
            set {
                _ForceDiscountByValue=value;
            }
        }
        public decimal DiscountValue {
            get {
                return _DiscountValue;
            }
            set {
                _DiscountValue=value;
            }
        }
        public decimal MasrafkonandehPrice {
            get {
                return _MasrafkonandehPrice;
            }
            set {
                _MasrafkonandehPrice=value;
            }
        }
        public decimal PhiTamamShodehAfterMaliatAvarez {
            get {
                return _PhiTamamShodehAfterMaliatAvarez;
            }
            set {
                _PhiTamamShodehAfterMaliatAvarez=value;
            }
        }
        public decimal Vazn {
            get {
                return _Vazn;
            }
            set {
                _Vazn=value;
            }
        }
        public byte[] Picture {
            get {
                return _Picture;
            }
            set {
                _Picture=value;
            }
        }
        #endregion
    }
}
