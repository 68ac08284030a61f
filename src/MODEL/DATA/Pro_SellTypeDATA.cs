/*
 * Joins a product to a sell type with a price. ProductId and SellTypeId are the two ids, and Price
 * is a decimal stored as given, so a zero or negative price is kept.
 */
namespace IxleMex.MODEL.DATA
{
    public class Pro_SellTypeDATA
    {
        private int _Pro_SellTypeId;
        private int _ProductId;
        private int _SellTypeId;
        private decimal _Price;



        public int Pro_SellTypeId {
            get { return _Pro_SellTypeId; }
            set { _Pro_SellTypeId = value; }
        }

        public int ProductId {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        public int SellTypeId {
            get { return _SellTypeId; }
            set { _SellTypeId = value; }
        }

        public decimal Price {
            get { return _Price; }
            set { _Price = value; }
        }

        



    }

   
}
