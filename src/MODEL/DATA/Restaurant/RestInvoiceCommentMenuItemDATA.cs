/*
 * Links a RestInvoiceCommentId to a ButtonNo inside the tab with the given
 * RestInvoiceCommentMenuId; nothing here keeps ButtonNo unique within a tab.
 */
namespace IxleMex.MODEL.DATA
{
    public class RestInvoiceCommentMenuItemDATA
    {
        public int RestInvoiceCommentMenuItemId { get; set; }
        public int RestInvoiceCommentMenuId { get; set; }
        public int ButtonNo { get; set; }
        public int RestInvoiceCommentId { get; set; }
        public string CommentMinName { get; set; }
        public bool IsActive { get; set; }
    }
}
