/*
 * Pairs a SellTypeId with its SellTypeName as auto-properties with no checks.
 */
namespace IxleMex.MODEL.DATA
{
    public class SellTypeDATA
    {
        public int SellTypeId { get; set; }
        public string SellTypeName { get; set; }
    }
}
