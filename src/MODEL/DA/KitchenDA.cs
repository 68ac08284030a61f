/*
 * Reads kitchen records through Dapper, either one kitchen with its print settings by id or the id
 * and name of every kitchen.
 */
using System;
using System.Configuration;
using Dapper;
using IxleMex.MODEL.DATA;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class KitchenDA
    {
        private string  _ConSTR;
        public KitchenDA()
        {
            _ConSTR= ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString; 
        }
 
        /// <summary>
        /// Returns null when no kitchen has that id, because FirstOrDefault replaces the initial
        /// empty object. Query errors are rethrown to the caller.
        /// </summary>
        public KitchenDATA GetByIdByDapper(int KitchenId)
        {

            KitchenDATA  aKitchen = new KitchenDATA();
          
            try
            {
                using (IDbConnection dapperConnection = new SqlConnection(_ConSTR))
                {
                    string cmdText =
                       "select KitchenId, KitchenName, Description, PrinterName, PaperName, FewPrint, myTimeStamp , PrintOtherOrder, OrderPrint ,JustPrintInvoiceNumber " +
                       " from Kitchen " +
                       " where KitchenId=@KitchenId";

                    aKitchen = dapperConnection.Query<KitchenDATA>(cmdText, new { KitchenId=KitchenId }, null, true, null, CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
           aKitchen = null ;
                throw;
            }
            return aKitchen;

        }


        /// <summary>
        /// Selects only KitchenId and KitchenName, so other KitchenDATA properties keep their
        /// defaults. With no ORDER BY, rows come back in whatever order the server returns them,
        /// and an empty table gives an empty list.
        /// </summary>
        public List<KitchenDATA> FindAllKitchenByDapper()
        {
            var result = new List<KitchenDATA>();
            try
            {
                using (IDbConnection dapperConnection = new SqlConnection(_ConSTR))
                {
                    string cmdText = " SELECT     TOP (100) PERCENT KitchenId, KitchenName  FROM         dbo.Kitchen ";
                    result = dapperConnection.Query<KitchenDATA>(cmdText, null, null, true, null, CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            { throw; }

            return result;
        }




    }
}
