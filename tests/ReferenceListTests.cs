/*
 * Checks the service's reference-list reads: statuses, adjustments, menu tabs and buttons,
 * comments, prices, units, kitchens, locations, stores, banks, rooms, users and remote printers.
 * Each test inserts a few rows, calls a list or by-id method and compares names or chosen fields.
 * Where a method takes no criteria, the test sorts in memory by id, so only the set of rows is
 * checked. Where it takes a SQL tail, the order comes from that tail; otherwise the expected order
 * is the method's own. One test checks that failing reads raise SqlException rather than returning
 * nothing.
 */
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace IxleMex.Tests
{
    public class ReferenceListTests : ServiceTest
    {
        public ReferenceListTests(ServiceFixture fixture) : base(fixture) { }

        /// <summary>
        /// FindAllStatus takes no criteria, so the result is sorted by id here before the names are
        /// compared.
        /// </summary>
        [Fact]
        public void FindAllStatusListsTheStatusRows()
        {
            Db.Exec("INSERT INTO dbo.Status (StatusId, StatusName) VALUES (1, N'باز') INSERT INTO dbo.Status (StatusId, StatusName) VALUES (2, N'بسته')");

            var list = Service.FindAllStatus();

            Assert.Equal(new[] { "باز", "بسته" }, list.OrderBy(s => s.StatusId).Select(s => s.StatusName));
        }

        [Fact]
        public void FindAllAdjustmentTypeListsTheTypes()
        {
            Db.Exec("INSERT INTO dbo.AdjustmentType (AdjustmentTypeId, AdjustmentTypeName) VALUES (1, N'تخفیف') INSERT INTO dbo.AdjustmentType (AdjustmentTypeId, AdjustmentTypeName) VALUES (2, N'اضافه')");

            var list = Service.FindAllAdjustmentType();

            // Sorted by id in memory, so only each id's name is checked, not the order the service
            // returns.
            Assert.Equal(new[] { "تخفیف", "اضافه" }, list.OrderBy(t => t.AdjustmentTypeId).Select(t => t.AdjustmentTypeName));
        }

        [Fact]
        public void FindAllAdjustmentAndGetAdjustmentByIdGiveTheAdjustmentsWithTheirType()
        {
            Db.Exec("INSERT INTO dbo.AdjustmentType (AdjustmentTypeId, AdjustmentTypeName) VALUES (2, N'اضافه')");
            // Adjustment 1 is a percent value of 10 and adjustment 2 a fixed 15000, both of type
            // 2, with SarfaslId 7 and 8.
            Db.Exec("INSERT INTO dbo.Adjustment (AdjustmentId, AdjustmentTypeId, SarfaslId, AdjustmentName, IsPercent, BaseValue) VALUES (1, 2, 7, N'سرویس', 1, 10)");
            Db.Exec("INSERT INTO dbo.Adjustment (AdjustmentId, AdjustmentTypeId, SarfaslId, AdjustmentName, IsPercent, BaseValue) VALUES (2, 2, 8, N'بسته بندی', 0, 15000)");

            var list = Service.FindAllAdjustment();
            var one = Service.GetAdjustmentById(1);

            Assert.Equal(new[] { "سرویس", "بسته بندی" }, list.OrderBy(a => a.AdjustmentId).Select(a => a.AdjustmentName));
            Assert.Equal(new[] { 10m, 15000m }, list.OrderBy(a => a.AdjustmentId).Select(a => a.BaseValue));
            // IsPercent stored as 1 reads back true. The type name arrives through
            // theAdjusmentType, so GetAdjustmentById must join AdjustmentType.
            Assert.Equal(new object[] { "سرویس", true, 10m, 7, "اضافه" },
                new object[] { one.AdjustmentName, one.IsPercent, one.BaseValue, one.SarfaslId, one.theAdjusmentType.AdjustmentTypeName });
        }

        [Fact]
        public void FindAllPPC_ProductMenuCategoryListsTheCategoriesMatchingTheCriteria()
        {
            Db.Exec("INSERT INTO dbo.PPC_ProductMenuCategory (PPC_ProductMenuCategoryId, CategoryName, CategoryOrder) VALUES (1, N'غذا', 2)");
            Db.Exec("INSERT INTO dbo.PPC_ProductMenuCategory (PPC_ProductMenuCategoryId, CategoryName, CategoryOrder) VALUES (2, N'نوشیدنی', 1)");
            // The first two categories leave IsActive unset yet pass IsActive = 1, which shows the
            // column defaults to active; only row 3 sets it to 0.
            Db.Exec("INSERT INTO dbo.PPC_ProductMenuCategory (PPC_ProductMenuCategoryId, CategoryName, CategoryOrder, IsActive) VALUES (3, N'قدیمی', 0, 0)");

            var list = Service.FindAllPPC_ProductMenuCategory(" WHERE IsActive = 1 ORDER BY CategoryOrder");

            // CategoryOrder 1 sorts before 2, which reverses the insert order.
            Assert.Equal(new[] { "نوشیدنی", "غذا" }, list.Select(c => c.CategoryName));
        }

        [Fact]
        public void FindAllPPC_ProductMenuAndProductMenuFindDTOListTheTabsMatchingTheCriteria()
        {
            // Only the first tab sets Shenaseh; the other tabs leave it unset.
            Db.Exec("INSERT INTO dbo.PPC_ProductMenu (PPC_ProductMenuId, PPC_ProductMenuCategoryId, TabName, TabOrder, Shenaseh) VALUES (1, 1, N'پیتزا', 2, 5)");
            Db.Exec("INSERT INTO dbo.PPC_ProductMenu (PPC_ProductMenuId, PPC_ProductMenuCategoryId, TabName, TabOrder) VALUES (2, 1, N'ساندویچ', 1)");
            Db.Exec("INSERT INTO dbo.PPC_ProductMenu (PPC_ProductMenuId, PPC_ProductMenuCategoryId, TabName, TabOrder) VALUES (3, 2, N'دوغ', 1)");

            // Both reads ask for category 1, so tab 3 of category 2 is left out of each.
            var tabs = Service.FindAllPPC_ProductMenu(" WHERE PPC_ProductMenuCategoryId = 1 ORDER BY TabOrder");
            var dtos = Service.ProductMenuFindDTO(" WHERE PPC_ProductMenuCategoryId = 1 ORDER BY TabOrder");

            Assert.Equal(new[] { "ساندویچ", "پیتزا" }, tabs.Select(t => t.TabName));
            // The DTO carries the id as ProductMenuId, and the unset Shenaseh of the second tab
            // reads as 0.
            Assert.Equal(new[] { "2 ساندویچ 0", "1 پیتزا 5" }, dtos.Select(d => d.ProductMenuId + " " + d.TabName + " " + d.Shenaseh));
        }

        [Fact]
        public void FindAllPPC_ProductMenuItemAndProductMenuItemFindDTOListTheButtonsOfATab()
        {
            Db.Exec("INSERT INTO dbo.Product (ProductId, AnbarId, ProductCode, ProductName, SalePrice, KitchenId) VALUES (10, 1, N'101', N'پیتزا مخصوص', 250000, 2)");
            Db.Exec("INSERT INTO dbo.Product (ProductId, AnbarId, ProductCode, ProductName, SalePrice, KitchenId) VALUES (11, 1, N'102', N'پیتزا سبزیجات', 200000, 2)");
            // Stock rows 20 and 21 tie the buttons to products 10 and 11.
            Db.Exec("INSERT INTO dbo.Product_Anbar (Product_AnbarId, ProductId, AnbarId) VALUES (20, 10, 1) INSERT INTO dbo.Product_Anbar (Product_AnbarId, ProductId, AnbarId) VALUES (21, 11, 1)");
            Db.Exec("INSERT INTO dbo.PPC_ProductMenuItem (PPC_ProductMenuItemId, PPC_ProductMenuId, ButtonNo, Product_AnbarID, ProductCode, ProductMinName) VALUES (30, 1, 2, 20, N'101', N'مخصوص')");
            Db.Exec("INSERT INTO dbo.PPC_ProductMenuItem (PPC_ProductMenuItemId, PPC_ProductMenuId, ButtonNo, Product_AnbarID, ProductCode, ProductMinName) VALUES (31, 1, 1, 21, N'102', N'سبزیجات')");
            Db.Exec("INSERT INTO dbo.PPC_ProductMenuItem (PPC_ProductMenuItemId, PPC_ProductMenuId, ButtonNo, Product_AnbarID, ProductCode, ProductMinName) VALUES (32, 2, 1, 20, N'101', N'دیگر')");

            var items = Service.FindAllPPC_ProductMenuItem(" WHERE PPC_ProductMenuId = 1 ORDER BY ButtonNo");
            // The DTO criteria qualify columns with the table name, since the query behind it also
            // reads product data.
            var dtos = Service.ProductMenuItemFindDTO(" WHERE dbo.PPC_ProductMenuItem.PPC_ProductMenuId = 1 ORDER BY dbo.PPC_ProductMenuItem.ButtonNo");

            Assert.Equal(new[] { "31 21 سبزیجات", "30 20 مخصوص" }, items.Select(i => i.PPC_ProductMenuItemId + " " + i.Product_AnbarID + " " + i.ProductMinName));
            // Each DTO resolves its Product_AnbarID to the product's id, name, sale price and
            // kitchen. Button 1 (item 31) comes first by ButtonNo, and item 32 of tab 2 is left
            // out.
            Assert.Equal(new[] { "31 1 11 سبزیجات پیتزا سبزیجات 200000 2", "30 1 10 مخصوص پیتزا مخصوص 250000 2" },
                dtos.Select(d => d.ProductMenuItemId + " " + d.ProductMenuId + " " + d.ProductId + " " + d.ProductMinName + " " + d.ProductName + " " + d.SalePrice.ToString("0") + " " + d.KitchenId));
        }

        [Fact]
        public void FindAllRestInvoiceCommentListsTheComments()
        {
            Db.Exec("INSERT INTO dbo.RestInvoiceComment (RestInvoiceCommentId, RestInvoiceComment, PriceAddedValue) VALUES (1, N'بدون پیاز', 0)");
            Db.Exec("INSERT INTO dbo.RestInvoiceComment (RestInvoiceCommentId, RestInvoiceComment, PriceAddedValue) VALUES (2, N'پنیر اضافه', 30000)");

            // Sorted by id; PriceAddedValue comes back as a decimal, 0 for the first comment and
            // 30000 for the second.
            var list = Service.FindAllRestInvoiceComment().OrderBy(c => c.RestInvoiceCommentId).ToList();

            Assert.Equal(new[] { "بدون پیاز", "پنیر اضافه" }, list.Select(c => c.RestInvoiceComment));
            Assert.Equal(new[] { 0m, 30000m }, list.Select(c => c.PriceAddedValue));
        }

        [Fact]
        public void FindAllRestInvoiceCommentMenuAndRestInvoiceCommentMenuFindDTOListTheCommentTabs()
        {
            Db.Exec("INSERT INTO dbo.RestInvoiceCommentMenu (RestInvoiceCommentMenuId, TabName, TabOrder, Shenaseh) VALUES (1, N'پیتزا', 2, 4)");
            Db.Exec("INSERT INTO dbo.RestInvoiceCommentMenu (RestInvoiceCommentMenuId, TabName, TabOrder) VALUES (2, N'نوشیدنی', 1)");
            Db.Exec("INSERT INTO dbo.RestInvoiceCommentMenu (RestInvoiceCommentMenuId, TabName, TabOrder, IsActive) VALUES (3, N'قدیمی', 3, 0)");

            // FindAllRestInvoiceCommentMenu takes no criteria and also returns inactive tab 3.
            var all = Service.FindAllRestInvoiceCommentMenu();
            var active = Service.RestInvoiceCommentMenuFindDTO(" WHERE IsActive = 1 ORDER BY TabOrder");

            // Only tab 1 sets Shenaseh; the others read 0.
            Assert.Equal(new[] { "پیتزا 4", "نوشیدنی 0", "قدیمی 0" }, all.OrderBy(m => m.RestInvoiceCommentMenuId).Select(m => m.TabName + " " + m.Shenaseh));
            // IsActive = 1 drops tab 3, and TabOrder puts tab 2 (order 1) before tab 1 (order 2).
            Assert.Equal(new[] { 2, 1 }, active.Select(m => m.RestInvoiceCommentMenuId));
        }

        [Fact]
        public void FindAllRestInvoiceCommentMenuItemAndRestInvoiceCommentMenuItemFindDTOListTheCommentButtons()
        {
            Db.Exec("INSERT INTO dbo.RestInvoiceComment (RestInvoiceCommentId, RestInvoiceComment) VALUES (1, N'بدون پیاز') INSERT INTO dbo.RestInvoiceComment (RestInvoiceCommentId, RestInvoiceComment) VALUES (2, N'تند')");
            Db.Exec("INSERT INTO dbo.RestInvoiceCommentMenu (RestInvoiceCommentMenuId, TabName) VALUES (1, N'پیتزا') INSERT INTO dbo.RestInvoiceCommentMenu (RestInvoiceCommentMenuId, TabName) VALUES (2, N'ساندویچ')");
            Db.Exec("INSERT INTO dbo.RestInvoiceCommentMenuItem (RestInvoiceCommentMenuItemId, RestInvoiceCommentMenuId, ButtonNo, RestInvoiceCommentId, CommentMinName) VALUES (10, 1, 2, 1, N'بی پیاز')");
            Db.Exec("INSERT INTO dbo.RestInvoiceCommentMenuItem (RestInvoiceCommentMenuItemId, RestInvoiceCommentMenuId, ButtonNo, RestInvoiceCommentId, CommentMinName) VALUES (11, 1, 1, 2, N'تند')");
            Db.Exec("INSERT INTO dbo.RestInvoiceCommentMenuItem (RestInvoiceCommentMenuItemId, RestInvoiceCommentMenuId, ButtonNo, RestInvoiceCommentId, CommentMinName) VALUES (12, 2, 1, 2, N'تند')");

            // The full list returns all three buttons of both tabs, checked after sorting by id.
            var all = Service.FindAllRestInvoiceCommentMenuItem();
            var ofTab = Service.RestInvoiceCommentMenuItemFindDTO(" WHERE dbo.RestInvoiceCommentMenuItem.RestInvoiceCommentMenuId = 1 ORDER BY dbo.RestInvoiceCommentMenuItem.ButtonNo");

            Assert.Equal(new[] { "10 1 1 بی پیاز", "11 1 2 تند", "12 2 2 تند" },
                all.OrderBy(i => i.RestInvoiceCommentMenuItemId).Select(i => i.RestInvoiceCommentMenuItemId + " " + i.RestInvoiceCommentMenuId + " " + i.RestInvoiceCommentId + " " + i.CommentMinName));
            // The DTO for tab 1 orders by ButtonNo, so item 11 on button 1 comes before item 10 on
            // button 2.
            Assert.Equal(new[] { "11 1 تند", "10 2 بی پیاز" }, ofTab.Select(i => i.RestInvoiceCommentMenuItemId + " " + i.ButtonNo + " " + i.CommentMinName));
        }

        [Fact]
        public void FindAllPro_SellTypeListsThePricesOfAProduct()
        {
            Db.Exec("INSERT INTO dbo.Pro_SellType (Pro_SellTypeId, ProductId, SellTypeId, Price) VALUES (1, 10, 1, 250000)");
            Db.Exec("INSERT INTO dbo.Pro_SellType (Pro_SellTypeId, ProductId, SellTypeId, Price) VALUES (2, 10, 2, 270000)");
            Db.Exec("INSERT INTO dbo.Pro_SellType (Pro_SellTypeId, ProductId, SellTypeId, Price) VALUES (3, 11, 1, 90000)");

            // Product 10 has two sell-type prices and product 11 one; the criteria keep product
            // 10's, ordered by sell type.
            var list = Service.FindAllPro_SellType(" WHERE ProductId = 10 ORDER BY SellTypeId");

            Assert.Equal(new[] { "1 250000", "2 270000" }, list.Select(p => p.SellTypeId + " " + p.Price.ToString("0")));
        }

        [Fact]
        public void FindAllPro_UOMAndProUOMGetByCodeGiveTheUnitsOfProducts()
        {
            Db.Exec("INSERT INTO dbo.UOM (UOMId, UOMName) VALUES (2, N'جعبه')");
            Db.Exec("INSERT INTO dbo.Pro_UOM (Pro_UOMId, ProductId, UOMId, ConvertionFactor, SalePrice, ProductCode) VALUES (1, 10, 2, 12, 1200000, N'101-12')");
            // Only the second unit row sets MasrafkonandehPrice and PercentDiscount, so the first
            // reads PercentDiscount 0 below.
            Db.Exec("INSERT INTO dbo.Pro_UOM (Pro_UOMId, ProductId, UOMId, ConvertionFactor, SalePrice, ProductCode, MasrafkonandehPrice, PercentDiscount) VALUES (2, 11, 2, 6, 500000, N'102-6', 550000, 5)");

            var list = Service.FindAllPro_UOM().OrderBy(p => p.Pro_UOMId).ToList();
            var one = Service.ProUOMGetByCode("102-6");

            Assert.Equal(new[] { "101-12 12 1200000 0", "102-6 6 500000 5" },
                list.Select(p => p.ProductCode + " " + p.ConvertionFactor.ToString("0") + " " + p.SalePrice.ToString("0") + " " + p.PercentDiscount.ToString("0")));
            // ProUOMGetByCode matches the Pro_UOM row's own code "102-6" and joins the unit name
            // through UOMId 2.
            Assert.Equal(new object[] { 2, 11, 6m, "جعبه" }, new object[] { one.Pro_UOMId, one.ProductId, one.ConvertionFactor, one.TheUOM.UOMName });
        }

        [Fact]
        public void FindAllUOMAndUOMGetByIdGiveTheUnits()
        {
            Db.Exec("INSERT INTO dbo.UOM (UOMId, UOMName) VALUES (1, N'عدد') INSERT INTO dbo.UOM (UOMId, UOMName) VALUES (2, N'جعبه')");

            // FindAllUOM is sorted by id here; UOMGetById returns the single unit with id 2.
            Assert.Equal(new[] { "عدد", "جعبه" }, Service.FindAllUOM().OrderBy(u => u.UOMId).Select(u => u.UOMName));
            Assert.Equal("جعبه", Service.UOMGetById(2).UOMName);
        }

        [Fact]
        public void FindAllKitchenListsTheKitchens()
        {
            Db.Exec("INSERT INTO dbo.Kitchen (KitchenId, KitchenName, PrinterName) VALUES (1, N'آشپزخانه گرم', N'P1') INSERT INTO dbo.Kitchen (KitchenId, KitchenName, PrinterName) VALUES (2, N'بار', N'P2')");

            // Kitchens are compared by name after sorting by id, so printer names are not checked.
            Assert.Equal(new[] { "آشپزخانه گرم", "بار" }, Service.FindAllKitchen().OrderBy(k => k.KitchenId).Select(k => k.KitchenName));
        }

        [Fact]
        public void FindAllLocationAndFindLocationByIdGiveTheHalls()
        {
            Db.Exec("INSERT INTO dbo.RestInvoiceLocation (LocationId, LocationName, FewButton) VALUES (1, N'سالن', 20) INSERT INTO dbo.RestInvoiceLocation (LocationId, LocationName, FewButton) VALUES (2, N'حیاط', 8)");

            // Locations are sorted by id; FindLocationById returns location 2 by its key.
            Assert.Equal(new[] { "سالن", "حیاط" }, Service.FindAllLocation().OrderBy(l => l.LocationId).Select(l => l.LocationName));
            Assert.Equal("حیاط", Service.FindLocationById(2).LocationName);
        }

        [Fact]
        public void FindAllAnbarListsTheStores()
        {
            Db.Exec("INSERT INTO dbo.Anbar (AnbarId, AnbarName, Description) VALUES (1, N'انبار اصلی', N'زیرزمین') INSERT INTO dbo.Anbar (AnbarId, AnbarName) VALUES (2, N'انبار فروشگاه')");

            var list = Service.FindAllAnbar().OrderBy(a => a.AnbarId).ToList();

            // Each store's name and description are joined with "|"; the second store sets no
            // description.
            Assert.Equal(new[] { "انبار اصلی|زیرزمین", "انبار فروشگاه|" }, list.Select(a => a.AnbarName + "|" + a.Description));
        }

        [Fact]
        public void FindAllBankAccountsListsTheAccountsMatchingTheCriteria()
        {
            Db.Exec("INSERT INTO dbo.BankAccounts (AccountId, BankId, BranchName, AccountNumber, Pos_Connected) VALUES (1, 1, N'مرکزی', N'111', 1)");
            Db.Exec("INSERT INTO dbo.BankAccounts (AccountId, BankId, BranchName, AccountNumber, Pos_Connected) VALUES (2, 2, N'ونک', N'222', 1)");
            Db.Exec("INSERT INTO dbo.BankAccounts (AccountId, BankId, BranchName, AccountNumber, Pos_Connected) VALUES (3, 2, N'پونک', N'333', 0)");

            // No account sets IsActive, yet accounts 1 and 2 pass IsActive = 1, so the default is
            // active; account 3 is excluded by Pos_Connected 0.
            var list = Service.FindAllBankAccounts(" WHERE Pos_Connected = 1 AND IsActive = 1 ORDER BY AccountId");

            Assert.Equal(new[] { "111 مرکزی", "222 ونک" }, list.Select(a => a.AccountNumber + " " + a.BranchName));
        }

        [Fact]
        public void FindAllBanksListsTheBanks()
        {
            Db.Exec("INSERT INTO dbo.Banks (BankId, BankName) VALUES (1, N'ملت') INSERT INTO dbo.Banks (BankId, BankName) VALUES (2, N'ملی')");

            // Banks are compared by name after sorting by id.
            Assert.Equal(new[] { "ملت", "ملی" }, Service.FindAllBanks().OrderBy(b => b.BankId).Select(b => b.BankName));
        }

        [Fact]
        public void FindAllSellTypeListsTheSellTypes()
        {
            Db.Exec("INSERT INTO dbo.SellType (SellTypeId, SellTypeName) VALUES (1, N'عادی') INSERT INTO dbo.SellType (SellTypeId, SellTypeName) VALUES (2, N'همکار')");

            // Sell types are compared by name after sorting by id.
            Assert.Equal(new[] { "عادی", "همکار" }, Service.FindAllSellType().OrderBy(t => t.SellTypeId).Select(t => t.SellTypeName));
        }

        [Fact]
        public void GetAllRoomListsTheTakenRoomsAndGetRoomByRoomNumberGivesItsGuest()
        {
            // Room 103 has status 0 and customer 0. GetAllRoom must return only rooms 101 and 102,
            // whose numbers are sorted here because no order is given.
            Db.Exec("INSERT INTO dbo.Room (RoomNumber, Room_CustomerId, RoomStatus) VALUES (N'101', 5, 1) INSERT INTO dbo.Room (RoomNumber, Room_CustomerId, RoomStatus) VALUES (N'102', 6, 1)");
            Db.Exec("INSERT INTO dbo.Room (RoomNumber, Room_CustomerId, RoomStatus) VALUES (N'103', 0, 0)");

            Assert.Equal(new[] { "101", "102" }, Service.GetAllRoom().Select(r => r.RoomNumber).OrderBy(n => n));
            // GetRoomByRoomNumber matches the room number as text and returns its Room_CustomerId.
            Assert.Equal(6, Service.GetRoomByRoomNumber("102").Room_CustomerId);
        }

        [Fact]
        public void GetRoom_CustomerByRoom_CustomerIdGivesTheGuestCustomer()
        {
            // Db.Insert yields the customer's generated id, which Room_Customer row 6 points to.
            var customer = Db.Insert("INSERT INTO dbo.Customer (CustomerCode, FullName) VALUES (N'5', N'علی رضایی')");
            Db.Exec("INSERT INTO dbo.Room_Customer (Room_CustomerId, CustomerId) VALUES (6, " + customer + ")");

            var guest = Service.GetRoom_CustomerByRoom_CustomerId(6);

            // The guest row carries the whole customer through TheCustomer, checked by its full
            // name.
            Assert.Equal(new object[] { customer, "علی رضایی" }, new object[] { guest.CustomerId, guest.TheCustomer.FullName });
        }

        [Fact]
        public void GetAllUserFindAllUserAndGetUserByIdGiveTheUsers()
        {
            // User 1 is a supervisor and user 2 sets no flags. User 3 has IsActive 0 and
            // CanResendAnbargardaniFromAndroid 1.
            Db.Exec("INSERT INTO dbo.Users (UserId, UserName, UserPassword, SuperVisor) VALUES (1, N'مدیر', N'x1', 1) INSERT INTO dbo.Users (UserId, UserName, UserPassword) VALUES (2, N'بهرام', N'x2')");
            Db.Exec("INSERT INTO dbo.Users (UserId, UserName, UserPassword, IsActive, CanResendAnbargardaniFromAndroid) VALUES (3, N'آرش', N'x3', 0, 1)");

            var active = Service.GetAllUser(" WHERE IsActive = 1");
            var supervisors = Service.FindAllUser(" WHERE SuperVisor = 1");
            var one = Service.GetUserById(3);

            // No ORDER BY is passed, yet the names come back in a fixed order that is not id
            // order, so GetAllUser applies its own ordering.
            Assert.Equal(new[] { "بهرام", "مدیر" }, active.Select(u => u.UserName));
            // Only user 1 matches SuperVisor = 1; users inserted without the flag do not.
            Assert.Equal(new[] { "مدیر x1" }, supervisors.Select(u => u.UserName + " " + u.UserPassword));
            // GetUserById ignores IsActive and returns inactive user 3 with both flags.
            Assert.Equal(new object[] { "آرش", "x3", false, true }, new object[] { one.UserName, one.UserPassword, one.IsActive, one.CanResendAnbargardaniFromAndroid });
        }

        [Fact]
        public void AFailedReadOfUsersOrOfAnAdjustmentIsReportedNotGivenAsNone()
        {
            // The column UserNam does not exist, so the query is rejected; both list reads must
            // throw rather than return an empty list.
            Assert.Throws<SqlException>(() => Service.GetAllUser(" WHERE UserNam = N'مدیر'"));
            Assert.Throws<SqlException>(() => Service.FindAllUser(" WHERE UserNam = N'مدیر'"));
            // With the table unavailable, by-id reads must throw rather than return a missing or
            // empty object.
            Db.WithoutTable("Users", () => Assert.Throws<SqlException>(() => Service.GetUserById(1)));
            Db.WithoutTable("Adjustment", () => Assert.Throws<SqlException>(() => Service.GetAdjustmentById(1)));
        }

        [Fact]
        public void GetAllRemotePrinterAndGetRemotePrinterByIdGiveThePrinters()
        {
            Db.Exec("INSERT INTO dbo.RemotePrinter (RemotePrinterId, RemotePrinterName, PrinterName, PaperName, FewPrint) VALUES (1, N'صندوق', N'EPSON', N'80mm', 2)");
            Db.Exec("INSERT INTO dbo.RemotePrinter (RemotePrinterId, RemotePrinterName, PrinterName) VALUES (2, N'بار', N'XP')");

            // An empty criteria string lists every printer. They come back in the reverse of id
            // order, so the method orders them itself.
            var list = Service.GetAllRemotePrinter("");
            var one = Service.GetRemotePrinterById(1);

            Assert.Equal(new[] { "بار", "صندوق" }, list.Select(p => p.RemotePrinterName));
            // Printer 1 reads back its printer name, paper name and copy count of 2.
            Assert.Equal(new object[] { "EPSON", "80mm", 2 }, new object[] { one.PrinterName, one.PaperName, one.FewPrint });
        }
    }
}
