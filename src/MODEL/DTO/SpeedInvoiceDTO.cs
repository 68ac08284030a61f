/*
 * Holds a summary row for one speed invoice, with customer, location, desk number, total price and
 * an outer-order flag.
 */
namespace IxleMex.MODEL.DTO
{
    public class SpeedInvoiceDTO
    {
        public int SpeedInvoiceId { get; set; }
        public string CustomerName { get; set; }
        public string LocationName { get; set; }
        public decimal DeskNumber { get; set; }
        public decimal TotalPrice { get; set; }
        public bool Outer_Order { get; set; }



    }
}
