/*
 * Loads product menu tabs from dbo.PPC_ProductMenu as ProductMenuDTO objects, filtered or ordered
 * by a SQL fragment that the caller supplies.
 */
using Dapper;
using IxleMex.MODEL.DATA;
using IxleMex.MODEL.DTO;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class ProductMenuDA
    {
        string _ConSTR;
        public ProductMenuDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        //-----------------------------
        public List<ProductMenuDTO> FindDTOByDapper(string Criteria)
        {
            List<ProductMenuDTO> TitleItemsRetrived = new List<ProductMenuDTO>();
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // The key is aliased to ProductMenuId so that Dapper maps it onto the DTO by
                    // name, and a null Shenaseh comes back as 0. Criteria follows the table name
                    // directly.
                    string q = "SELECT  PPC_ProductMenuId as ProductMenuId ,TabName,TabOrder,IsActive, ISNULL(Shenaseh, 0) AS Shenaseh " +
                    " FROM   dbo.PPC_ProductMenu " + Criteria;
                    TitleItemsRetrived = cnn.Query<ProductMenuDTO>(q, null, null, true, null, CommandType.Text).ToList();
                }
            }
            catch (Exception myException)
            {
                // Errors are rethrown, so an empty list means no tab matched.
                throw;
            }
            return TitleItemsRetrived;
        }
    }
}
