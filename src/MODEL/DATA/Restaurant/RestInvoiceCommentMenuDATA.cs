/*
 * Describes one tab by TabName, TabOrder and IsActive flag; nothing here sorts by TabOrder or
 * keeps its values unique.
 */
namespace IxleMex.MODEL.DATA
{
    public class RestInvoiceCommentMenuDATA
    {
        public int RestInvoiceCommentMenuId { get; set; }
        public string TabName { get; set; }
        public int TabOrder { get; set; }
        public bool IsActive { get; set; }
        public int Shenaseh { get; set; }
    }
}
