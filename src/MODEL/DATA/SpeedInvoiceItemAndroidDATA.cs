/*
 * Mirrors the stored values of SpeedInvoiceItemDATA as flat auto-properties. It has no TheProduct
 * or TheUOM objects and no FirstTime or EndTime strings.
 */
namespace IxleMex.MODEL.DATA
{
    public class SpeedInvoiceItemAndroidDATA
    {
        public int SpeedInvoiceItemId { get; set; }
        public int SpeedInvoiceId { get; set; }
        public int AnbarId { get; set; }
        public int ProductId { get; set; }
        public string ProductCode { get; set; }
        public int BaseUOMId { get; set; }
        public int UOMId { get; set; }
        /// <summary>
        /// FewInUOM and Few are independent, and nothing here converts one into the other using
        /// UOMId or BaseUOMId.
        /// </summary>
        public decimal FewInUOM { get; set; }
        public decimal Few { get; set; }
        public decimal Price { get; set; }
        public string Description { get; set; }
        public decimal TotalPrice { get; set; }
        public decimal AvePurchasePrice { get; set; }
        public decimal PurchasePrice { get; set; }
        public bool IsSaleWithDiscount { get; set; }
        public int KitchenId { get; set; }
        public int OtherKitchen { get; set; }
        public decimal Maliat { get; set; }
        public decimal Avarez { get; set; }
        public decimal DiscountPercent { get; set; }
        public decimal DiscountValue { get; set; }
        public decimal SubTotalPrice { get; set; }
    }
}
