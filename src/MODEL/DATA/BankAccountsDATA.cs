/*
 * Auto-property record for one bank account. It links to a bank and a customer by id and holds
 * branch and account numbers, Col/Moien/Tafzili codes, a card number, SahebHesab, Shaba and
 * several bool flags.
 */
using System;


namespace IxleMex.MODEL.DATA
{
    public class BankAccountsDATA
    {
        public int AccountId { get; set; }
        public int BankId { get; set; }
        public int CustomerId { get; set; }
        public String  BranchName   { get; set; }
        public String BranchNumber   { get; set; }
        public String AccountNumber   { get; set; }
        public String Col_Code   { get; set; }
        public String Moien_Code   { get; set; }
        public String Tafzili_Code   { get; set; }
        public bool  Jari_Hasaneh   { get; set; }
        public String   Description { get; set; }
        public bool  Pos_Connected   { get; set; }
        public bool IsActive   { get; set; }
        public String CartNumber   { get; set; }
        public String SahebHesab   { get; set; }
        /// <summary>
        /// HasShaba and Shaba are set independently; nothing here clears Shaba when HasShaba is
        /// false.
        /// </summary>
        public bool HasShaba   { get; set; }
        public String Shaba   { get; set; }

    }
}
