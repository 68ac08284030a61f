/*
 * Reads product subgroups, with the id of their parent main group, from dbo.ProductSubGroup,
 * narrowed by a raw SQL fragment that the caller supplies.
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
    public class ProductSubGroupDA
    {
        string _ConSTR;
        public ProductSubGroupDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        //***********************************************************
        public List<ProductSubGroupDATA> FindAllProductSubGroup(string Criteria)
        {
            List<ProductSubGroupDATA> TitleItemsRetrived = new List<ProductSubGroupDATA>();
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // Criteria follows the table name directly, so it must be empty or hold whole
                    // trailing clauses. For example, WHERE ProductMainGroupId = 3 lists the
                    // subgroups of one main group.
                    string q = " SELECT     TOP (100) PERCENT ProductMainGroupId, ProductSubGroupId , ProductSubGroupName " +
                    "  FROM         dbo.ProductSubGroup " + Criteria;
                    TitleItemsRetrived = cnn.Query<ProductSubGroupDATA>(q, null, null, true, null, CommandType.Text).ToList();
                }
            }
            catch (Exception myException)
            {

            }

            // Errors are caught without a rethrow, so an empty list can mean either no match or a
            // failed query.
            return TitleItemsRetrived;
        }
    }
}
