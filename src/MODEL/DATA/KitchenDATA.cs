/*
 * Describes one kitchen and its print settings: id, name, description, printer and paper names,
 * FewPrint, OrderPrint, two bool flags and a byte-array timestamp. All ten properties are direct
 * get/set pairs, so a zero or negative FewPrint or an empty PrinterName is stored unchanged.
 * ProductData reaches one of these objects through its TheKitchen property.
 */
namespace IxleMex.MODEL.DATA
{
    public class KitchenDATA
    {
        #region Privat Fileds
        private int _KitchenId;
        private string _KitchenName;
        private string _Description;
        private string _PrinterName;
        private string _PaperName;
        private int _FewPrint;
        /// <summary>
        /// This array is held by reference: the getter hands back the same array, so changing its
        /// bytes changes this object's stored value as well.
        /// </summary>
        private byte[] _myTimeStamp;
        /// <summary>
        /// PrintOtherOrder and JustPrintInvoiceNumber are independent flags; both default to false,
        /// and nothing here stops both from being true at once.
        /// </summary>
        private bool _PrintOtherOrder;
        /// <summary>
        /// OrderPrint is a plain int, with no uniqueness or range rule across kitchens.
        /// </summary>
        private int _OrderPrint;
        private bool _JustPrintInvoiceNumber;

       #endregion

        #region Public Properties
        public int KitchenId {
            get {
                return _KitchenId;
            }
            set {
                _KitchenId=value;
            }
        }
        public string KitchenName {
            get {
                return _KitchenName;
            }
            set {
                _KitchenName=value;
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
        public string PrinterName {
            get {
                return _PrinterName;
            }
            set {
                _PrinterName=value;
            }
        }
        public string PaperName {
            get {
                return _PaperName;
            }
            set {
                _PaperName = value;
            }
        }
        public int FewPrint {
            get {
                return _FewPrint;
            }
            set {
                _FewPrint = value;
            }
        }
        public byte[] MyTimeStamp {
            get {
                return _myTimeStamp;
            }
            set {
                _myTimeStamp = value;
            }
        }
        public bool PrintOtherOrder {
            get {
                return _PrintOtherOrder;
            }
            set {
                _PrintOtherOrder = value;
            }
        }
        public int OrderPrint
        {
            get
            {
                return _OrderPrint;
            }
            set
            {
                _OrderPrint = value;
            }
        }
        public bool JustPrintInvoiceNumber
        {
            get
            {
                return _JustPrintInvoiceNumber;
            }
            set
            {
                _JustPrintInvoiceNumber = value;
            }
        }
        #endregion
    }
}
