/*
 * Reads bank account rows from dbo.BankAccounts through Dapper, letting the caller narrow or order
 * them with a SQL fragment, on one connection opened and disposed per call.
 */
using Dapper;
using IxleMex.MODEL.DATA;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace IxleMex.MODEL.DA
{
    public class BankAccountsDA
    {
        private string _ConSTR;
        public BankAccountsDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        #region Find
        public List<BankAccountsDATA> FindAllBankAccounts(string Criteria)
        {
            List<BankAccountsDATA> lstBankAccount = new List<BankAccountsDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {

                    // Criteria is appended verbatim after the table name, so it must be a complete
                    // clause such as "WHERE IsActive = 1"; an empty string or null adds nothing
                    // and every row is returned.
                    string sql = " SELECT     AccountId, BankId, CustomerId, BranchName, BranchNumber, AccountNumber, Col_Code, Moien_Code, Tafzili_Code, Jari_Hasaneh, "+
                                 " Description, Pos_Connected, IsActive, CartNumber, SahebHesab, HasShaba, Shaba " +
                                 " FROM         dbo.BankAccounts " + Criteria;

                    lstBankAccount = db.Query<BankAccountsDATA>(sql, null).ToList();
                }
            }
            catch (Exception ex)
            {

                // Errors, including SQL syntax errors from a malformed Criteria, reach the caller
                // unchanged.
                throw;
            }
            return lstBankAccount;
        }

        #endregion
    }
}
