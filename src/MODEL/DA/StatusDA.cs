/*
 * Loads the whole Status lookup table through Dapper, using a connection opened and disposed on
 * each call.
 */
using IxleMex.MODEL.DATA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using Dapper;

namespace IxleMex.MODEL.DA
{
    public class StatusDA
    {
        private string _ConSTR;
        public StatusDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Returns every row with StatusId and StatusName. TOP (100) PERCENT neither limits nor
        /// sorts the rows, and with no ORDER BY the order is whatever the server returns; errors
        /// propagate.
        /// </summary>
        public List<StatusDATA> FindAllStatus()
        {
            List<StatusDATA> TheList = new List<StatusDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string query = " SELECT     TOP (100) PERCENT StatusId,StatusName " +
                                    " FROM         dbo.Status ";
                    TheList = db.Query<StatusDATA>(query,
                        null, commandType: CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return TheList;
        }
    }
}
