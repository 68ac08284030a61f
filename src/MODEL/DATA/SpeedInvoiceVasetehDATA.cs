/*
 * Links a VasetehId and a SanadId to a SpeedInvoiceId with a Price. Value_Porsant is stored as
 * given, not computed from Price and Darsad_Porsant.
 */
namespace IxleMex.MODEL.DATA
{
    public class SpeedInvoiceVasetehDATA
    {
        public int SpeedInvoiceVasetehId { get; set; }
        public int SpeedInvoiceId { get; set; }
        public int SanadId { get; set; }
        public int VasetehId { get; set; }
        public decimal Darsad_Porsant { get; set; }
        public decimal Price { get; set; }
        public decimal Value_Porsant { get; set; }
    }
}
