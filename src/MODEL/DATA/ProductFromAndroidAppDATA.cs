/*
 * Auto-property record of one product entry: a 64-bit RowId, the Anbar and product ids,
 * ProductCode, a DateTime InsertDate with a separate string InsertTime, and the UserId.
 */
using System;
namespace IxleMex.MODEL.DATA
{
    public class ProductFromAndroidAppDATA
    {
        public Int64 RowId { get; set; }
        
        public int AnbarId { get; set; }

        public int ProductId { get; set; }

        public string ProductCode { get; set; }

        public DateTime InsertDate { get; set; }

        public string InsertTime { get; set; }

        public int UserId { get; set; }
    }
}
