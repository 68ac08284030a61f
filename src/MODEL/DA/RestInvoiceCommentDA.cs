/*
 * Returns every row of RestInvoiceComment with its text and PriceAddedValue through Dapper, using
 * one connection per call that is opened and then closed. Any database error is rethrown to the
 * caller.
 */
using IxleMex.MODEL.DATA;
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
    public class RestInvoiceCommentDA
    {
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public RestInvoiceCommentDA()
        {
           
        }
        public List<RestInvoiceCommentDATA> FindAllRestInvoiceComment()
        {
            List<RestInvoiceCommentDATA> theList = new List<RestInvoiceCommentDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // TOP (100) PERCENT without an ORDER BY returns all rows in an unspecified
                    // order, so callers that need a stable order must sort the list themselves.
                    string strSql = " SELECT     TOP (100) PERCENT RestInvoiceCommentId,RestInvoiceComment,PriceAddedValue  FROM         dbo.RestInvoiceComment ";
                    theList = db.Query<RestInvoiceCommentDATA>(strSql).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return theList;
        }


    }
}
