/*
 * Exercises the restaurant invoice calls of Service against a database that each test seeds and
 * then reads back through Db. Most tests build SpeedInvoice rows with the Invoice helper or
 * Db.Exec, call one Service method, then compare columns fetched by raw SELECTs. Amounts go into
 * the service as strings and are expected back as decimals. These tests treat status 2,
 * Outer_Order 0 and type D as an open dine-in invoice. The last test checks that a SqlException
 * raised while a table is unavailable reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using IxleMex.MODEL.DA;
using Xunit;

namespace IxleMex.Tests
{
    /// <summary>
    /// Each test starts from the state ServiceTest provides, so counts such as the single
    /// SpeedInvoice row after the first test assume no rows are carried over from other tests.
    /// </summary>
    public class RestInvoiceTests : ServiceTest
    {
        public RestInvoiceTests(ServiceFixture fixture) : base(fixture) { }

        /// <summary>
        /// Writes a SpeedInvoice row straight to the table, bypassing Service, with TotalPrice
        /// fixed at 100 and no StartDate column, and returns the id from Db.Insert. The defaults
        /// (dine-in, type D, SaveFlag 0, customer 0) give the open invoice that the desk and
        /// listing queries look for.
        /// </summary>
        private static int Invoice(int userId, int statusId, int locationId, int desk, bool outer = false, string type = "D", int saveFlag = 0, int customerId = 0)
        {
            return Db.Insert(string.Format("INSERT INTO dbo.SpeedInvoice (CustomerId, UserId, StatusId, LocationId, DeskNumber, Outer_Order, InvoiceType, SaveFlag, TotalPrice) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, N'{6}', {7}, 100)",
                customerId, userId, statusId, locationId, desk, outer ? 1 : 0, type, saveFlag));
        }

        [Fact]
        public void InsertInvoiceRestOpensARestaurantInvoiceOnlyForAUser()
        {
            // The string arguments are expected to be stored as decimals: "1000" becomes
            // SubTotalPrice 1000m, "10" becomes GerdShodeh 10m and the trailing 4 becomes
            // TotalProduct 4m.
            int id = Service.InsertInvoiceRest(5, 9, 2, 3, 12, true, "1000", "100", "50", "1050", "میز کنار پنجره", 4, 6, "10");

            // StartDate is expected to be today's date, SaveFlag false and InvoiceType "D", even
            // though none of them is passed in.
            Assert.Equal(new object[] { 5, 9, 2, DateTime.Today, 3, 12m, true, 1000m, 100m, 50m, 1050m, 10m, "میز کنار پنجره", 4m, 6, false, "D" },
                Db.Row("SELECT CustomerId, UserId, StatusId, StartDate, LocationId, DeskNumber, Outer_Order, SubTotalPrice, TotalCharge, TotalDiscount, TotalPrice, GerdShodeh, Description, TotalProduct, FewGuest, SaveFlag, InvoiceType FROM dbo.SpeedInvoice WHERE SpeedInvoiceId = " + id).Values);

            // With userId 0 the call returns 0 and writes nothing, so the row count stays at the
            // one invoice from the first call.
            Assert.Equal(0, Service.InsertInvoiceRest(5, 0, 2, 3, 12, false, "1000", "0", "0", "1000", "", 1, 1, "0"));
            Assert.Equal(1, Db.Scalar("SELECT COUNT(*) FROM dbo.SpeedInvoice"));
        }

        [Theory]
        [InlineData(0, "FNaghd")]
        [InlineData(1, "FNesieh")]
        [InlineData(2, "Fcart")]
        public void TheAfterForoshOkSettingPicksHowTheInvoiceIsPaid(int afterForoshOk, string paidBy)
        {
            // The AfterForoshOk value picks which one of FNaghd, FNesieh or Fcart receives the
            // invoice total. With 1, for example, FNesieh holds 1050 and the other two hold 0.
            Db.Exec("INSERT INTO dbo.Setup1 (Name, IntegerValue) VALUES (N'AfterForoshOk', " + afterForoshOk + ")");
            const string paid = "SELECT FNaghd, FNesieh, Fcart FROM dbo.SpeedInvoice WHERE SpeedInvoiceId = ";

            int id = Service.InsertInvoiceRest(1, 9, 2, 3, 12, false, "1000", "100", "50", "1050", "", 2, 2, "0");

            var row = Db.Row(paid + id);
            foreach (var column in new[] { "FNaghd", "FNesieh", "Fcart" })
                Assert.Equal(column == paidBy ? 1050m : 0m, row[column]);

            // After the update the chosen column must follow the new total "2100", so the setting
            // is applied on update as well as on insert.
            Service.UpdateRestInvoice(id, 1, 9, 2, 3, 12, false, "2000", "200", "100", "2100", "", "3", 2);

            row = Db.Row(paid + id);
            foreach (var column in new[] { "FNaghd", "FNesieh", "Fcart" })
                Assert.Equal(column == paidBy ? 2100m : 0m, row[column]);
        }

        [Fact]
        public void UpdateRestInvoiceChangesTheOpenInvoice()
        {
            // Starts from a helper row with customer 0, user 9, location 3 and desk 12, so every
            // compared column differs after the update.
            int id = Invoice(9, 2, 3, 12);

            Service.UpdateRestInvoice(id, 7, 8, 3, 4, 15, true, "2000", "200", "100", "2100", "تغییر", "3.5", 5);

            // "3.5" is expected back as TotalProduct 3.5m. InvoiceType stays "D" because the
            // update call takes no type.
            Assert.Equal(new object[] { 7, 8, 3, DateTime.Today, 4, 15m, true, 2000m, 200m, 100m, 2100m, "تغییر", 3.5m, 5, "D" },
                Db.Row("SELECT CustomerId, UserId, StatusId, StartDate, LocationId, DeskNumber, Outer_Order, SubTotalPrice, TotalCharge, TotalDiscount, TotalPrice, Description, TotalProduct, FewGuest, InvoiceType FROM dbo.SpeedInvoice WHERE SpeedInvoiceId = " + id).Values);
        }

        [Fact]
        public void InsertInvoiceItemAddsTheProductToTheInvoiceAndGetSpeedInvoiceItemByIdListsIt()
        {
            // Only product 61 has purchase prices, so the assertions on PurchasePrice and
            // AvePurchasePrice use the first item alone.
            Db.Exec("INSERT INTO dbo.Product (ProductId, UOMId, ProductCode, ProductName, PurchasePrice, AvePurchasePrice) VALUES (61, 2, N'K61', N'کباب', 700, 650) " +
                    "INSERT INTO dbo.Product (ProductId, UOMId, ProductCode, ProductName) VALUES (62, 2, N'K62', N'دوغ')");
            int id = Invoice(9, 2, 3, 12);

            // Quantity 2 is read back as Few 2m, 4 as KitchenId and 5 as OtherKitchen.
            // ProductCode, UOMId, ProductName and the prices are expected to come from the Product
            // row.
            Service.InsertInvoiceItem(id, 1, 61, 2, "بدون پیاز", 4, 5);
            Service.InsertInvoiceItem(id, 1, 62, 3, "", 6, 0);

            // The items are sorted by ProductId before the positional asserts, so these asserts do
            // not depend on the order the service returns them in.
            var items = Service.GetSpeedInvoiceItemById(id).OrderBy(i => i.ProductId).ToList();
            Assert.Equal(new[] { 61, 62 }, items.Select(i => i.ProductId));
            Assert.Equal(new[] { "K61", "K62" }, items.Select(i => i.ProductCode));
            Assert.Equal(new[] { 2m, 3m }, items.Select(i => i.Few));
            Assert.Equal(new[] { 4, 6 }, items.Select(i => i.KitchenId));
            Assert.Equal(new[] { "کباب", "دوغ" }, items.Select(i => i.TheProduct.ProductName));
            Assert.Equal("بدون پیاز", items[0].Description);
            Assert.Equal(5, items[0].OtherKitchen);
            Assert.Equal(2, items[0].UOMId);
            Assert.Equal(700m, items[0].PurchasePrice);
            Assert.Equal(650m, items[0].AvePurchasePrice);
        }

        [Fact]
        public void InsertInvoiceItemSZZTKeepsTheTabletsPricesAndGetSpeedInvoiceItemByIdSZZTListsThem()
        {
            Db.Exec("INSERT INTO dbo.Product (ProductId, UOMId, ProductCode, ProductName) VALUES (63, 2, N'K63', N'پیتزا') " +
                    "INSERT INTO dbo.Product (ProductId, UOMId, ProductCode, ProductName) VALUES (64, 2, N'K64', N'نوشابه')");
            int id = Invoice(9, 2, 3, 12);

            // Quantity "2" times price "1500" gives 3000, which the asserts expect as both
            // SubTotalPrice and TotalPrice. "162" and "81" are read back as Maliat and Avarez.
            Service.InsertInvoiceItemSZZT(id, 1, 63, "2", "1500", "تند", 4, 0, "162", "81", "10", "300", "3000", "2943");
            Service.InsertInvoiceItemSZZT(id, 1, 64, "1", "200", "", 6, 0, "0", "0", "0", "0", "200", "200");

            var items = Service.GetSpeedInvoiceItemByIdSZZT(id).OrderBy(i => i.ProductId).ToList();
            Assert.Equal(new[] { 63, 64 }, items.Select(i => i.ProductId));
            Assert.Equal(new[] { 1500m, 200m }, items.Select(i => i.Price));
            Assert.Equal(new[] { 3000m, 200m }, items.Select(i => i.SubTotalPrice));
            Assert.Equal(new[] { 3000m, 200m }, items.Select(i => i.TotalPrice));
            Assert.Equal(2m, items[0].Few);
            Assert.Equal("تند", items[0].Description);
            Assert.Equal(162m, items[0].Maliat);
            Assert.Equal(81m, items[0].Avarez);
            Assert.Equal("K63", items[0].ProductCode);
        }

        [Fact]
        public void InsertInvoiceAdjustmentAndInsertSpeedInvoiceVasetehStoreTheirRows()
        {
            int id = Invoice(9, 2, 3, 12);

            // IsPercent true with base "10" and amount "105.5". The amount is expected back
            // exactly as 105.5m, so the fraction must survive storage.
            Service.InsertInvoiceAdjustment(id, 4, true, "10", "105.5", "سرویس");
            // Darsad_Porsant 5 of Price 2000 matches Value_Porsant 100 (5% × 2000). SanadId 0 is
            // stored as passed.
            Service.InsertSpeedInvoiceVaseteh(id, 0, 8, "5", "2000", "100");

            var adjustment = Db.Row("SELECT AdjustmentId, IsPercent, BaseValue, Amount, CommentLine FROM dbo.SpeedInvoiceAdjustment WHERE SpeedInvoiceId = " + id);
            Assert.Equal(4, adjustment["AdjustmentId"]);
            Assert.Equal(true, adjustment["IsPercent"]);
            Assert.Equal(10m, adjustment["BaseValue"]);
            Assert.Equal(105.5m, adjustment["Amount"]);
            Assert.Equal("سرویس", adjustment["CommentLine"]);
            var vaseteh = Db.Row("SELECT SanadId, VasetehId, Darsad_Porsant, Price, Value_Porsant FROM dbo.SpeedInvoiceVaseteh WHERE SpeedInvoiceId = " + id);
            Assert.Equal(0, vaseteh["SanadId"]);
            Assert.Equal(8, vaseteh["VasetehId"]);
            Assert.Equal(5m, vaseteh["Darsad_Porsant"]);
            Assert.Equal(2000m, vaseteh["Price"]);
            Assert.Equal(100m, vaseteh["Value_Porsant"]);
        }

        [Fact]
        public void GetSpeedInvoiceByIdGivesTheHeaderWithCustomerUserAndLocationNames()
        {
            // The customer id comes from Db.Insert, while the user and location use fixed ids 9
            // and 3, which the invoice row below refers to.
            int customer = Db.Insert("INSERT INTO dbo.Customer (FullName) VALUES (N'علی رضایی')");
            Db.Exec("INSERT INTO dbo.Users (UserId, UserName) VALUES (9, N'گارسون ۱') INSERT INTO dbo.RestInvoiceLocation (LocationId, LocationName) VALUES (3, N'سالن')");
            int id = Db.Insert("INSERT INTO dbo.SpeedInvoice (CustomerId, UserId, StatusId, LocationId, DeskNumber, Outer_Order, FewGuest, TotalDiscount, SumMaliat, SumAvarez, Description) " +
                               "VALUES (" + customer + ", 9, 2, 3, 12, 0, 4, 50, 90, 45, N'تولد')");

            // CustomerName, UserName and LocationName are expected to be filled from the Customer,
            // Users and RestInvoiceLocation rows that match the invoice's ids.
            var invoice = Service.GetSpeedInvoiceById(id);

            Assert.Equal(customer, invoice.CustomerId);
            Assert.Equal("علی رضایی", invoice.CustomerName);
            Assert.Equal(9, invoice.UserId);
            Assert.Equal("گارسون ۱", invoice.UserName);
            Assert.Equal(3, invoice.LocationId);
            Assert.Equal("سالن", invoice.LocationName);
            Assert.Equal(12m, invoice.DeskNumber);
            Assert.Equal(2, invoice.StatusId);
            Assert.Equal(4, invoice.FewGuest);
            Assert.Equal(50m, invoice.TotalDiscount);
            Assert.Equal(90m, invoice.SumMaliat);
            Assert.Equal(45m, invoice.SumAvarez);
            Assert.Equal("تولد", invoice.Description);
        }

        [Fact]
        public void GetStatusIdAndGetStatuOfEdittingReadTheInvoicesState()
        {
            int open = Invoice(9, 2, 3, 12);
            int closed = Invoice(9, 3, 3, 13);
            // Only the status-2 invoice gets Editting = 1, so the two GetStatuOfEditting results
            // tell the rows apart by that flag.
            Db.Exec("UPDATE dbo.SpeedInvoice SET Editting = 1 WHERE SpeedInvoiceId = " + open);

            Assert.Equal(2, Service.GetStatusId(open));
            Assert.Equal(3, Service.GetStatusId(closed));
            Assert.True(Service.GetStatuOfEditting(open));
            Assert.False(Service.GetStatuOfEditting(closed));
        }

        [Fact]
        public void GetRepeatedDeskNumberFindsOnlyAnOpenDineInInvoiceAtThatDesk()
        {
            // Each extra invoice differs from the open one in a single respect: status 3 at desk
            // 13, Outer_Order at desk 14, and location 4 at desk 15.
            int open = Invoice(9, 2, 3, 12);
            Invoice(9, 3, 3, 13);
            Invoice(9, 2, 3, 14, outer: true);
            Invoice(9, 2, 4, 15);

            // A match needs status 2, dine-in, and the same location and desk. Desks 13 to 15 each
            // fail one of these, desk 16 has no invoice, and every miss returns 0.
            Assert.Equal(open, Service.GetRepeatedDeskNumber(3, 12));
            Assert.Equal(0, Service.GetRepeatedDeskNumber(3, 13));
            Assert.Equal(0, Service.GetRepeatedDeskNumber(3, 14));
            Assert.Equal(0, Service.GetRepeatedDeskNumber(3, 15));
            Assert.Equal(0, Service.GetRepeatedDeskNumber(3, 16));
        }

        [Fact]
        public void FindSpeedInvoiceForUserIdListsTheUsersOpenRestaurantInvoices()
        {
            // Only the first two invoices are expected back. The others are left out for status 3,
            // SaveFlag 1, type "S" or user 8.
            int customer = Db.Insert("INSERT INTO dbo.Customer (FullName) VALUES (N'مهمان')");
            Db.Exec("INSERT INTO dbo.RestInvoiceLocation (LocationId, LocationName) VALUES (3, N'سالن')");
            int first = Invoice(9, 2, 3, 12, customerId: customer);
            int second = Invoice(9, 2, 0, 0, outer: true, customerId: customer);
            Invoice(9, 3, 3, 13, customerId: customer);
            Invoice(9, 2, 3, 14, saveFlag: 1, customerId: customer);
            Invoice(9, 2, 0, 0, type: "S", customerId: customer);
            Invoice(8, 2, 3, 15, customerId: customer);

            var list = Service.FindSpeedInvoiceForUserId(9);

            // The asserted order equals insertion order, and the outer invoice at location 0 is
            // still listed.
            Assert.Equal(new[] { first, second }, list.Select(i => i.SpeedInvoiceId));
            // Location 0 has no RestInvoiceLocation row, and its LocationName is expected to be an
            // empty string rather than null.
            Assert.Equal(new[] { "سالن", "" }, list.Select(i => i.LocationName));
            Assert.Equal(new[] { 12m, 0m }, list.Select(i => i.DeskNumber));
            Assert.Equal(new[] { false, true }, list.Select(i => i.Outer_Order));
            Assert.All(list, i => Assert.Equal("مهمان", i.CustomerName));
            Assert.All(list, i => Assert.Equal(100m, i.TotalPrice));
        }

        [Fact]
        public void ChangeLocationOfSpeedInvoiceMovesTheInvoiceToAnotherDesk()
        {
            int id = Invoice(9, 2, 3, 12);
            int other = Invoice(9, 2, 3, 13);

            // An empty string is the expected return when the move succeeds.
            Assert.Equal("", Service.ChangeLocationOfSpeedInvoice(id, 4, 20));

            Assert.Equal(4, Db.Scalar("SELECT LocationId FROM dbo.SpeedInvoice WHERE SpeedInvoiceId = " + id));
            Assert.Equal(20m, Db.Scalar("SELECT DeskNumber FROM dbo.SpeedInvoice WHERE SpeedInvoiceId = " + id));
            // The second invoice keeps desk 13, so the move changes only the row whose id was
            // passed.
            Assert.Equal(13m, Db.Scalar("SELECT DeskNumber FROM dbo.SpeedInvoice WHERE SpeedInvoiceId = " + other));
        }

        [Fact]
        public void DeleteInvoiceItemAndDeleteInvoiceAdjustmentClearOnlyThatInvoicesRows()
        {
            int id = Invoice(9, 2, 3, 12);
            int other = Invoice(9, 2, 3, 13);
            // Both invoices get item and adjustment rows, so the deletes below can be shown to
            // filter by SpeedInvoiceId.
            Db.Exec(string.Format("INSERT INTO dbo.SpeedInvoiceItem (SpeedInvoiceId, ProductId) VALUES ({0}, 1) INSERT INTO dbo.SpeedInvoiceItem (SpeedInvoiceId, ProductId) VALUES ({0}, 2) " +
                "INSERT INTO dbo.SpeedInvoiceItem (SpeedInvoiceId, ProductId) VALUES ({1}, 1) INSERT INTO dbo.SpeedInvoiceAdjustment (SpeedInvoiceId, AdjustmentId) VALUES ({0}, 1) " +
                "INSERT INTO dbo.SpeedInvoiceAdjustment (SpeedInvoiceId, AdjustmentId) VALUES ({1}, 1)", id, other));

            Service.DeleteInvoiceItem(id);
            Service.DeleteInvoiceAdjustment(id);

            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM dbo.SpeedInvoiceItem WHERE SpeedInvoiceId = " + id));
            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM dbo.SpeedInvoiceAdjustment WHERE SpeedInvoiceId = " + id));
            Assert.Equal(1, Db.Scalar("SELECT COUNT(*) FROM dbo.SpeedInvoiceItem WHERE SpeedInvoiceId = " + other));
            Assert.Equal(1, Db.Scalar("SELECT COUNT(*) FROM dbo.SpeedInvoiceAdjustment WHERE SpeedInvoiceId = " + other));
        }

        [Fact]
        public void DeleteSpeedInvoiceRemovesTheInvoiceWithItsRowsAndFreesItsDesk()
        {
            int id = Invoice(9, 2, 3, 12);
            int other = Invoice(9, 2, 3, 13);
            // LocationNumbers has one row per invoice with Status 1. After the delete, only the
            // row for the deleted invoice should change.
            Db.Exec(string.Format("INSERT INTO dbo.SpeedInvoiceItem (SpeedInvoiceId, ProductId) VALUES ({0}, 1) INSERT INTO dbo.SpeedInvoiceAdjustment (SpeedInvoiceId, AdjustmentId) VALUES ({0}, 1) " +
                "INSERT INTO dbo.SpeedInvoiceVaseteh (SpeedInvoiceId, VasetehId) VALUES ({0}, 1) INSERT INTO dbo.LocationNumbers (Status, SpeedInvoiceId) VALUES (1, {0}) " +
                "INSERT INTO dbo.LocationNumbers (Status, SpeedInvoiceId) VALUES (1, {1})", id, other));

            // An empty string is the expected return once the invoice and its item, adjustment and
            // Vaseteh rows are removed.
            Assert.Equal("", Service.DeleteSpeedInvoice(id));

            Assert.Equal(1, Db.Scalar("SELECT COUNT(*) FROM dbo.SpeedInvoice"));
            Assert.Equal(other, Db.Scalar("SELECT SpeedInvoiceId FROM dbo.SpeedInvoice"));
            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM dbo.SpeedInvoiceItem"));
            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM dbo.SpeedInvoiceAdjustment"));
            Assert.Equal(0, Db.Scalar("SELECT COUNT(*) FROM dbo.SpeedInvoiceVaseteh"));
            // The deleted invoice's desk row is expected to stay in the table with Status 0 and
            // SpeedInvoiceId 0, not be deleted.
            Assert.Equal(1, Db.Scalar("SELECT COUNT(*) FROM dbo.LocationNumbers WHERE Status = 0 AND SpeedInvoiceId = 0"));
            Assert.Equal(1, Db.Scalar("SELECT COUNT(*) FROM dbo.LocationNumbers WHERE Status = 1 AND SpeedInvoiceId = " + other));
        }

        [Fact]
        public void AFailedReadOrWriteOfTheInvoiceItsItemsOrAgentsIsReported()
        {
            // The product and invoice exist, so in each block below the Db.WithoutTable wrapper
            // around the named table is the only change.
            Db.Exec("INSERT INTO dbo.Product (ProductId, UOMId, ProductCode) VALUES (61, 2, N'K61')");
            int id = Invoice(9, 2, 3, 12);

            Db.WithoutTable("SpeedInvoiceItem", () =>
            {
                // Both the insert and the delete are expected to let the SqlException reach the
                // caller.
                Assert.Throws<SqlException>(() => Service.InsertInvoiceItem(id, 1, 61, 2, "", 4, 0));
                Assert.Throws<SqlException>(() => Service.DeleteInvoiceItem(id));
            });
            // This case calls SpeedInvoiceVasetehDA directly rather than going through Service.
            Db.WithoutTable("SpeedInvoiceVaseteh", () => Assert.Throws<SqlException>(() => new SpeedInvoiceVasetehDA().GetSpeedInvoiceVasetehBySpeedInvoiceId(id)));
            Db.WithoutTable("SpeedInvoice", () =>
                Assert.Throws<SqlException>(() => Service.UpdateRestInvoice(id, 7, 8, 3, 4, 15, true, "2000", "200", "100", "2100", "", "3.5", 5)));
        }
    }
}
