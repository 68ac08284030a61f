/*
 * Stores a RemotePrinterId with its names, paper and FewPrint setting. The printer fields match
 * those on PublicRestPrinterItemKitchenDATA, but there is no KitchenId and no print type.
 */
namespace IxleMex.MODEL.DATA
{
    public class RemotePrinterDATA
    {
        private int _RemotePrinterId;
        public int RemotePrinterId
        {
            get { return _RemotePrinterId; }
            set { _RemotePrinterId = value; }
        }
        private string _RemotePrinterName;
        public string RemotePrinterName
        {
            get { return _RemotePrinterName; }
            set { _RemotePrinterName = value; }
        }
        /// <summary>
        /// PrinterName and RemotePrinterName are kept apart, and neither setter changes the other.
        /// </summary>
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
    }
}
