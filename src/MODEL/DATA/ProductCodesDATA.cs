/*
 * Has the same four members as ProductCodeDATA (ProductCodeId, ProductId, AnbarId and
 * ProductCode), all plain get/set pairs. The two classes are separate types, so an object of one
 * cannot be passed where the other is expected without copying each field.
 */
namespace IxleMex.MODEL.DATA
{
    public class ProductCodesDATA
    {
        private int _ProductCodeId;
        private int _ProductId;
        private int _AnbarId;
        private string _ProductCode;

        public int ProductCodeId {
            get {
                return _ProductCodeId;
            }
            set {
                _ProductCodeId=value;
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
        public string ProductCode {
            get { return _ProductCode; }
            set { _ProductCode=value;}
        }
        
    }

    
}
