/*
 * Pairs a StatusId with its StatusName as plain auto-properties.
 */
namespace IxleMex.MODEL.DATA
{
    public class StatusDATA
    {
        public int StatusId { get; set; }
        public string StatusName { get; set; }
    }
}
