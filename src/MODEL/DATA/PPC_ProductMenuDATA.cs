/*
 * Represents one tab under a menu category, linked by PPC_ProductMenuCategoryId. It holds the
 * tab's name, TabOrder, an active flag, Shenaseh and a byte-array MyTimeStamp that is held by
 * reference.
 */
namespace IxleMex.MODEL.DATA
{
    public class PPC_ProductMenuDATA
    {
        public int  PPC_ProductMenuId { get; set; }
        public int  PPC_ProductMenuCategoryId { get; set; }
        public string  TabName   { get; set; }
        public int  TabOrder { get; set; }
        public bool IsActive { get; set; }
        public byte[] MyTimeStamp { get; set; }
        public int Shenaseh { get; set; }
    }
}
