/*
 * Looks up one row of ProductCodes by its ProductCode value and maps it to ProductCodeDATA.
 */
using System;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Data.SqlClient;
using IxleMex.MODEL.DATA;
using System.Data;
using Dapper;

namespace IxleMex.MODEL.DA
{
    public class ProductCodeDA
    {
        string _ConSTR;
        public ProductCodeDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        public ProductCodeDATA GetByCodeByDapper(string ProductCode)
        {
            // This instance is never returned, because the query either overwrites it or throws.
            ProductCodeDATA R = new ProductCodeDATA();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {


                    string QueryText = @"SELECT ProductCodeId, AnbarId, ProductId, ProductCode  From ProductCodes  where ProductCode=@ProductCode ";

                    // FirstOrDefault returns the first matching row, or null when none exists.
                    // Connection and query errors are rethrown to the caller.
                    R = cn.Query<ProductCodeDATA>(QueryText, new { ProductCode }, commandType: CommandType.Text, buffered: true).FirstOrDefault();


                }
            }
            catch (Exception ex)
            {
               
                throw;
            }
            return R;
        }
    }
}
