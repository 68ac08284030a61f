/*
 * Minimal bank entry: an integer BankId, which BankAccountsDATA.BankId also holds, and the bank's
 * name.
 */
using System;


namespace IxleMex.MODEL.DATA
{
    public class BanksDATA
    {
        public int BankId { get; set; }
        public String BankName { get; set; }
    }
}
