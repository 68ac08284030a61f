/*
 * Stock row for one product in one Anbar: its own id, the product and Anbar ids and the decimal
 * Exist quantity, plus a lazily created ProductData reached through TheProduct.
 */
namespace IxleMex.MODEL.DATA
{
    public class Product_AnbarDATA
    {
        private int _Product_AnbarId;
        private int _ProductId;
        private int _AnbarId;
        private decimal _Exist;

       
        public int Product_AnbarId {
            get {
                return _Product_AnbarId;
            }
            set {
                _Product_AnbarId=value;
            }
        }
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
                _AnbarId=value;
            }
        }
        public decimal Exist {
            get { return _Exist; }
            set { _Exist=value;}

        }

        /// <summary>
        /// This field starts null, and the getter below replaces it with a new all-default
        /// ProductData on first read. That object's ProductId and AnbarId stay 0 even when this
        /// row's ids are set, and its Exist is separate from this row's Exist, so callers copy the
        /// values when they need them to agree.
        /// </summary>
        ProductData _theProduct;
        public ProductData TheProduct {
            get {
                if (_theProduct==null) {
                    _theProduct=new ProductData();
                }
                return _theProduct;
            }
            set {
                _theProduct=value;
            }
        }



    }
   
    
}
