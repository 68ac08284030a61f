/*
 * Holds a RestInvoiceComment text with its id and a decimal PriceAddedValue, which nothing here
 * applies to any price.
 */
namespace IxleMex.MODEL.DATA
{
    public class RestInvoiceCommentDATA
    {
        public int RestInvoiceCommentId { get; set; }
        public string RestInvoiceComment { get; set; }
        public decimal PriceAddedValue { get; set; }
    }
}
