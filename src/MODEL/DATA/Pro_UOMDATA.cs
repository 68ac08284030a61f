/*
 * Links a product to one unit through UOMId, with its ConvertionFactor, sale and Masrafkonandeh
 * prices, ProductCode and PercentDiscount, and exposes the unit object lazily as TheUOM.
 */
namespace IxleMex.MODEL.DATA
{
    public class Pro_UOMDATA
    {
        private int _Pro_UOMId;
        private int _ProductId;
        private int _UOMId;
        /// <summary>
        /// The factor is only stored; nothing here multiplies or divides by it, and a zero factor
        /// is accepted.
        /// </summary>
        private decimal _ConvertionFactor;
        private decimal _SalePrice;
        private decimal _MasrafkonandehPrice;
        private string _ProductCode;
        private decimal _PercentDiscount;
        /// <summary>
        /// This field is filled only through the TheUOM getter or setter and is not linked to
        /// UOMId.
        /// </summary>
        UOMDATA _TheUOM;



        public int Pro_UOMId {
            get { return _Pro_UOMId; }
            set { _Pro_UOMId = value; }
        }

        public int ProductId {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        public int UOMId {
            get { return _UOMId; }
            set { _UOMId = value; }
        }

        public decimal ConvertionFactor {
            get { return _ConvertionFactor; }
            set { _ConvertionFactor = value; }
        }

        public decimal SalePrice {
            get { return _SalePrice; }
            set { _SalePrice=value;}
        }

        public decimal MasrafkonandehPrice {
            get { return _MasrafkonandehPrice; }
            set { _MasrafkonandehPrice=value;}
        }

        public string ProductCode {
            get { return _ProductCode; }
            set { _ProductCode=value;}
        }

        public decimal PercentDiscount {
            get { return _PercentDiscount; }
            set { _PercentDiscount=value;}
        }

        /// <summary>
        /// The getter replaces a null backing field with a new UOMDATA, so it never returns null.
        /// That new object is not given UOMId, so callers that need the two to match must set it
        /// themselves.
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
    }
}
