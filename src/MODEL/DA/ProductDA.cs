/*
 * Reads products from dbo.Product for lookup, listing and pricing. The single-row lookups work by
 * AnbarId and code, by ProductId, by ProductCode or by ProductFanniCode. They return null on no
 * match or on a query error; otherwise they make a second call through UOMDA to fill TheUOM from
 * the row's UOMId. The list queries take a SQL tail from the caller, FindAllProduct fetches the
 * Picture column only when the LoadProductPicture setting is on, and GetProductPictureById fetches
 * that column alone. Several queries compute SalePriceAfterDiscount in SQL from the sale price and
 * either a percentage or a fixed discount.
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
    public class ProductDA
    {
        string _ConSTR;
        /// <summary>
        /// Set once from the LoadProductPicture app setting, it decides whether FindAllProduct
        /// pulls the Picture data for every row.
        /// </summary>
        private bool LoadProductPicture;

        public ProductDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
           try
            {
                // Convert.ToBoolean turns a missing key (null) into false and accepts true or
                // false in any letter case. Any other text throws FormatException and falls
                // through to false below.
                LoadProductPicture = Convert.ToBoolean(ConfigurationManager.AppSettings["LoadProductPicture"]);
            }
            catch (Exception)
            {
                LoadProductPicture =false;
            }
        }
        public ProductData GetProductByCodeInAnbar(int AnbarId, string ProductCode)
        {
            // A new UOMDA is created on each call and used only after the product row has been
            // read.
            UOMDA UomRep = new UOMDA();
            ProductData R = new ProductData();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {


                    // SalePriceAfterDiscount uses the percentage when ForceDiscountByValue is null
                    // or 0: SalePrice 200000 with PercentDiscount 10 gives 200000 - 20000 =
                    // 180000. Otherwise DiscountValue is subtracted, so 200000 - 15000 gives
                    // 185000. A null SalePrice, PercentDiscount or DiscountValue counts as 0.
                    string QueryText = @"SELECT    AnbarId,  ProductId,  ProductCode, ProductName, AvePurchasePrice, PurchasePrice, SalePrice, LastSalePrice,IsActive, ISNULL(dbo.Product.Model, '') AS Model, UOMId, PlaceId, KitchenId,  P_Country, Description, myTimeStamp , PercentDiscount ,Include_MaliatAvarez , Maliat, Avarez ,WeightUnit ,  CASE WHEN ISNULL(dbo.Product.ForceDiscountByValue, 0)= 0 THEN ISNULL(dbo.Product.SalePrice, 0)  - ISNULL(dbo.Product.SalePrice, 0) * ISNULL(dbo.Product.PercentDiscount, 0) / 100 ELSE  ISNULL(dbo.Product.SalePrice, 0) - ISNULL(dbo.Product.DiscountValue, 0) END AS SalePriceAfterDiscount,  dbo.Product.ForceDiscountByValue,dbo.Product.DiscountValue  FROM         dbo.Product  where (AnbarId=@AnbarId) AND (ProductCode=@ProductCode)";

                    R = cn.Query<ProductData>(QueryText, new { AnbarId, ProductCode }, commandType: CommandType.Text, buffered: true).FirstOrDefault();


                }
            }
            catch (Exception ex)
            {
                // A failure is reported the same way as no match: the method returns null.
                R = null;
            }
            if (R == null) return null;
      
             // The unit lookup runs outside the try, so anything it throws reaches the caller even
             // though the product read succeeded.
             R.TheUOM = UomRep.GetByIdByDapper(R.UOMId);
            return R;
        }
        /// <summary>
        /// Criteria is appended after FROM dbo.Product unchanged, so it must be empty or begin with
        /// a clause such as WHERE or ORDER BY. Errors are rethrown.
        /// </summary>
        public List<ProductData> FindAllProduct(string Criteria)
        {
            List<ProductData> Result = new List<ProductData>();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {
                    // Both branches select the same columns. The second returns NULL As Picture,
                    // so the Picture property is still mapped but stays null and no image data is
                    // transferred.
                    if (LoadProductPicture)
                    {
                        string QueryText = @"SELECT  ProductId,   AnbarId,ProductSubGroupId,UOMId, ProductCode, ProductName, AvePurchasePrice, PurchasePrice, SalePrice, IsActive, ISNULL(dbo.Product.Model, '') AS Model, P_Country, Description,  KitchenId,   PlaceId , Personeli, Include_MaliatAvarez , Maliat, Avarez ,PercentDiscount,HasOtherKitchen,OtherKitchenId,DiscountValue ,  ForceDiscountByValue, CASE WHEN ISNULL(dbo.Product.ForceDiscountByValue, 0)= 0 THEN ISNULL(dbo.Product.SalePrice, 0)  - ISNULL(dbo.Product.SalePrice, 0) * ISNULL(dbo.Product.PercentDiscount, 0) / 100 ELSE  ISNULL(dbo.Product.SalePrice, 0) - ISNULL(dbo.Product.DiscountValue, 0) END AS SalePriceAfterDiscount,  dbo.Product.MasrafkonandehPrice, dbo.Product.LastSalePrice, dbo.Product.PhiTamamShodehAfterMaliatAvarez, dbo.Product.Vazn,  dbo.Product.Picture  FROM         dbo.Product " + Criteria;

                        Result = cn.Query<ProductData>(QueryText, commandType: CommandType.Text, buffered: true).ToList();
                    }else
                    {
                        string QueryText = @"SELECT  ProductId,   AnbarId,ProductSubGroupId,UOMId, ProductCode, ProductName, AvePurchasePrice, PurchasePrice, SalePrice, IsActive, ISNULL(dbo.Product.Model, '') AS Model, P_Country, Description,  KitchenId,   PlaceId , Personeli, Include_MaliatAvarez , Maliat, Avarez ,PercentDiscount,HasOtherKitchen,OtherKitchenId,DiscountValue ,  ForceDiscountByValue, CASE WHEN ISNULL(dbo.Product.ForceDiscountByValue, 0)= 0 THEN ISNULL(dbo.Product.SalePrice, 0)  - ISNULL(dbo.Product.SalePrice, 0) * ISNULL(dbo.Product.PercentDiscount, 0) / 100 ELSE  ISNULL(dbo.Product.SalePrice, 0) - ISNULL(dbo.Product.DiscountValue, 0) END AS SalePriceAfterDiscount,  dbo.Product.MasrafkonandehPrice, dbo.Product.LastSalePrice, dbo.Product.PhiTamamShodehAfterMaliatAvarez, dbo.Product.Vazn,  NULL As Picture  FROM         dbo.Product " + Criteria;

                        Result = cn.Query<ProductData>(QueryText, commandType: CommandType.Text, buffered: true).ToList();


                    }
                }
            }
            catch (Exception ex)
            {

                throw;
            }
            return Result;
        }
        /// <summary>
        /// Returns the stored SalePrice with no discount applied.
        /// </summary>
        public decimal GetSalePriceByDapper(int ProductId)
        {
            decimal R;
            R = 0;
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {


                    string QueryText = @"SELECT     SalePrice     FROM  dbo.Product     WHERE  (ProductId = @ProductId) ";

                    // QuerySingleOrDefault yields 0 when no product has this ProductId and throws
                    // when more than one row matches. Exceptions are rethrown.
                    R = cn.QuerySingleOrDefault<decimal>(QueryText,new {ProductId } , commandType: CommandType.Text);


                }
            }
            catch (Exception ex)
            {
                
                throw;
            }
            return R;
        }
        /// <summary>
        /// Uses the same columns and discount calculation as GetProductByCodeInAnbar, keyed only by
        /// ProductId. It returns null on no row or on error; otherwise it fills TheUOM.
        /// </summary>
        public ProductData GetByIdByDapper(int ProductId)
        {
            UOMDA UomRep = new UOMDA();
            ProductData R = new ProductData();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {


                    string QueryText = @"SELECT     AnbarId, ProductId, ProductCode, ProductName, AvePurchasePrice, PurchasePrice, SalePrice, LastSalePrice,IsActive, ISNULL(dbo.Product.Model, '') AS Model, UOMId, PlaceId, KitchenId,  P_Country, Description, myTimeStamp , PercentDiscount ,Include_MaliatAvarez , Maliat, Avarez ,WeightUnit ,  CASE WHEN ISNULL(dbo.Product.ForceDiscountByValue, 0)= 0 THEN ISNULL(dbo.Product.SalePrice, 0)  - ISNULL(dbo.Product.SalePrice, 0) * ISNULL(dbo.Product.PercentDiscount, 0) / 100 ELSE  ISNULL(dbo.Product.SalePrice, 0) - ISNULL(dbo.Product.DiscountValue, 0) END AS SalePriceAfterDiscount,  dbo.Product.ForceDiscountByValue,dbo.Product.DiscountValue  FROM         dbo.Product  where ProductId=@ProductId";

                    R = cn.Query<ProductData>(QueryText, new { ProductId }, commandType: CommandType.Text, buffered: true).FirstOrDefault();


                }
            }
            catch (Exception ex)
            {
                R = null;
            }
            if (R == null) return null;

            R.TheUOM = UomRep.GetByIdByDapper(R.UOMId);
            return R;
        }
        public ProductData GetByCodeByDapper(string ProductCode)
        {
            UOMDA UomRep = new UOMDA();
            ProductData R = new ProductData();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {


                    // The INNER JOIN to dbo.UOM drops any product whose UOMId has no UOM row, so
                    // such a code returns null. ISNULL turns missing codes into empty strings, and
                    // BaseUOMName comes from the joined unit. No SalePriceAfterDiscount is
                    // computed here.
                    string QueryText = @"SELECT     dbo.Product.AnbarId, dbo.Product.ProductId, ISNULL(dbo.Product.ProductCode, '') AS ProductCode,  ISNULL(dbo.Product.ProductFanniCode, '') AS ProductFanniCode,dbo.Product.ProductName, dbo.Product.AvePurchasePrice,  dbo.Product.PurchasePrice, dbo.Product.SalePrice, dbo.Product.LastSalePrice, dbo.Product.IsActive, dbo.Product.Model,  dbo.Product.UOMId, dbo.Product.PlaceId, dbo.Product.KitchenId,   dbo.Product.P_Country, dbo.Product.Description, dbo.Product.myTimeStamp , dbo.Product.PercentDiscount ,dbo.Product.Include_MaliatAvarez ,  dbo.Product.Maliat, dbo.Product.Avarez,dbo.UOM.UOMName AS BaseUOMName  FROM         dbo.Product INNER JOIN   dbo.UOM ON dbo.Product.UOMId = dbo.UOM.UOMId  where dbo.Product.ProductCode=@ProductCode ";

                    // When several products share the code, only the first row returned is used.
                    // The query has no ORDER BY, so this code does not fix which row comes first.
                    R = cn.Query<ProductData>(QueryText, new {  ProductCode }, commandType: CommandType.Text, buffered: true).FirstOrDefault();


                }
            }
            catch (Exception ex)
            {
                R = null;
            }
            if (R == null) return null;

            R.TheUOM = UomRep.GetByIdByDapper(R.UOMId);
            return R;
        }
        /// <summary>
        /// Same query and null handling as GetByCodeByDapper, but matched on ProductFanniCode
        /// instead of ProductCode.
        /// </summary>
        public ProductData GetByFanniCodeByDapper(string ProductFanniCode)
        {
            UOMDA UomRep = new UOMDA();
            ProductData R = new ProductData();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {


                    string QueryText = @"SELECT     dbo.Product.AnbarId, dbo.Product.ProductId, ISNULL(dbo.Product.ProductCode, '') AS ProductCode,  ISNULL(dbo.Product.ProductFanniCode, '') AS ProductFanniCode,dbo.Product.ProductName, dbo.Product.AvePurchasePrice,  dbo.Product.PurchasePrice, dbo.Product.SalePrice, dbo.Product.LastSalePrice, dbo.Product.IsActive, dbo.Product.Model,  dbo.Product.UOMId, dbo.Product.PlaceId, dbo.Product.KitchenId,   dbo.Product.P_Country, dbo.Product.Description, dbo.Product.myTimeStamp , dbo.Product.PercentDiscount ,dbo.Product.Include_MaliatAvarez ,  dbo.Product.Maliat, dbo.Product.Avarez,dbo.UOM.UOMName AS BaseUOMName  FROM         dbo.Product INNER JOIN   dbo.UOM ON dbo.Product.UOMId = dbo.UOM.UOMId  where dbo.Product.ProductFanniCode=@ProductFanniCode ";

                    R = cn.Query<ProductData>(QueryText, new { ProductFanniCode }, commandType: CommandType.Text, buffered: true).FirstOrDefault();


                }
            }
            catch (Exception ex)
            {
                R = null;
            }
            if (R == null) return null;

            R.TheUOM = UomRep.GetByIdByDapper(R.UOMId);
            return R;
        }
        public List<ProductData> GetmyProductListByPartioalNameByDapper(string Criteria)
        {
            List<ProductData> Result = new List<ProductData>();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {

                    // Returns one row per product and Anbar pair from Product_Anbar, carrying that
                    // pair's Exist value and the AnbarName. Criteria follows the joins, so it can
                    // filter on any of the three tables by their dbo names.
                    string QueryText = @"SELECT     dbo.Product_Anbar.AnbarId, dbo.Product_Anbar.ProductId,  ISNULL(dbo.Product.ProductFanniCode, '') AS ProductFanniCode,  ISNULL(dbo.Product.ProductCode, '') AS ProductCode, dbo.Product.ProductName,  dbo.Anbar.AnbarName, dbo.Product.SalePrice, dbo.Product_Anbar.Exist,ISNULL(dbo.Product.Model, '') AS Model  FROM         dbo.Product INNER JOIN  dbo.Product_Anbar ON dbo.Product.ProductId = dbo.Product_Anbar.ProductId INNER JOIN  dbo.Anbar ON dbo.Product_Anbar.AnbarId = dbo.Anbar.AnbarId  " + Criteria;

                    Result = cn.Query<ProductData>(QueryText, commandType: CommandType.Text, buffered: true).ToList();


                }
            }
            catch (Exception ex)
            {
                // When nothing matches, an empty list is returned, but a failed query returns
                // null, so callers must test for null before iterating.
                Result = null;
            }
          
            return Result;
        }
        public List<ProductData> GetmyProductListByPartioalNameForAnbargardaniByDapper(string Criteria)
        {
            List<ProductData> Result = new List<ProductData>();
            try
            {
                using (IDbConnection cn = new SqlConnection(_ConSTR))
                {

                    // Selects the same columns as the method above in another order. Dapper maps
                    // by column name, so the ProductData objects are filled the same way.
                    string QueryText = @"SELECT     dbo.Product_Anbar.AnbarId, dbo.Product_Anbar.ProductId,  dbo.Anbar.AnbarName, ISNULL(dbo.Product.ProductFanniCode, '') AS ProductFanniCode,  ISNULL(dbo.Product.ProductCode, '') AS ProductCode, dbo.Product.ProductName,  dbo.Product.SalePrice, dbo.Product_Anbar.Exist,ISNULL(dbo.Product.Model, '') AS Model  FROM         dbo.Product INNER JOIN  dbo.Product_Anbar ON dbo.Product.ProductId = dbo.Product_Anbar.ProductId INNER JOIN  dbo.Anbar ON dbo.Product_Anbar.AnbarId = dbo.Anbar.AnbarId " + Criteria;

                    Result = cn.Query<ProductData>(QueryText, commandType: CommandType.Text, buffered: true).ToList();


                }
            }
            catch (Exception ex)
            {
                Result = null;
            }

            return Result;
        }
        /// <summary>
        /// Reads the Picture column with plain ADO.NET rather than Dapper and returns the bytes. It
        /// returns null when the value is DBNull, when no row exists or when anything fails.
        /// </summary>
        public byte[] GetProductPictureById(int Product_Id)
        {
            byte[] R = null;
            using (SqlConnection cn = new SqlConnection(_ConSTR))
            {


                using (SqlCommand com = new SqlCommand())
                {
                    com.Connection = cn;
                    com.CommandType = System.Data.CommandType.Text;
                    com.CommandText = @"SELECT  Picture  FROM         dbo.Product  where ProductId=@ProductId";
                    com.Parameters.Clear();
                    com.Parameters.AddWithValue("@ProductId", Product_Id);

                    try
                    {
                        cn.Open();
                        using (SqlDataReader reader = com.ExecuteReader())
                        {
                            try
                            {


                                // The result of Read is ignored. When no row matches, GetOrdinal
                                // still succeeds from the schema, but IsDBNull throws, and the
                                // inner catch turns that into null. Only the first row is read.
                                reader.Read();
                                int picindex = reader.GetOrdinal("Picture");
                                if (!reader.IsDBNull(picindex))
                                {
                                    R = (byte[])(reader[picindex]);
                                }
                            }
                            catch (Exception ex)
                            {
                                R = null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures in opening the connection or executing the command end here, so
                        // this method returns null instead of throwing for them.
                        R = null;
                    }
                }
            }

            return R;
        }
    }
}
