/*
 * Bundles a PublicRestPrinterId with a KitchenId and the printer settings that go with that pair.
 * All of them are plain backing-field properties that store and return values, with no checks and
 * no defaults beyond the language's own.
 */
namespace IxleMex.MODEL.DATA
{
    public class PublicRestPrinterItemKitchenDATA
    {

        /// <summary>
        /// Both ids are 0 on a new instance, and nothing here confirms that they refer to existing
        /// rows.
        /// </summary>
        private int _PublicRestPrinterId;
        public int PublicRestPrinterId
        {
            get { return _PublicRestPrinterId; }
            set { _PublicRestPrinterId = value; }
        }
        private int _KitchenId;
        public int KitchenId
        {
            get { return _KitchenId; }
            set { _KitchenId = value; }
        }
        private string _PublicRestPrinterName;
        public string PublicRestPrinterName
        {
            get { return _PublicRestPrinterName; }
            set { _PublicRestPrinterName = value; }
        }
        private string _PrinterName;
        public string PrinterName
        {
            get { return _PrinterName; }
            set { _PrinterName = value; }
        }
        private string _PaperName;
        public string PaperName
        {
            get { return _PaperName; }
            set { _PaperName = value; }
        }
        private int _FewPrint;
        public int FewPrint
        {
            get { return _FewPrint; }
            set { _FewPrint = value; }
        }
        /// <summary>
        /// Any int is accepted, and nothing here limits it to a set of values; what each value
        /// means is decided by the code that reads it.
        /// </summary>
        private int _PrintTypeInPublicRestPrinter;
        public int PrintTypeInPublicRestPrinter
        {
            get { return _PrintTypeInPublicRestPrinter; }
            set { _PrintTypeInPublicRestPrinter = value; }
        }
    }
}
