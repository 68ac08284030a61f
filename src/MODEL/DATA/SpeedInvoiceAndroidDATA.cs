/*
 * Carries the same invoice header values as SpeedInvoiceDATA as flat auto-properties. In place of
 * the nested customer, user and location objects it holds their names, and it has no item or
 * adjustment lists. Compared with SpeedInvoiceDATA, it also has GerdShodeh and lacks MyTimeStamp.
 */
using System;

namespace IxleMex.MODEL.DATA
{
    public class SpeedInvoiceAndroidDATA
    {
        public int SpeedInvoiceId { get; set; }
        public int CustomerId { get; set; }
        public int InvoiceVasetehId { get; set; }
        public int UserId { get; set; }
        public int StatusId { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// StartTime is a plain string kept apart from StartDate, and nothing here parses it.
        /// </summary>
        public string StartTime { get; set; }
        public int LocationId { get; set; }
        public decimal DeskNumber { get; set; }
        public bool Outer_Order { get; set; }
        public decimal FNaghd { get; set; }
        public decimal FNesieh { get; set; }
        public decimal Fcart { get; set; }
        public int BankAccountIdForCart { get; set; }
        public decimal SubTotalPrice { get; set; }
        public decimal TotalCharge { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal TotalPrice { get; set; }
        public string Description { get; set; }
        public decimal TotalProduct { get; set; }
        public bool SaveFlag { get; set; }
        /// <summary>
        /// A new instance holds '\0' here until a caller sets it.
        /// </summary>
        public char InvoiceType { get; set; }
        public int ShiftId { get; set; }
        public int FewGuest { get; set; }
        public string CustomerName { get; set; }
        public string LocationName { get; set; }
        public string UserName { get; set; }
        public decimal SumMaliat { get; set; }
        public decimal SumAvarez { get; set; }
        public decimal GerdShodeh { get; set; }
    }
}
