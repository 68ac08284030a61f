/*
 * Reads the ProductCodes table in two ways: a list query that includes OriginalProductCode and
 * takes a SQL tail from the caller, and a single-row lookup by ProductCode. Both methods swallow
 * failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Data.SqlClient;
using IxleMex.MODEL.DATA;
using System.Data;
using Dapper;

namespace IxleMex.MODEL.DA
{
    public class ProductCodesDA
    {
        string _ConSTR;
        public ProductCodesDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }
      
        public List<ProductCodesDATA> FindAllProductCodes(string Criteria)
        {
            List<ProductCodesDATA> Result = new List<ProductCodesDATA>();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {


                    // Criteria is appended after the table name unchanged. On any error, the list
                    // created above is returned empty.
                    string QueryText = @" SELECT     ProductCodeId, AnbarId, ProductId, ProductCode, OriginalProductCode  FROM dbo.ProductCodes " + Criteria;

                    Result = cn.Query<ProductCodesDATA>(QueryText, commandType: CommandType.Text, buffered: true).ToList();
                }
            }
            catch (Exception ex)
            {

            }
            return Result;
        }
        public ProductCodeDATA GetByCodeByDapper(string ProductCode)
        {
            // This placeholder survives only when the query throws. So a failure returns an empty
            // ProductCodeDATA, while a code with no row returns null from FirstOrDefault, and
            // callers must check for both.
            ProductCodeDATA R = new ProductCodeDATA();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {


                    string QueryText = @"SELECT ProductCodeId, AnbarId, ProductId, ProductCode  From ProductCodes  where ProductCode=@ProductCode ";

                    R = cn.Query<ProductCodeDATA>(QueryText, new { ProductCode }, commandType: CommandType.Text, buffered: true).FirstOrDefault();


                }
            }
            catch (Exception ex)
            {

            }
            return R;
        }
    }
}
