/*
 * Links an AdjustmentId to a SpeedInvoiceId under its own SpeedInvoiceAdjustmentId, together with
 * value fields, a comment line and a model number.
 */
namespace IxleMex.MODEL.DATA
{
    public class SpeedInvoiceAdjustmentDATA
    {

        private int _SpeedInvoiceAdjustmentId;
        public int SpeedInvoiceAdjustmentId
        {
            get { return _SpeedInvoiceAdjustmentId; }
            set { _SpeedInvoiceAdjustmentId = value; }
        }

        private int _AdjustmentId;
        public int AdjustmentId
        {
            get { return _AdjustmentId; }
            set { _AdjustmentId = value; }
        }

        private int _SpeedInvoiceId;
        public int SpeedInvoiceId
        {
            get { return _SpeedInvoiceId; }
            set { _SpeedInvoiceId = value; }
        }

        /// <summary>
        /// Ispercent, BaseValue and Amount are separate stored values. Nothing here computes Amount
        /// from BaseValue, so changing Ispercent or BaseValue leaves Amount as it was.
        /// </summary>
        private bool _Ispercent;
        public bool Ispercent
        {
            get { return _Ispercent; }
            set { _Ispercent = value; }
        }

        private decimal _BaseValue;
        public decimal BaseValue
        {
            get { return _BaseValue; }
            set { _BaseValue = value; }
        }

        private decimal _Amount;
        public decimal Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        private string _CommentLine;
        public string CommentLine
        {
            get { return _CommentLine; }
            set { _CommentLine = value; }
        }

        /// <summary>
        /// Any int is accepted and a new instance reads 0; what a value means depends on the code
        /// that reads it.
        /// </summary>
        private int _SpeedInvoiceAdjustmentModel;
        public int SpeedInvoiceAdjustmentModel
        {
            get { return _SpeedInvoiceAdjustmentModel; }
            set { _SpeedInvoiceAdjustmentModel = value; }
        }
    }
}
