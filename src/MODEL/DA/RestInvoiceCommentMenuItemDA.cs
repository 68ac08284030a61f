/*
 * Reads comment menu buttons from RestInvoiceCommentMenuItem, joined to both their menu tab and
 * their comment. FindDTOByDapper takes a filter built by the caller and maps rows to
 * RestInvoiceCommentMenuItemDTO. FindAllRestInvoiceCommentMenuItem runs the same join without a
 * filter and maps rows to RestInvoiceCommentMenuItemDATA. Both rethrow database errors.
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
    public class RestInvoiceCommentMenuItemDA
    {
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public RestInvoiceCommentMenuItemDA()
        {
           
        }
        public List<RestInvoiceCommentMenuItemDTO> FindDTOByDapper(string Criteria)
        {
            List<RestInvoiceCommentMenuItemDTO> theList = new List<RestInvoiceCommentMenuItemDTO>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // Only item columns are selected. The joins serve to drop items whose menu or
                    // comment row is missing, because INNER JOIN keeps only rows matched in all
                    // three tables. Criteria is appended after the last join, so it can filter on
                    // any of the three tables. It must use qualified names, such as " WHERE
                    // dbo.RestInvoiceCommentMenu.IsActive = 1", because IsActive exists in both
                    // the menu and the item table.
                    string strSql = "SELECT     dbo.RestInvoiceCommentMenuItem.RestInvoiceCommentMenuItemId, dbo.RestInvoiceCommentMenuItem.RestInvoiceCommentMenuId, " +
                        "            dbo.RestInvoiceCommentMenuItem.ButtonNo, dbo.RestInvoiceCommentMenuItem.RestInvoiceCommentId, " +
                        "             dbo.RestInvoiceCommentMenuItem.CommentMinName, dbo.RestInvoiceCommentMenuItem.IsActive  " +
                        "  FROM         dbo.RestInvoiceCommentMenuItem INNER JOIN            dbo.RestInvoiceCommentMenu ON " +
                        "             dbo.RestInvoiceCommentMenuItem.RestInvoiceCommentMenuId = dbo.RestInvoiceCommentMenu.RestInvoiceCommentMenuId INNER JOIN " +
                        "            dbo.RestInvoiceComment ON dbo.RestInvoiceCommentMenuItem.RestInvoiceCommentId = dbo.RestInvoiceComment.RestInvoiceCommentId " + Criteria;
                    // Dapper maps columns to DTO properties by name, so a selected column is
                    // filled only if its name matches a property.
                    theList = db.Query<RestInvoiceCommentMenuItemDTO>(strSql).ToList();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return theList;
        }


       

       
        public List<RestInvoiceCommentMenuItemDATA> FindAllRestInvoiceCommentMenuItem()
        {
            List<RestInvoiceCommentMenuItemDATA> theList = new List<RestInvoiceCommentMenuItemDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // This text repeats the FindDTOByDapper query without Criteria, so the two
                    // queries must be edited together to keep returning the same rows.
                    string strSql = "SELECT     dbo.RestInvoiceCommentMenuItem.RestInvoiceCommentMenuItemId, dbo.RestInvoiceCommentMenuItem.RestInvoiceCommentMenuId, " +
                        "            dbo.RestInvoiceCommentMenuItem.ButtonNo, dbo.RestInvoiceCommentMenuItem.RestInvoiceCommentId, " +
                        "             dbo.RestInvoiceCommentMenuItem.CommentMinName, dbo.RestInvoiceCommentMenuItem.IsActive  " +
                        "  FROM         dbo.RestInvoiceCommentMenuItem INNER JOIN            dbo.RestInvoiceCommentMenu ON " +
                        "             dbo.RestInvoiceCommentMenuItem.RestInvoiceCommentMenuId = dbo.RestInvoiceCommentMenu.RestInvoiceCommentMenuId INNER JOIN " +
                        "            dbo.RestInvoiceComment ON dbo.RestInvoiceCommentMenuItem.RestInvoiceCommentId = dbo.RestInvoiceComment.RestInvoiceCommentId ";
                    theList = db.Query<RestInvoiceCommentMenuItemDATA>(strSql).ToList();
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
