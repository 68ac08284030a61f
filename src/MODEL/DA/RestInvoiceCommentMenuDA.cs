/*
 * Reads comment menu tabs from RestInvoiceCommentMenu in two shapes: filtered rows mapped to
 * RestInvoiceCommentMenuDTO, and the whole table mapped to RestInvoiceCommentMenuDATA. Both use
 * the same column list.
 */
using IxleMex.MODEL.DATA;
using IxleMex.MODEL.DTO;
using Dapper;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class RestInvoiceCommentMenuDA
    {
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public RestInvoiceCommentMenuDA()
        {
           
        }
        public List<RestInvoiceCommentMenuDTO> FindDTOByDapper(string Criteria)
        {
            List<RestInvoiceCommentMenuDTO> theList = new List<RestInvoiceCommentMenuDTO>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // ISNULL turns a NULL Shenaseh into 0 before mapping. Criteria follows the
                    // FROM clause directly, so it must be empty or a clause that can follow it,
                    // such as WHERE and ORDER BY.
                    string strSql = "SELECT  RestInvoiceCommentMenuId,TabName,TabOrder,IsActive, ISNULL(Shenaseh, 0) AS Shenaseh  FROM   dbo.RestInvoiceCommentMenu " + Criteria;
                    theList = db.Query<RestInvoiceCommentMenuDTO>(strSql).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return theList;
        }
        public List<RestInvoiceCommentMenuDATA> FindAllRestInvoiceCommentMenu()
        {
            List<RestInvoiceCommentMenuDATA> theList = new List<RestInvoiceCommentMenuDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // Unlike FindDTOByDapper, this method discards any error and returns the empty
                    // list, so a failed query looks the same as an empty table.
                    string strSql = "SELECT  RestInvoiceCommentMenuId,TabName,TabOrder,IsActive, ISNULL(Shenaseh, 0) AS Shenaseh  FROM   dbo.RestInvoiceCommentMenu ";
                    theList = db.Query<RestInvoiceCommentMenuDATA>(strSql).ToList();
                }
            }
            catch (Exception ex)
            {
            }
            return theList;
        }

       

    }
}
