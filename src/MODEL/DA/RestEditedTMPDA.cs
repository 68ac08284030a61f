/*
 * Writes and clears rows of RestEditedTMP, which hold per-invoice line items with product,
 * quantity, table, customer, user and kitchen details. InsertByDapper adds one row per call, and
 * DeleteByDapper removes every row of an invoice. Both open a fresh connection and rethrow any
 * database error.
 */
using IxleMex.MODEL.DATA;
using Dapper;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace IxleMex.MODEL.DA
{
    public class RestEditedTMPDA
    {
        /// <summary>
        /// The connection string is read once per instance from the MyConstring entry. If that
        /// entry is absent, the indexer yields null and constructing the class throws.
        /// </summary>
        string _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        public RestEditedTMPDA()
        {
            
        }
        /// <summary>
        /// myData is used as given. A null myData throws NullReferenceException while the parameter
        /// object is built inside the try, and that exception is rethrown.
        /// </summary>
        public void InsertByDapper(RestEditedTMPDATA myData)
        {


            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // The column list and the values list follow the same order, and each @name
                    // must match a property of the anonymous object below. Dapper binds by name,
                    // so adding a column means editing all three places.
                    string strSql = "Insert Into RestEditedTMP  (SpeedInvoiceId,TitleId,TitleName,ProductId,ProductName,Few,Description, " +
                        "LocationName,FewGuest,StartDate,StartTime,CustomerName,UserName,ItemDescription, " +
                        "DeskNumber,PlaceId,Outer_Order,KitchenId)   values     (@SpeedInvoiceId,@TitleId,@TitleName,@ProductId,@ProductName,@Few,@Description, " +
                        "@LocationName,@FewGuest,@StartDate,@StartTime,@CustomerName,@UserName,@ItemDescription, " +
                        "@DeskNumber,@PlaceId,@Outer_Order,@KitchenId) ";

                    db.Execute(strSql, new
                    {
                        SpeedInvoiceId = myData.SpeedInvoiceId,
                        TitleId = myData.TitleId,
                        TitleName = myData.TitleName,
                        ProductId = myData.ProductId,
                        ProductName = myData.ProductName,
                        Few = myData.Few,
                        Description = myData.Description,

                        LocationName = myData.LocationName,
                        FewGuest = myData.FewGuest,
                        StartDate = myData.StartDate,
                        StartTime = myData.StartTime,
                        CustomerName = myData.CustomerName,
                        UserName = myData.UserName,
                        ItemDescription = myData.ItemDescription,

                        DeskNumber = myData.DeskNumber,
                        PlaceId = myData.PlaceId,
                        Outer_Order = myData.Outer_Order,
                        KitchenId = myData.KitchenId,


                    });
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }
        /// <summary>
        /// Deletes all rows with this SpeedInvoiceId, not a single item. An id with no rows affects
        /// nothing and raises no error.
        /// </summary>
        public void DeleteByDapper(int SpeedInvoiceId)
        {
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string strSql = "Delete From RestEditedTMP  Where (SpeedInvoiceId=@SpeedInvoiceId)";
                    db.Execute(strSql, new
                    {
                        SpeedInvoiceId = SpeedInvoiceId

                    });
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }
    }
}
