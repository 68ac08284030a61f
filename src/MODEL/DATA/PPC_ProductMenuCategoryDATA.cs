/*
 * Auto-property menu category: an id, a name, an integer CategoryOrder and an active flag.
 */
namespace IxleMex.MODEL.DATA
{
    public class PPC_ProductMenuCategoryDATA
    {
        public int PPC_ProductMenuCategoryId { get; set; }
        public string CategoryName { get; set; }
        public int CategoryOrder{get;set;}
        public bool IsActive { get; set; }
    }
}
