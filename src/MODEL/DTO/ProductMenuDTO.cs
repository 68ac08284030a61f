/*
 * Plain property bags for product menus with no logic of their own: ProductMenuDTO holds a tab's
 * name, order value, active flag and Shenaseh, and ProductMenuItemDTO shares its ProductMenuId key
 * and adds a button number, product, place and kitchen keys, display names, sale price and an
 * optional byte-array Picture.
 */
namespace IxleMex.MODEL.DTO
{
    public class ProductMenuDTO
    {
        public int ProductMenuId { get; set; }
        public string TabName { get; set; }
        public int TabOrder { get; set; }
        public bool IsActive { get; set; }
        public int Shenaseh { get; set; }
        
    }
    public class ProductMenuItemDTO
    {
        public int ProductMenuItemId { get; set; }
        public int ProductMenuId { get; set; }
        public int ButtonNo { get; set; }
        public int AnbarId { get; set; }
        public int ProductId { get; set; }
        public int PlaceId { get; set; }
        public int KitchenId { get; set; }
        public string ProductCode { get; set; }
        public string ProductMinName { get; set; }
        public bool IsActive { get; set; }
        public string Description { get; set; }
        public byte[] Picture { get; set; }
        public string ProductName{ get; set; }
        public decimal SalePrice { get; set; }
        public bool HasOtherKitchen { get; set; }
        public int OtherKitchenId { get; set; }

    }


   
}
