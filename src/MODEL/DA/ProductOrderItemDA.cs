/*
 * Inserts one order line into ProductOrderItem, copying each field of the given data object into
 * the column of the same name. ProductOrderDA later sums the Maliat and Avarez stored here onto
 * the order header.
 */
using Dapper;
using IxleMex.MODEL.DATA;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace IxleMex.MODEL.DA
{
    public class ProductOrderItemDA
    {
        string _ConSTR;
        public ProductOrderItemDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        //------------------------------------
        public void InsertByDapper(ProductOrderItemDATA ProductOrderItem_Data)
        {
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // The values are stored exactly as given. SubTotalPrice, DiscountValue,
                    // Maliat, Avarez and TotalPrice are not computed here, so the caller must fill
                    // them consistently before the insert.
                    string q = " Insert Into ProductOrderItem  (ProductOrderId,AnbarId,ProductId,ProductCode,ProductFanniCode,Few, BaseUOMId,UOMId,FewInUOM,Price,SubTotalPrice,DiscountPercent,DiscountValue, Maliat,Avarez,TotalPrice,Description,FewBox) " +
                          "  values  (@ProductOrderId,@AnbarId,@ProductId,@ProductCode,@ProductFanniCode,@Few, @BaseUOMId,@UOMId,@FewInUOM,@Price,@SubTotalPrice,@DiscountPercent,@DiscountValue, @Maliat,@Avarez,@TotalPrice,@Description,@FewBox) ";
                    // Each parameter is matched by name to a property of this anonymous object. A
                    // new column must be added to the column list, to the values list and to this
                    // object.
                    cnn.Execute(q, new
                         {
                             ProductOrderItem_Data.ProductOrderId,
                             ProductOrderItem_Data.AnbarId,
                             ProductOrderItem_Data.ProductId,
                             ProductOrderItem_Data.ProductCode,
                             ProductOrderItem_Data.ProductFanniCode,
                             ProductOrderItem_Data.Few,
                             ProductOrderItem_Data.BaseUOMId,
                             ProductOrderItem_Data.UOMId,
                             ProductOrderItem_Data.FewInUOM,
                             ProductOrderItem_Data.Price,
                             ProductOrderItem_Data.SubTotalPrice,
                             ProductOrderItem_Data.DiscountPercent,
                             ProductOrderItem_Data.DiscountValue,
                             ProductOrderItem_Data.Maliat,
                             ProductOrderItem_Data.Avarez,
                             ProductOrderItem_Data.TotalPrice,
                             ProductOrderItem_Data.Description,
                             ProductOrderItem_Data.FewBox
                         });
                }
            }
            catch (Exception myException)
            {
                // Errors are rethrown, so a failed insert reaches the caller.
                throw;
            }
        }
    }
}
