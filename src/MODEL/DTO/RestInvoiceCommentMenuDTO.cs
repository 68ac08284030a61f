/*
 * Property-only types for invoice comment menus: RestInvoiceCommentMenuDTO describes a tab, and
 * RestInvoiceCommentMenuItemDTO links to it by RestInvoiceCommentMenuId and assigns one comment,
 * by RestInvoiceCommentId, to a numbered button.
 */
namespace IxleMex.MODEL.DTO
{
  public  class RestInvoiceCommentMenuDTO
    {
        public int RestInvoiceCommentMenuId { get; set; }
        public string TabName { get; set; }
        public int TabOrder { get; set; }
        public bool IsActive { get; set; }
        public int Shenaseh { get; set; }
    }

    public class RestInvoiceCommentMenuItemDTO
    {
        public int RestInvoiceCommentMenuItemId { get; set; }
        public int RestInvoiceCommentMenuId { get; set; }
        public int ButtonNo { get; set; }
        public int RestInvoiceCommentId { get; set; }
        public string CommentMinName { get; set; }
        public bool IsActive { get; set; }
    }
}
