/*
 * Lists every bank as BankId and BankName from dbo.Banks via Dapper, opening and disposing one
 * connection per call.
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
    public class BanksDA
    {
        private string _ConSTR;
        public BanksDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }


        #region Find
        public List<BanksDATA> FindAllBanks()
        {
            List<BanksDATA> lstBank = new List<BanksDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {

                    string sql = " SELECT      BankId, BankName " +
                                 " FROM         dbo.Banks ";


                    // ToList gives an empty list, not null, when the table has no rows; on a query
                    // error the exception is rethrown below instead of returning the list.
                    lstBank = db.Query<BanksDATA>(sql, null).ToList();
                }
            }
            catch (Exception ex)
            {

                throw;
            }
            return lstBank;
        }

        #endregion
    }
}
