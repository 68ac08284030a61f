/*
 * Reads product main groups, as id and name pairs, from dbo.ProductMainGroup; the caller can
 * narrow or order the result with a raw SQL fragment.
 */
using Dapper;
using IxleMex.MODEL.DATA;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class ProductMainGroupDA
    {
        string _ConSTR;
        public ProductMainGroupDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        //***********************************************************
        public List<ProductMainGroupDATA> FindAllProductMainGroup(string Criteria)
        {
            List<ProductMainGroupDATA> TitleItemsRetrived = new List<ProductMainGroupDATA>();
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // Criteria is appended unchanged after the table name, so it must be empty or
                    // hold complete trailing clauses, such as WHERE or ORDER BY text.
                    string q = " SELECT     TOP (100) PERCENT ProductMainGroupId, ProductMainGroupName " +
                    "  FROM         dbo.ProductMainGroup " + Criteria;
                    TitleItemsRetrived = cnn.Query<ProductMainGroupDATA>(q, null, null, true, null, CommandType.Text).ToList();
                }
            }
            catch (Exception myException)
            {

                // Errors reach the caller unchanged, so an empty list means only that no rows
                // matched.
                throw;
            }

            return TitleItemsRetrived;
        }
    }
}
