/*
 * Reads the UOM lookup table with Dapper, either in full or one row by id. Each call opens and
 * disposes its own connection, and SpeedInvoiceItemDA calls GetByIdByDapper once per invoice item.
 */
using IxleMex.MODEL.DATA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Dapper;

namespace IxleMex.MODEL.DA
{
    public class UOMDA
    {
        private string _ConSTR;
        public UOMDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// Returns all UOMId and UOMName rows in unspecified order, since the query has no ORDER
        /// BY; errors propagate.
        /// </summary>
        public List<UOMDATA> FindAllUOM()
        {
            List<UOMDATA> TheList = new List<UOMDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string query = " SELECT     TOP (100) PERCENT UOMId, UOMName " +
                                    " FROM         dbo.UOM ";
                    TheList = db.Query<UOMDATA>(query,
                        null, commandType: CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return TheList;
        }

        /// <summary>
        /// Returns the unit with the given id, or null from FirstOrDefault when no row matches, so
        /// the invoice item loader can end up with a null TheUOM.
        /// </summary>
        public UOMDATA GetByIdByDapper(int UOMId)
        {
            UOMDATA _UOMData = new UOMDATA();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string query = "select UOMId,UOMName from dbo.UOM where UOMId=@UOMId ";
                    _UOMData = db.Query<UOMDATA>(query,
                        new
                        {
                            @UOMId = UOMId,
                        }, commandType: CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                _UOMData = null;
                throw;
            }
            return _UOMData;
        }


    }
}
