/*
 * Reads and writes the line items of a speed invoice in the SpeedInvoiceItem table. There are two
 * write paths. Insert, Delete(int, SqlCommand) and Update run on a command the caller supplies, so
 * they share whatever connection and transaction that command carries. The Dapper methods open and
 * dispose a connection of their own on each call. Update chains the command path: it deletes all
 * items of an invoice, then calls Insert for each item on the same command. The read methods
 * return the rows of one invoice, and two of them then attach product and unit objects through
 * ProductDA and UOMDA, one lookup per item.
 */
using IxleMex.MODEL.DATA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;
using Dapper;


namespace IxleMex.MODEL.DA
{
    public class SpeedInvoiceItemDA
    {
        /// <summary>
        /// Connection string read once when the object is constructed; every method that opens its
        /// own connection uses it.
        /// </summary>
        private string _ConSTR;
        public SpeedInvoiceItemDA()
        {
            // ConnectionStrings returns null for an unknown name, so a missing MyConstring entry
            // fails here with a NullReferenceException at construction.
            _ConSTR = ConfigurationManager.ConnectionStrings["MyConstring"].ConnectionString;
        }

        /// <summary>
        /// The caller must pass a command whose connection is already open; this method neither
        /// opens nor closes it, so several inserts can run under one caller-managed transaction.
        /// </summary>
        public void Insert(SpeedInvoiceItemDATA SpeedItemData, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = " Insert Into SpeedInvoiceItem " +
                                     " (SpeedInvoiceId, AnbarId, ProductId, ProductCode, " +
                                     "  BaseUOMId, UOMId, FewInUOM, Few, Price, TotalPrice, Description, PurchasePrice,  " +
                                     "  AvePurchasePrice, IsSaleWithDiscount, SubTotalPrice, DiscountPercent, DiscountValue, FirstTime, EndTime, KitchenId, OtherKitchen, Maliat, Avarez) " +
                                     " values " +
                                     " (@SpeedInvoiceId, @AnbarId, @ProductId, @ProductCode,@BaseUOMId, @UOMId, @FewInUOM, @Few, @Price, @TotalPrice, " +
                                     " @Description, @PurchasePrice, @AvePurchasePrice, @IsSaleWithDiscount, @SubTotalPrice, 	" +
                                     " @DiscountPercent, @DiscountValue, @FirstTime, @EndTime,  @KitchenId, @OtherKitchen, @Maliat, @Avarez)";
            // The same command is reused across calls, as Update does in its loop, so the
            // parameters of the previous statement would otherwise stay attached.
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@SpeedInvoiceId", SpeedItemData.SpeedInvoiceId);
            theCommand.Parameters.AddWithValue("@AnbarId", SpeedItemData.AnbarId);
            theCommand.Parameters.AddWithValue("@ProductId", SpeedItemData.ProductId);
            theCommand.Parameters.AddWithValue("@ProductCode", SpeedItemData.ProductCode);
            theCommand.Parameters.AddWithValue("@BaseUOMId", SpeedItemData.BaseUOMId);
            theCommand.Parameters.AddWithValue("@UOMId", SpeedItemData.UOMId);
            // Parameters bind by name, so adding @Few before @FewInUOM does not have to follow the
            // column order in the SQL text.
            theCommand.Parameters.AddWithValue("@Few", SpeedItemData.Few);
            theCommand.Parameters.AddWithValue("@FewInUOM", SpeedItemData.FewInUOM);
            theCommand.Parameters.AddWithValue("@Price", SpeedItemData.Price);
            theCommand.Parameters.AddWithValue("@TotalPrice", SpeedItemData.TotalPrice);
            theCommand.Parameters.AddWithValue("@Description", SpeedItemData.Description);
            theCommand.Parameters.AddWithValue("@PurchasePrice", SpeedItemData.PurchasePrice);
            theCommand.Parameters.AddWithValue("@AvePurchasePrice", SpeedItemData.AvePurchasePrice);
            theCommand.Parameters.AddWithValue("@IsSaleWithDiscount", SpeedItemData.IsSaleWithDiscount);
            // On this path the discount percent and value are fixed at zero, and SubTotalPrice
            // receives the same TotalPrice value.
            theCommand.Parameters.AddWithValue("@SubTotalPrice", SpeedItemData.TotalPrice);
            theCommand.Parameters.AddWithValue("@DiscountPercent", 0);
            theCommand.Parameters.AddWithValue("@DiscountValue", 0);
            // FirstTime and EndTime are not taken from the item; both columns are written as empty
            // strings.
            theCommand.Parameters.AddWithValue("@FirstTime", "");
            theCommand.Parameters.AddWithValue("@EndTime", "");
            theCommand.Parameters.AddWithValue("@KitchenId", SpeedItemData.KitchenId);
            theCommand.Parameters.AddWithValue("@OtherKitchen", SpeedItemData.OtherKitchen);
            theCommand.Parameters.AddWithValue("@Maliat", SpeedItemData.Maliat);
            theCommand.Parameters.AddWithValue("@Avarez", SpeedItemData.Avarez);
            theCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Builds an item row from the lighter Android payload and fills product code, units and
        /// purchase prices from the product record; if the product lookup returns null, the method
        /// returns without writing anything and without signalling it.
        /// </summary>
        public void InsertForAndroidByDapper(SpeedInvoiceItemAndroidDATA SpeedItemData)
        {
            ProductDA _ProductDA = new ProductDA();
            ProductData TheProduct = _ProductDA.GetByIdByDapper(SpeedItemData.ProductId);
            if (TheProduct == null)
                return;
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string query = " Insert Into SpeedInvoiceItem " +
                                     " (SpeedInvoiceId, AnbarId, ProductId, ProductCode, " +
                                     "  BaseUOMId, UOMId, FewInUOM, Few, Price, TotalPrice, Description, PurchasePrice,  " +
                                     "  AvePurchasePrice, IsSaleWithDiscount, SubTotalPrice, DiscountPercent, DiscountValue, FirstTime, EndTime, KitchenId, OtherKitchen, Maliat, Avarez) " +
                                     " values " +
                                     " (@SpeedInvoiceId, @AnbarId, @ProductId, @ProductCode,@BaseUOMId, @UOMId, @FewInUOM, @Few, @Price, @TotalPrice, " +
                                     " @Description, @PurchasePrice, @AvePurchasePrice, @IsSaleWithDiscount, @SubTotalPrice, 	" +
                                     " @DiscountPercent, @DiscountValue, @FirstTime, @EndTime,  @KitchenId, @OtherKitchen, @Maliat, @Avarez)";
                    // The @ prefixes are C# verbatim-identifier markers, so the anonymous
                    // properties are named SpeedInvoiceId and so on, and Dapper binds them to the
                    // matching @ parameters in the query.
                    db.Execute(query,
                        new
                        {
                            @SpeedInvoiceId = SpeedItemData.SpeedInvoiceId,
                            @AnbarId = SpeedItemData.AnbarId,
                            @ProductId = SpeedItemData.ProductId,
                            @ProductCode = TheProduct.ProductCode,
                            @BaseUOMId = TheProduct.UOMId,
                            @UOMId = TheProduct.UOMId,
                            @FewInUOM = 1,
                            @Few = SpeedItemData.Few,
                            @Price = SpeedItemData.Price,
                            @TotalPrice = SpeedItemData.Few * SpeedItemData.Price,
                            @Description = SpeedItemData.Description,
                            @PurchasePrice = TheProduct.PurchasePrice,
                            @AvePurchasePrice = TheProduct.AvePurchasePrice,
                            @IsSaleWithDiscount = false,
                            @SubTotalPrice = SpeedItemData.Few * SpeedItemData.Price,
                            @DiscountPercent = 0,
                            @DiscountValue = 0,
                            @FirstTime = "",
                            @EndTime = "",
                            @KitchenId = SpeedItemData.KitchenId,
                            @OtherKitchen = SpeedItemData.OtherKitchen,
                            @Maliat = SpeedItemData.Maliat,
                            @Avarez = SpeedItemData.Avarez
                        }, commandType: CommandType.Text);

                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the items of one invoice with TheProduct attached to each. The result is an
        /// empty list when the invoice has no items and null when the query fails.
        /// </summary>
        public List<SpeedInvoiceItemDATA> FillSpeedInvoiceListAndroidByDapper(int SpeedInvoiceId)
        {
            ProductDA _ProductDA = new ProductDA();
            List<SpeedInvoiceItemDATA> TheList = new List<SpeedInvoiceItemDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string query = " SELECT " +
                                 "  SpeedInvoiceItemId, SpeedInvoiceId, AnbarId, ProductId, ProductCode, BaseUOMId, UOMId, FewInUOM, Few, " +
                                 " Price, TotalPrice, Description, PurchasePrice, AvePurchasePrice, SubTotalPrice, DiscountPercent, DiscountValue, " +
                                 " FirstTime, EndTime, KitchenId, OtherKitchen, Maliat, Avarez " +
                                 " FROM   dbo.SpeedInvoiceItem where SpeedInvoiceId=@SpeedInvoiceId ";
                    TheList = db.Query<SpeedInvoiceItemDATA>(query,
                        new
                        {
                            @SpeedInvoiceId = SpeedInvoiceId,
                        }, commandType: CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            {
                // A failed query yields null instead of an exception, so callers must check for
                // null as well as for an empty list.
                TheList = null;
            }
            finally
            {
                // The finally block runs after the catch, so this null check is what skips product
                // loading after a failure; exceptions thrown while attaching products are not
                // caught by this method.
                if (TheList != null)
                {
                    for (int t = 0; t < TheList.Count; t++)
                    {
                        // One product lookup per item, made after the connection above has been
                        // disposed; five items cost one list query plus five lookups.
                        TheList[t].TheProduct = _ProductDA.GetByIdByDapper(TheList[t].ProductId);
                    }
                }
            }
            return TheList;
        }

        /// <summary>
        /// Same as the Android variant, but it also attaches TheUOM from UOMId, so each item costs
        /// two extra lookups, and each UOM lookup opens its own connection.
        /// </summary>
        public List<SpeedInvoiceItemDATA> FillSpeedInvoiceListByDapper(int SpeedInvoiceId)
        {
            ProductDA _ProductDA = new ProductDA();
            UOMDA _UOMDA = new UOMDA();
            List<SpeedInvoiceItemDATA> TheList = new List<SpeedInvoiceItemDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string query = "SELECT " +
                                 "  SpeedInvoiceItemId, SpeedInvoiceId, AnbarId, ProductId, ProductCode, BaseUOMId, UOMId, FewInUOM, Few, " +
                                 " Price, TotalPrice, Description, PurchasePrice, AvePurchasePrice, SubTotalPrice, DiscountPercent, DiscountValue, " +
                                 " FirstTime, EndTime, KitchenId, OtherKitchen, Maliat, Avarez " +
                                 " FROM   dbo.SpeedInvoiceItem where SpeedInvoiceId=@SpeedInvoiceId ";
                    TheList = db.Query<SpeedInvoiceItemDATA>(query,
                        new
                        {
                            @SpeedInvoiceId = SpeedInvoiceId,
                        }, commandType: CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            {
                TheList = null;
            }
            finally
            {
                if (TheList != null)
                {
                    for (int t = 0; t < TheList.Count; t++)
                    {
                        TheList[t].TheProduct = _ProductDA.GetByIdByDapper(TheList[t].ProductId);
                        TheList[t].TheUOM = _UOMDA.GetByIdByDapper(TheList[t].UOMId);
                    }
                }
            }
            return TheList;
        }


        /// <summary>
        /// Loads an invoice's items joined to Product in a single query, with no per-item lookups
        /// and no attached objects; returns null if the query fails.
        /// </summary>
        public List<SpeedInvoiceItemDATA> GetSpeedInvoiceItemByIdSZZT(int SpeedInvoiceId)
        {
            List<SpeedInvoiceItemDATA> TheList = new List<SpeedInvoiceItemDATA>();
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    // The inner join drops items whose ProductId has no Product row.
                    // PurchasePrice, AvePurchasePrice, FirstTime and EndTime are not selected, so
                    // those properties keep their defaults, and Dapper ignores any selected column
                    // that has no matching property.
                    string query = "SELECT     dbo.SpeedInvoiceItem.SpeedInvoiceItemId, dbo.SpeedInvoiceItem.SpeedInvoiceId,  " +
                                                "  dbo.SpeedInvoiceItem.AnbarId, dbo.SpeedInvoiceItem.ProductId, dbo.SpeedInvoiceItem.BaseUOMId, dbo.SpeedInvoiceItem.UOMId,  " +
                                                "  dbo.SpeedInvoiceItem.ProductCode, dbo.Product.ProductName,dbo.SpeedInvoiceItem.FewInUOM, dbo.SpeedInvoiceItem.Few, " +
                                                "  dbo.SpeedInvoiceItem.Price, dbo.SpeedInvoiceItem.SubTotalPrice, dbo.SpeedInvoiceItem.DiscountPercent,  " +
                                                "  dbo.SpeedInvoiceItem.DiscountValue, dbo.SpeedInvoiceItem.Maliat, dbo.SpeedInvoiceItem.Avarez,  " +
                                                "  dbo.SpeedInvoiceItem.TotalPrice, dbo.SpeedInvoiceItem.Description, dbo.SpeedInvoiceItem.KitchenId, dbo.SpeedInvoiceItem.OtherKitchen  " +
                                                "FROM         dbo.SpeedInvoiceItem INNER JOIN  " +
                                                "  dbo.Product ON dbo.SpeedInvoiceItem.ProductId = dbo.Product.ProductId  " +
                                                "WHERE     (dbo.SpeedInvoiceItem.SpeedInvoiceId = @SpeedInvoiceId)";
                    TheList = db.Query<SpeedInvoiceItemDATA>(query,
                        new
                        {
                            @SpeedInvoiceId = SpeedInvoiceId,
                        }, commandType: CommandType.Text).ToList();
                }
            }
            catch (Exception ex)
            {
                TheList = null;
            }
            return TheList;
        }



        /// <summary>
        /// Removes every item of an invoice on the caller's open command, so the delete commits or
        /// rolls back together with the caller's other statements.
        /// </summary>
        public void Delete(int SpeedInvoiceId, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = "delete from SpeedInvoiceItem  where SpeedInvoiceId=@SpeedInvoiceId";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoiceId);
            theCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Same delete on a connection of its own, outside any caller transaction; exceptions
        /// propagate to the caller.
        /// </summary>
        public void Delete(int SpeedInvoiceId)
        {
            try
            {
                using (IDbConnection db = new SqlConnection(_ConSTR))
                {
                    string query = "delete from SpeedInvoiceItem  where SpeedInvoiceId=@SpeedInvoiceId";
                    db.Execute(query,
                        new
                        {
                            @SpeedInvoiceId = SpeedInvoiceId
                        }, commandType: CommandType.Text);
                }
            }
            catch (Exception ex)
            {

                throw;
            }
        }


        /// <summary>
        /// Replaces an invoice's items: deletes every existing row, then inserts each entry of
        /// theSpeedInvoiceItem through the same command. An empty list leaves the invoice with no
        /// items.
        /// </summary>
        public void Update(SpeedInvoiceDATA SpeedInvoice_Data, SqlCommand theCommand)
        {
            theCommand.CommandType = CommandType.Text;
            theCommand.CommandText = "delete from SpeedInvoiceItem  where SpeedInvoiceId=@SpeedInvoiceId";
            theCommand.Parameters.Clear();
            theCommand.Parameters.AddWithValue("@SpeedInvoiceId", SpeedInvoice_Data.SpeedInvoiceId);
            theCommand.ExecuteNonQuery();
            // Each item is stamped with the invoice's id before it is inserted, overwriting
            // whatever SpeedInvoiceId the item already held.
            for (int i = 0; i < SpeedInvoice_Data.theSpeedInvoiceItem.Count; i++)
            {
                SpeedInvoice_Data.theSpeedInvoiceItem[i].SpeedInvoiceId = SpeedInvoice_Data.SpeedInvoiceId;
                Insert(SpeedInvoice_Data.theSpeedInvoiceItem[i], theCommand);
            }
        }
    }
}
