/*
 * Carries only a SumMaliat and a SumAvarez decimal, both 0 until set.
 */
namespace IxleMex.MODEL.DATA
{
    public class SumMaliatAvarezDATA
    {
        public decimal SumMaliat { get; set; }
        public decimal SumAvarez { get; set; }
    }
}
