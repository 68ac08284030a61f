/*
 * Seeds Product_Anbar stock rows and invoice items to check the service's stock computation for
 * product 10. It also checks that the service's Android inserts write the header, item and
 * scanned-product rows with the values they were given, and that a failed item write surfaces as a
 * SqlException.
 */
using System;
using System.Data.SqlClient;
using Xunit;

namespace IxleMex.Tests
{
    public class StockTests : ServiceTest
    {
        public StockTests(ServiceFixture fixture) : base(fixture) { }

        /// <summary>
        /// Each call creates its own invoice with the given type and status, plus one item for
        /// product 10 in the given AnbarId; the values are concatenated into the SQL as they are.
        /// </summary>
        private static void SeedInvoiceItem(string invoiceType, int statusId, int anbarId, decimal few, decimal fewInUOM)
        {
            var invoice = Db.Insert("INSERT INTO dbo.SpeedInvoice (InvoiceType, StatusId) VALUES (N'" + invoiceType + "', " + statusId + ")");
            Db.Exec("INSERT INTO dbo.SpeedInvoiceItem (SpeedInvoiceId, AnbarId, ProductId, Few, FewInUOM) VALUES (" + invoice + ", " + anbarId + ", 10, " + few + ", " + fewInUOM + ")");
        }

        [Fact]
        public void GetRealExistOfProductInAnbarTakesOpenSalesOffAndAddsOpenReturnsToTheStock()
        {
            // Product 10 starts with 10 in Anbar 1 and 50 in Anbar 2.
            Db.Exec("INSERT INTO dbo.Product_Anbar (Product_AnbarId, ProductId, AnbarId, Exist) VALUES (20, 10, 1, 10) INSERT INTO dbo.Product_Anbar (Product_AnbarId, ProductId, AnbarId, Exist) VALUES (21, 10, 2, 50)");
            SeedInvoiceItem("S", 1, 1, 2, 1);
            SeedInvoiceItem("D", 1, 1, 1, 2.5m);
            SeedInvoiceItem("W", 1, 1, 1, 1);
            SeedInvoiceItem("S", 2, 1, 4, 1);
            SeedInvoiceItem("S", 1, 2, 3, 1);

            // The expected 6.5 equals 10 − 2×1 (S) − 1×2.5 (D) + 1×1 (W), leaving out the item
            // with status 2 and the item in Anbar 2.
            Assert.Equal(6.5m, Service.GetRealExistOfProductInAnbar(1, 10));
        }

        [Fact]
        public void InsertAnbargardaniFromAndroidAndItsItemsStoreTheTabletsStockCount()
        {
            // The arguments are the number, the Shamsi date string, the time, the UserId, the
            // Shenaseh and the FewRadif; the returned id links the items that follow.
            var id = Service.InsertAnbargardaniFromAndroid(7, "1403/05/10", "10:15", 3, 44, 2);
            Service.InsertAnbargardaniItemFromAndroid(id, 10, "101", "F-101", "پیتزا مخصوص", 12.5m);
            Service.InsertAnbargardaniItemFromAndroid(id, 11, "102", "F-102", "پیتزا سبزیجات", 3m);

            // The Shamsi date string must come back as the equivalent Gregorian DateTime, and the
            // other five values are stored as given.
            Assert.Equal(new object[] { 7, new DateTime(2024, 7, 31), "10:15", 3, 44, 2 },
                Db.Row("SELECT AnbargardaniNumber, AnbargadaniDate, AnbargardaniTime, UserId, Shenaseh, FewRadif FROM dbo.AnbargardaniFromAndroid WHERE AnbargardaniFromAndroidId = " + id).Values);
            // Two items were written, and their counts add up to 12.5 + 3 = 15.5.
            Assert.Equal(new object[] { 2, 15.5m },
                Db.Row("SELECT COUNT(*) AS Items, SUM(Shomaresh) AS Counted FROM dbo.AnbargardaniItemFromAndroid WHERE AnbargardaniFromAndroidId = " + id).Values);
            Assert.Equal(new object[] { 10, "101", "F-101", "پیتزا مخصوص", 12.5m },
                Db.Row("SELECT ProductId, ProductCode, ProductFanniCode, ProductName, Shomaresh FROM dbo.AnbargardaniItemFromAndroid WHERE ProductId = 10").Values);
        }

        [Fact]
        public void InsertProductFromAndroidAppStoresTheScannedProductWithTodaysDate()
        {
            // The returned RowId identifies the new row and must be positive.
            var rowId = Service.InsertProductFromAndroidApp(1, 10, "6260001", 3);

            var row = Db.Row("SELECT AnbarId, ProductId, ProductCode, UserId, InsertDate, InsertTime FROM dbo.ProductFromAndroidApp WHERE RowId = " + rowId);
            Assert.True(rowId > 0);
            // InsertDate is stored as today's date, and InsertTime is a separate HH:mm:ss string.
            Assert.Equal(new object[] { 1, 10, "6260001", 3, DateTime.Today }, new[] { row["AnbarId"], row["ProductId"], row["ProductCode"], row["UserId"], row["InsertDate"] });
            Assert.Matches(@"^\d\d:\d\d:\d\d$", (string)row["InsertTime"]);
        }

        [Fact]
        public void AFailedWriteOfACountedItemIsReported()
        {
            // With the items table dropped, the insert must let the SqlException propagate.
            Db.WithoutTable("AnbargardaniItemFromAndroid", () =>
                Assert.Throws<SqlException>(() => Service.InsertAnbargardaniItemFromAndroid(1, 10, "101", "F-101", "پیتزا مخصوص", 12.5m)));
        }
    }
}
