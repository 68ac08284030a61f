/*
 * Represents one button entry on a menu tab, tied to that tab by PPC_ProductMenuId. It carries
 * ButtonNo, ProductCode, ProductMinName and flags, plus a lazily created Product_AnbarDATA.
 */
namespace IxleMex.MODEL.DATA
{
    public class PPC_ProductMenuItemDATA
    {
        public int PPC_ProductMenuItemId { get; set; }
        public int PPC_ProductMenuId { get; set; }
        public int  ButtonNo { get; set; }
        public int  Product_AnbarID { get; set; }
        public string  ProductCode { get; set; }
        
        /// <summary>
        /// This field is created with all-default values on the first read of TheProduct_Anbar, so
        /// that property never returns null. Product_AnbarID above is not copied into the new
        /// object, so the id and the object can disagree until the caller fills both.
        /// </summary>
        Product_AnbarDATA _TheProduct_Anbar;
        public Product_AnbarDATA TheProduct_Anbar {
            get {
                if (_TheProduct_Anbar==null) {
                    _TheProduct_Anbar=new Product_AnbarDATA();
                }
                return _TheProduct_Anbar;
            }
            set {
                _TheProduct_Anbar=value;
            }
        }
        public string  ProductMinName { get; set; }
        public bool  IsActive { get; set; }
        public bool  HasOtherKitchen { get; set; }
        public byte[]  MyTimeStamp { get; set; }
    }
}
