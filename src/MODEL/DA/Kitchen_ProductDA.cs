/*
 * Looks up, through the Kitchen_Product link table, which other kitchens a product is also
 * assigned to.
 */
using System;
using System.Configuration;
using Dapper;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class Kitchen_ProductDA
    {
        private string  _ConSTR;
        public Kitchen_ProductDA()
        {
            _ConSTR= ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString; 
        }
      
        /// <summary>
        /// Returns the distinct KitchenIds linked to ProductId, leaving out ElseThisKitchenId. For
        /// example, a product in kitchens 1, 2 and 3, queried with 2, gives 1 and 3 in no
        /// guaranteed order. If there is no other kitchen the list is empty, and errors are
        /// rethrown.
        /// </summary>
        public List<int>  GetKitchenIdListForReprinting(int ProductId,int ElseThisKitchenId)
        {
            //جاهای دیگر که این محصول در انها هست بجه غیر موجودی
            var result = new List<int>();
            
            try
            {
                using (IDbConnection dapperConnection = new SqlConnection(_ConSTR))
                {
                    string cmdText = @"SELECT DISTINCT KitchenId 
 FROM         dbo.Kitchen_Product 
 WHERE     (KitchenId <> @KitchenId) AND (ProductId = @ProductId)";

                    result = dapperConnection.Query<int>(cmdText, new { KitchenId = ElseThisKitchenId, ProductId = ProductId }, null, true, null, CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            { throw; }
            return result;
        }



    }
}
