/*
 * Tests the shop-invoice methods and the edited-order log against real tables. Amounts go in as
 * strings and are read back as decimals to check how each method fills the payment and type
 * columns. The last tests show the log is kept per invoice and that database failures reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace IxleMex.Tests
{
    public class MarketInvoiceTests : ServiceTest
    {
        public MarketInvoiceTests(ServiceFixture fixture) : base(fixture) { }

        [Fact]
        public void InsertInvoiceMarketOpensAShopInvoicePaidInCashOnlyForAUser()
        {
            // The only setting seeded here. Its value 2 matches the status passed in below.
            Db.Exec("INSERT INTO dbo.Setup1 (Name, IntegerValue) VALUES (N'AfterForoshOk', 2)");

            // Arguments: customer, user, status, then subtotal, charge, discount, total,
            // description and product count, all numbers as strings.
            int id = Service.InsertInvoiceMarket(5, 9, 2, "3000", "300", "100", "3200", "فروشگاه", "4.5");

            // The whole total of 3200 goes to the cash column, credit and card stay 0, location is
            // 0, type is "S" and the start date is today. The strings are stored as decimals, so
            // "4.5" becomes 4.5.
            Assert.Equal(new object[] { 5, 9, 2, DateTime.Today, 0, 3200m, 0m, 0m, 3000m, 300m, 100m, 3200m, "فروشگاه", 4.5m, "S" },
                Db.Row("SELECT CustomerId, UserId, StatusId, StartDate, LocationId, FNaghd, FNesieh, Fcart, SubTotalPrice, TotalCharge, TotalDiscount, TotalPrice, Description, TotalProduct, InvoiceType FROM dbo.SpeedInvoice WHERE SpeedInvoiceId = " + id).Values);

            // User 0 gives 0 and writes no row, so the count stays at the one invoice from the
            // first call.
            Assert.Equal(0, Service.InsertInvoiceMarket(5, 0, 2, "3000", "0", "0", "3000", "", "1"));
            Assert.Equal(1, Db.Scalar("SELECT COUNT(*) FROM dbo.SpeedInvoice"));
        }

        [Fact]
        public void UpdateMarketInvoiceChangesTheShopInvoice()
        {
            int id = Db.Insert("INSERT INTO dbo.SpeedInvoice (CustomerId, UserId, StatusId, LocationId, DeskNumber, InvoiceType, FNaghd, TotalPrice) VALUES (5, 9, 2, 3, 7, N'S', 100, 100)");

            Service.UpdateMarketInvoice(id, 6, 8, 3, "5000", "200", "500", "4700", "ویرایش", "6");

            // After the update the total of 4700 sits in FNesieh and FNaghd is 0. Location 3 and
            // desk 7 become 0, and the type stays "S".
            Assert.Equal(new object[] { 6, 8, 3, DateTime.Today, 0, 0m, 4700m, 0m, 5000m, 200m, 500m, 4700m, "ویرایش", 6m, "S" },
                Db.Row("SELECT CustomerId, UserId, StatusId, StartDate, LocationId, DeskNumber, FNaghd, FNesieh, SubTotalPrice, TotalCharge, TotalDiscount, TotalPrice, Description, TotalProduct, InvoiceType FROM dbo.SpeedInvoice WHERE SpeedInvoiceId = " + id).Values);
        }

        [Fact]
        public void FindMarketSpeedInvoiceForUserIdListsTheUsersOpenShopInvoices()
        {
            int customer = Db.Insert("INSERT INTO dbo.Customer (FullName) VALUES (N'خریدار')");
            string insert = "INSERT INTO dbo.SpeedInvoice (CustomerId, UserId, StatusId, SaveFlag, InvoiceType, TotalPrice) VALUES (" + customer + ", {0}, {1}, {2}, N'{3}', {4})";
            int first = Db.Insert(string.Format(insert, 9, 2, 0, "S", 1500));
            int second = Db.Insert(string.Format(insert, 9, 2, 0, "S", 2500));
            // The rows after the first two each differ in one way: status 3, SaveFlag 1, type "D",
            // user 8. Each must be left out.
            Db.Insert(string.Format(insert, 9, 3, 0, "S", 1));
            Db.Insert(string.Format(insert, 9, 2, 1, "S", 1));
            Db.Insert(string.Format(insert, 9, 2, 0, "D", 1));
            Db.Insert(string.Format(insert, 8, 2, 0, "S", 1));

            var list = Service.FindMarketSpeedInvoiceForUserId(9);

            // The sequence comparison also requires the rows in insert order.
            Assert.Equal(new[] { first, second }, list.Select(i => i.SpeedInvoiceId));
            Assert.Equal(new[] { 1500m, 2500m }, list.Select(i => i.TotalPrice));
            // CustomerName is read from the linked Customer row, not stored on the invoice.
            Assert.All(list, i => Assert.Equal("خریدار", i.CustomerName));
        }

        [Fact]
        public void InsertRestEditedTMPLogsTheEditedLineAndDeleteRestEditedTMPClearsTheInvoicesLog()
        {
            // Arguments: invoice, title id, title name, product id and name, quantity,
            // description, location, guests, customer, user, item note, desk, place, outer-order
            // flag and kitchen id.
            Service.InsertRestEditedTMP(70, 1, "اضافه شده", 61, "کباب", 2.5m, "بدون پیاز", "سالن", 4, "علی", "گارسون", "تند", 12, 2, false, 5);
            Service.InsertRestEditedTMP(70, 2, "حذف شده", 62, "دوغ", 1, "", "سالن", 4, "علی", "گارسون", "", 12, 2, false, 6);
            Service.InsertRestEditedTMP(71, 1, "اضافه شده", 63, "پیتزا", 1, "", "حیاط", 2, "رضا", "گارسون", "", 3, 1, true, 5);

            // DeskNumber is passed as an int but read back as 12m, a decimal column. StartDate is
            // today.
            Assert.Equal(new object[] { "اضافه شده", 61, "کباب", 2.5m, "بدون پیاز", "سالن", 4, DateTime.Today, "علی", "گارسون", "تند", 12m, 2, false, 5 },
                Db.Row("SELECT TitleName, ProductId, ProductName, Few, Description, LocationName, FewGuest, StartDate, CustomerName, UserName, ItemDescription, DeskNumber, PlaceId, Outer_Order, KitchenId FROM dbo.RestEditedTMP WHERE SpeedInvoiceId = 70 AND TitleId = 1").Values);
            Assert.Equal(2, Db.Scalar("SELECT COUNT(*) FROM dbo.RestEditedTMP WHERE SpeedInvoiceId = 70"));

            Service.DeleteRestEditedTMP(70);

            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM dbo.RestEditedTMP WHERE SpeedInvoiceId = 70"));
            // The delete is per invoice: the row of invoice 71 survives.
            Assert.Equal(1, Db.Scalar("SELECT COUNT(*) FROM dbo.RestEditedTMP WHERE SpeedInvoiceId = 71"));
        }

        [Fact]
        public void AFailedWriteOrClearOfTheEditedOrderLogIsReported()
        {
            // With the log table gone, both the insert and the delete throw SqlException rather
            // than failing silently.
            Db.WithoutTable("RestEditedTMP", () =>
            {
                Assert.Throws<SqlException>(() => Service.InsertRestEditedTMP(70, 1, "اضافه شده", 61, "کباب", 1, "", "سالن", 4, "علی", "گارسون", "", 12, 2, false, 5));
                Assert.Throws<SqlException>(() => Service.DeleteRestEditedTMP(70));
            });
        }
    }
}
