/*
 * Writes sales order headers and keeps each order's tax totals in step with its items.
 * InsertByDapper adds a header and returns its new identity. MaxOrderNumber asks a stored
 * procedure for the order number of an order type. UpdateProductOrderSumMaliatAvarezByDapper sums
 * Maliat and Avarez over the order's ProductOrderItem rows and writes the totals onto the header.
 * Those totals reflect only the items that exist when it is called, so it is meant to run after
 * the items are inserted.
 */
using Dapper;
using IxleMex.MODEL.DATA;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace IxleMex.MODEL.DA
{
    public class ProductOrderDA
    {
        string _ConSTR;
        public ProductOrderDA()
        {
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        public int InsertByDapper(ProductOrderDATA ProductOrder_Data)
        {
            int myNewTitleId = 0;
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    // The insert and the SCOPE_IDENTITY select run in one batch. Dapper binds the
                    // anonymous object's properties to parameters by name, so their order in the
                    // object does not matter.
                    string q = " Insert Into ProductOrder  (OrderNumber,OrderDate,OrderTime,OrderType,CustomerId,UserId,Description,VasetehId) "+
                          "  values  (@OrderNumber,@OrderDate,@OrderTime,@OrderType,@CustomerId,@UserId,@Description,@VasetehId) " +
                          "  select scope_identity() as ProductOrderId ";
                    myNewTitleId = cnn.QuerySingle<int>(q, new
                         {
                             ProductOrder_Data.OrderNumber,
                             ProductOrder_Data.OrderDate,
                             ProductOrder_Data.OrderTime,
                             ProductOrder_Data.CustomerId,
                             ProductOrder_Data.UserId,
                             ProductOrder_Data.OrderType,
                             ProductOrder_Data.Description,
                             ProductOrder_Data.VasetehId
                         }, null, null, CommandType.Text);
                }
            }
            catch (Exception myException)
            {
                // Any failure yields 0, so a return of 0 signals that no header was created.
                myNewTitleId = 0;
            }

            return myNewTitleId;
        }

        //**********************************************************
        public int MaxOrderNumber(char Order_Type)
        {
            // The result is the procedure's value, or 1 when it returns DBNull, whose ToString is
            // empty. If no result set comes back, ExecuteScalar returns null, and the exception
            // from ToString lands in the catch, giving 0. Any connection or procedure error also
            // gives 0.
            int MyMax = 0;
            using (SqlConnection cnn = new SqlConnection(_ConSTR))
            {
                using (SqlCommand theCommand = new SqlCommand())
                {
                    theCommand.Connection = cnn;
                    theCommand.CommandType = CommandType.StoredProcedure;
                    theCommand.CommandText = "RETURN_MAX_OrderNumber";
                    theCommand.Parameters.Clear();
                    theCommand.Parameters.AddWithValue("@OrderType", Order_Type);
                    try
                    {
                        cnn.Open();
                        Object theResult = theCommand.ExecuteScalar();
                        if (theResult.ToString() == "")
                        {
                            MyMax = 1;
                        }
                        else
                        {
                            MyMax = Convert.ToInt32(theResult);
                        }
                    }
                    catch (Exception ex)
                    {
                        MyMax = 0;
                    }
                }
            }
            return MyMax;
        }
        //=================================================
        private SumMaliatAvarezDATA GetSumMaliatAvarezByIdByDapper(int ProductOrderId)
        {
            // An aggregate without GROUP BY always yields one row, and ISNULL keeps both sums at 0
            // for an order with no items. For example, items with Maliat 90 and 10 and Avarez 30
            // and 0 give SumMaliat 100 and SumAvarez 30.
            SumMaliatAvarezDATA SumMaliatAvarez = new SumMaliatAvarezDATA();
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    string q = "SELECT    ISNULL(SUM(Maliat), 0) AS SumMaliat, ISNULL(SUM(Avarez), 0) AS SumAvarez " +
                    " FROM dbo.ProductOrderItem " +
                    " WHERE (ProductOrderId = @ProductOrderId) ";
                    SumMaliatAvarez = cnn.Query<SumMaliatAvarezDATA>(q, new { ProductOrderId }, null, true, null, CommandType.Text).FirstOrDefault();
                }
            }
            catch (Exception myException)
            {
                throw;
            }
            return SumMaliatAvarez;
        }
        //---------------------------------------------
        public void UpdateProductOrderSumMaliatAvarezByDapper(int ProductOrderId)
        {
            // The sums are read on their own connection before the update opens another, so the
            // read and the write are separate steps, not one transaction.
            SumMaliatAvarezDATA SumMaliatAvarez = GetSumMaliatAvarezByIdByDapper(ProductOrderId);
            try
            {
                using (IDbConnection cnn = new SqlConnection(_ConSTR))
                {
                    string q = "update ProductOrder set SumMaliat=@SumMaliat,SumAvarez=@SumAvarez " +
                    " where ProductOrderId=@ProductOrderId";
                    // An unknown ProductOrderId updates no row and raises no error.
                    cnn.Execute(q, new { SumMaliatAvarez.SumMaliat, SumMaliatAvarez.SumAvarez, ProductOrderId });
                }
            }
            catch (Exception myException)
            {
                throw;
            }
        }

    }
}
