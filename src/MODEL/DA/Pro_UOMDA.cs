/*
 * Looks up product unit-of-measure rows in Pro_UOM through Dapper. GetByCodeByDapper finds the
 * first row for a product code and then attaches that row's unit record, fetched through UOMDA.
 * FindAllPro_UOM returns the whole table, including the price and discount columns that the single
 * lookup does not select.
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
    public class Pro_UOMDA
    {
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public Pro_UOMDA()
        {
           
        }
        public Pro_UOMDATA GetByCodeByDapper(string ProductCode)
        {
            UOMDA theUOMDA = new UOMDA();
          
            Pro_UOMDATA theData = new Pro_UOMDATA();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string strSql = "SELECT     Pro_UOMId,  ProductId, UOMId, ConvertionFactor ,SalePrice,ProductCode  FROM   dbo.Pro_UOM  where ProductCode=@ProductCode ";

                     // FirstOrDefault yields null when no row has this code. When several rows
                     // match, only the first, in server order, is kept.
                     theData = db.Query<Pro_UOMDATA>(strSql, new { ProductCode = ProductCode }, null, true, null, CommandType.Text).FirstOrDefault(); }
            }
            catch (Exception ex)
            {
                throw;
            }

            // This second try block stands apart so that a failing unit lookup leaves the row
            // without TheUOM instead of failing the whole call. When the query found nothing,
            // reading UOMId on null ends in the empty catch and the method returns null.
            try
            {
                // A UOMId of 0 or less skips the lookup and leaves TheUOM unset.
                if (theData.UOMId > 0)
                {
                    theData.TheUOM = theUOMDA.GetByIdByDapper(theData.UOMId);
                }
            }
            catch (Exception ex)
            {
            }


            return theData;
            
        }

        public List<Pro_UOMDATA> FindAllPro_UOM()
        {
            List<Pro_UOMDATA> theList = new List<Pro_UOMDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string strSql = " SELECT     TOP (100) PERCENT Pro_UOMId, ProductId , UOMId , ConvertionFactor , SalePrice, ProductCode, MasrafkonandehPrice,   PercentDiscount  FROM         dbo.Pro_UOM ";
                    theList = db.Query<Pro_UOMDATA>(strSql).ToList();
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
