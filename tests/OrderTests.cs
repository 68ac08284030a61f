/*
 * Checks how the service stores product orders and order lines, and how it totals their tax and
 * levy. Each test seeds rows through Db, calls one Service method, then reads the stored row back,
 * so every assertion fixes both a value and the column it lands in. The last test runs calls
 * inside Db.WithoutTable and expects a SqlException each time, with the sums stored earlier left
 * as they were.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Xunit;

namespace IxleMex.Tests
{
    public class OrderTests : ServiceTest
    {
        public OrderTests(ServiceFixture fixture) : base(fixture) { }

        [Fact]
        public void InsertProductOrderStoresTheTabletOrder()
        {
            // The returned value is the new ProductOrderId. The reads below tie the arguments to
            // columns: 12 is CustomerId, 3 is UserId, "F" is OrderType and 4 is VasetehId.
            int id = Service.InsertProductOrder(0, "1400/01/01", "10:30", 12, 3, "F", 4);

            var row = Db.Row("SELECT OrderNumber, OrderDate, OrderTime, OrderType, CustomerId, UserId, Description, VasetehId FROM dbo.ProductOrder WHERE ProductOrderId = " + id);
            // No earlier "F" order exists, so the first number for that type is 1.
            Assert.Equal(1, row["OrderNumber"]);
            // The date goes in as text and must come back as this DateTime, so the service
            // converts it before storing.
            Assert.Equal(new DateTime(2021, 3, 21), row["OrderDate"]);
            Assert.Equal("10:30", row["OrderTime"]);
            Assert.Equal("F", row["OrderType"]);
            Assert.Equal(12, row["CustomerId"]);
            Assert.Equal(3, row["UserId"]);
            // The description is a fixed text that the service sets itself; no argument supplies
            // it.
            Assert.Equal("ثبت سفارش از طریق تبلت", row["Description"]);
            Assert.Equal(4, row["VasetehId"]);
        }

        [Fact]
        public void EachOrderTypeCountsItsOwnOrderNumbers()
        {
            // Two earlier "F" orders, numbered 7 and then 3. The next "F" number must come from
            // the highest one (7 + 1 = 8), not from the row count (2 + 1 = 3) or from the last row
            // (3 + 1 = 4).
            Db.Exec("INSERT INTO dbo.ProductOrder (OrderNumber, OrderType) VALUES (7, N'F') INSERT INTO dbo.ProductOrder (OrderNumber, OrderType) VALUES (3, N'F')");

            int f = Service.InsertProductOrder(0, "1400/01/01", "10:30", 1, 1, "F", 0);
            int p1 = Service.InsertProductOrder(0, "1400/01/01", "10:31", 1, 1, "P", 0);
            int p2 = Service.InsertProductOrder(0, "1400/01/01", "10:32", 1, 1, "P", 0);

            Assert.Equal(8, Db.Scalar("SELECT OrderNumber FROM dbo.ProductOrder WHERE ProductOrderId = " + f));
            // No "P" order exists yet, so "P" numbering starts at 1 and the next one gets 2, apart
            // from the "F" numbers.
            Assert.Equal(1, Db.Scalar("SELECT OrderNumber FROM dbo.ProductOrder WHERE ProductOrderId = " + p1));
            Assert.Equal(2, Db.Scalar("SELECT OrderNumber FROM dbo.ProductOrder WHERE ProductOrderId = " + p2));
        }

        [Fact]
        public void InsertProductOrderItemStoresTheLineWithTheProductsUnit()
        {
            // The line is expected to copy the product's UOMId 6 into both BaseUOMId and UOMId,
            // with FewInUOM 1.
            Db.Exec("INSERT INTO dbo.Product (ProductId, UOMId, ProductCode) VALUES (51, 6, N'C51')");

            // Quantity and price go in as text and are stored as decimals, and 3 becomes FewBox.
            // The product has no discount or tax, so 2.5 × 1200 = 3000 is both SubTotalPrice and
            // TotalPrice.
            Service.InsertProductOrderItem(40, 2, 51, "C51", "F51", "2.5", 3, "1200");

            var row = Db.Row("SELECT ProductOrderId, AnbarId, ProductCode, ProductFanniCode, Few, BaseUOMId, UOMId, FewInUOM, Price, SubTotalPrice, TotalPrice, FewBox FROM dbo.ProductOrderItem WHERE ProductId = 51");
            Assert.Equal(40, row["ProductOrderId"]);
            Assert.Equal(2, row["AnbarId"]);
            Assert.Equal("C51", row["ProductCode"]);
            Assert.Equal("F51", row["ProductFanniCode"]);
            Assert.Equal(2.5m, row["Few"]);
            Assert.Equal(6, row["BaseUOMId"]);
            Assert.Equal(6, row["UOMId"]);
            Assert.Equal(1m, row["FewInUOM"]);
            Assert.Equal(1200m, row["Price"]);
            Assert.Equal(3000m, row["SubTotalPrice"]);
            Assert.Equal(3000m, row["TotalPrice"]);
            Assert.Equal(3, row["FewBox"]);
        }

        /// <summary>
        /// First row: 2 × 1000 = 2000, 10% off is 200, total 1800. Second row: 6% tax and 3% levy
        /// on 1800 give 108 and 54, total 1962. Third row: 3 × 999 = 2997, and 50 off per unit
        /// gives 150, leaving 2847. Then 6% is 170.82, rounded to 171, and 3% is 85.41, rounded to
        /// 85, so the total is 3103. DiscountPercent still stores 20 in that row.
        /// </summary>
        [Theory]
        // percent discount; the product's tax rates are not applied without Include_MaliatAvarez
        [InlineData(10, false, 0, false, "2", "1000", 2000, 200, 0, 0, 1800)]
        // percent discount, tax and levy on the discounted subtotal
        [InlineData(10, false, 0, true, "2", "1000", 2000, 200, 108, 54, 1962)]
        // discount by value per unit (the percent is ignored), tax and levy rounded to whole numbers
        [InlineData(20, true, 50, true, "3", "999", 2997, 150, 171, 85, 3103)]
        public void InsertProductOrderItemWorksOutDiscountTaxAndLevy(int percentDiscount, bool byValue, int discountValue, bool includeMaliatAvarez,
            string few, string price, int subTotal, int discount, int maliat, int avarez, int total)
        {
            // Every case gives the product rates 6 and 3; only Include_MaliatAvarez decides
            // whether they are applied.
            Db.Exec(string.Format("INSERT INTO dbo.Product (ProductId, UOMId, PercentDiscount, ForceDiscountByValue, DiscountValue, Include_MaliatAvarez, Maliat, Avarez) VALUES (52, 1, {0}, {1}, {2}, {3}, 6, 3)",
                percentDiscount, byValue ? 1 : 0, discountValue, includeMaliatAvarez ? 1 : 0));

            Service.InsertProductOrderItem(41, 1, 52, "C52", "", few, 0, price);

            var row = Db.Row("SELECT SubTotalPrice, DiscountPercent, DiscountValue, Maliat, Avarez, TotalPrice FROM dbo.ProductOrderItem WHERE ProductOrderId = 41");
            Assert.Equal((decimal)subTotal, row["SubTotalPrice"]);
            Assert.Equal((decimal)percentDiscount, row["DiscountPercent"]);
            Assert.Equal((decimal)discount, row["DiscountValue"]);
            Assert.Equal((decimal)maliat, row["Maliat"]);
            Assert.Equal((decimal)avarez, row["Avarez"]);
            Assert.Equal((decimal)total, row["TotalPrice"]);
        }

        [Fact]
        public void UpdateProductOrderSumMaliatAvarezAddsUpTheOrdersItems()
        {
            int order = Db.Insert("INSERT INTO dbo.ProductOrder (OrderNumber, OrderType) VALUES (1, N'F')");
            int other = Db.Insert("INSERT INTO dbo.ProductOrder (OrderNumber, OrderType) VALUES (2, N'F')");
            // The third line belongs to the other order and must not be counted. For the order:
            // 108 + 12.5 = 120.5 tax and 54 + 6.25 = 60.25 levy.
            Db.Exec(string.Format("INSERT INTO dbo.ProductOrderItem (ProductOrderId, Maliat, Avarez) VALUES ({0}, 108, 54) " +
                "INSERT INTO dbo.ProductOrderItem (ProductOrderId, Maliat, Avarez) VALUES ({0}, 12.5, 6.25) " +
                "INSERT INTO dbo.ProductOrderItem (ProductOrderId, Maliat, Avarez) VALUES ({1}, 1000, 1000)", order, other));

            Service.UpdateProductOrderSumMaliatAvarez(order);

            var row = Db.Row("SELECT SumMaliat, SumAvarez FROM dbo.ProductOrder WHERE ProductOrderId = " + order);
            Assert.Equal(120.5m, row["SumMaliat"]);
            Assert.Equal(60.25m, row["SumAvarez"]);
            // The other order was never summed, so its SumMaliat stays 0.
            Assert.Equal(0m, Db.Scalar("SELECT SumMaliat FROM dbo.ProductOrder WHERE ProductOrderId = " + other));
        }

        [Fact]
        public void AFailedWriteOrSumOfTheOrdersItemsIsReportedAndKeepsTheStoredSums()
        {
            // The order starts with sums 108 and 54, so reading them back unchanged proves the
            // failing calls did not overwrite them.
            int order = Db.Insert("INSERT INTO dbo.ProductOrder (OrderNumber, OrderType, SumMaliat, SumAvarez) VALUES (1, N'F', 108, 54)");
            Db.Exec("INSERT INTO dbo.Product (ProductId, UOMId) VALUES (52, 1)");

            // With the item table unavailable, both the line insert and the sum must raise
            // SqlException rather than return quietly.
            Db.WithoutTable("ProductOrderItem", () =>
            {
                Assert.Throws<SqlException>(() => Service.InsertProductOrderItem(order, 1, 52, "C52", "", "1", 0, "1000"));
                Assert.Throws<SqlException>(() => Service.UpdateProductOrderSumMaliatAvarez(order));
            });

            Assert.Equal(new object[] { 108m, 54m }, Db.Row("SELECT SumMaliat, SumAvarez FROM dbo.ProductOrder WHERE ProductOrderId = " + order).Values);
            // Without the order table itself, the sum update must fail as well.
            Db.WithoutTable("ProductOrder", () => Assert.Throws<SqlException>(() => Service.UpdateProductOrderSumMaliatAvarez(order)));
        }
    }
}
