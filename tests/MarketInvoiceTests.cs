using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace IxleMex.Tests
{
    public class MarketInvoiceTests : ServiceTest
    {
        public MarketInvoiceTests(ServiceFixture fixture) : base(fixture) { }

        private const string Header = "SELECT CustomerId, UserId, StatusId, StartDate, LocationId, DeskNumber, FNaghd, FNesieh, Fcart, SubTotalPrice, TotalCharge, TotalDiscount, TotalPrice, Description, TotalProduct, InvoiceType FROM dbo.SpeedInvoice WHERE SpeedInvoiceId = ";

        [Fact]
        public void InsertInvoiceMarketOpensAShopInvoicePaidInCashOnlyForAUser()
        {
            Db.Exec("INSERT INTO dbo.Setup1 (Name, IntegerValue) VALUES (N'AfterForoshOk', 2)");

            int id = Service.InsertInvoiceMarket(5, 9, 2, "3000", "300", "100", "3200", "فروشگاه", "4.5");

            var row = Db.Row(Header + id);
            Assert.Equal(5, row["CustomerId"]);
            Assert.Equal(9, row["UserId"]);
            Assert.Equal(2, row["StatusId"]);
            Assert.Equal(DateTime.Today, row["StartDate"]);
            Assert.Equal(0, row["LocationId"]);
            Assert.Equal(3200m, row["FNaghd"]);
            Assert.Equal(0m, row["FNesieh"]);
            Assert.Equal(0m, row["Fcart"]);
            Assert.Equal(3000m, row["SubTotalPrice"]);
            Assert.Equal(300m, row["TotalCharge"]);
            Assert.Equal(100m, row["TotalDiscount"]);
            Assert.Equal(3200m, row["TotalPrice"]);
            Assert.Equal("فروشگاه", row["Description"]);
            Assert.Equal(4.5m, row["TotalProduct"]);
            Assert.Equal("S", row["InvoiceType"]);

            Assert.Equal(0, Service.InsertInvoiceMarket(5, 0, 2, "3000", "0", "0", "3000", "", "1"));
            Assert.Equal(1, Db.Scalar("SELECT COUNT(*) FROM dbo.SpeedInvoice"));
        }

        [Fact]
        public void UpdateMarketInvoiceChangesTheShopInvoice()
        {
            int id = Db.Insert("INSERT INTO dbo.SpeedInvoice (CustomerId, UserId, StatusId, LocationId, DeskNumber, InvoiceType, FNaghd, TotalPrice) VALUES (5, 9, 2, 3, 7, N'S', 100, 100)");

            Service.UpdateMarketInvoice(id, 6, 8, 3, "5000", "200", "500", "4700", "ویرایش", "6");

            var row = Db.Row(Header + id);
            Assert.Equal(6, row["CustomerId"]);
            Assert.Equal(8, row["UserId"]);
            Assert.Equal(3, row["StatusId"]);
            Assert.Equal(DateTime.Today, row["StartDate"]);
            Assert.Equal(0, row["LocationId"]);
            Assert.Equal(0m, row["DeskNumber"]);
            Assert.Equal(4700m, row["FNaghd"]);
            Assert.Equal(0m, row["FNesieh"]);
            Assert.Equal(5000m, row["SubTotalPrice"]);
            Assert.Equal(200m, row["TotalCharge"]);
            Assert.Equal(500m, row["TotalDiscount"]);
            Assert.Equal(4700m, row["TotalPrice"]);
            Assert.Equal("ویرایش", row["Description"]);
            Assert.Equal(6m, row["TotalProduct"]);
            Assert.Equal("S", row["InvoiceType"]);
        }

        [Fact]
        public void FindMarketSpeedInvoiceForUserIdListsTheUsersOpenShopInvoices()
        {
            int customer = Db.Insert("INSERT INTO dbo.Customer (FullName) VALUES (N'خریدار')");
            string insert = "INSERT INTO dbo.SpeedInvoice (CustomerId, UserId, StatusId, SaveFlag, InvoiceType, TotalPrice) VALUES (" + customer + ", {0}, {1}, {2}, N'{3}', {4})";
            int first = Db.Insert(string.Format(insert, 9, 2, 0, "S", 1500));
            int second = Db.Insert(string.Format(insert, 9, 2, 0, "S", 2500));
            Db.Insert(string.Format(insert, 9, 3, 0, "S", 1));
            Db.Insert(string.Format(insert, 9, 2, 1, "S", 1));
            Db.Insert(string.Format(insert, 9, 2, 0, "D", 1));
            Db.Insert(string.Format(insert, 8, 2, 0, "S", 1));

            var list = Service.FindMarketSpeedInvoiceForUserId(9);

            Assert.Equal(new[] { first, second }, list.Select(i => i.SpeedInvoiceId));
            Assert.Equal(new[] { 1500m, 2500m }, list.Select(i => i.TotalPrice));
            Assert.All(list, i => Assert.Equal("خریدار", i.CustomerName));
        }

        [Fact]
        public void InsertRestEditedTMPLogsTheEditedLineAndDeleteRestEditedTMPClearsTheInvoicesLog()
        {
            Service.InsertRestEditedTMP(70, 1, "اضافه شده", 61, "کباب", 2.5m, "بدون پیاز", "سالن", 4, "علی", "گارسون", "تند", 12, 2, false, 5);
            Service.InsertRestEditedTMP(70, 2, "حذف شده", 62, "دوغ", 1, "", "سالن", 4, "علی", "گارسون", "", 12, 2, false, 6);
            Service.InsertRestEditedTMP(71, 1, "اضافه شده", 63, "پیتزا", 1, "", "حیاط", 2, "رضا", "گارسون", "", 3, 1, true, 5);

            var row = Db.Row("SELECT TitleId, TitleName, ProductId, ProductName, Few, Description, LocationName, FewGuest, StartDate, CustomerName, UserName, ItemDescription, DeskNumber, PlaceId, Outer_Order, KitchenId FROM dbo.RestEditedTMP WHERE SpeedInvoiceId = 70 AND TitleId = 1");
            Assert.Equal("اضافه شده", row["TitleName"]);
            Assert.Equal(61, row["ProductId"]);
            Assert.Equal("کباب", row["ProductName"]);
            Assert.Equal(2.5m, row["Few"]);
            Assert.Equal("بدون پیاز", row["Description"]);
            Assert.Equal("سالن", row["LocationName"]);
            Assert.Equal(4, row["FewGuest"]);
            Assert.Equal(DateTime.Today, row["StartDate"]);
            Assert.Equal("علی", row["CustomerName"]);
            Assert.Equal("گارسون", row["UserName"]);
            Assert.Equal("تند", row["ItemDescription"]);
            Assert.Equal(12m, row["DeskNumber"]);
            Assert.Equal(2, row["PlaceId"]);
            Assert.Equal(false, row["Outer_Order"]);
            Assert.Equal(5, row["KitchenId"]);
            Assert.Equal(2, Db.Scalar("SELECT COUNT(*) FROM dbo.RestEditedTMP WHERE SpeedInvoiceId = 70"));

            Service.DeleteRestEditedTMP(70);

            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM dbo.RestEditedTMP WHERE SpeedInvoiceId = 70"));
            Assert.Equal(1, Db.Scalar("SELECT COUNT(*) FROM dbo.RestEditedTMP WHERE SpeedInvoiceId = 71"));
        }
    }
}
