/*
 * Checks report printing of tickets, restaurant and shop invoices, kitchen prints and user
 * templates. Each test seeds invoices, printers and per-PC settings through PrintSeed, calls a
 * Service print method, then inspects the text that Prints() gives for each job. That text has
 * header lines for printer, copies, report title and template, then "Variable" lines, then tables
 * of "Row:" lines with cells separated by " | ". PrintSeed.Rows turns one named table into cell
 * arrays, so the cell positions in the assertions follow the report's column order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IxleMex.MODEL.DA;
using Xunit;

namespace IxleMex.Tests
{
    public class PrintTests : ServiceTest
    {
        /// <summary>
        /// Title of the invoice-items table that Rows looks for in each print.
        /// </summary>
        private const string Items = "اطلاعات اقلام فاکتور";
        /// <summary>
        /// Each test instance gets its own seed, so its product set covers only that test's
        /// invoices.
        /// </summary>
        private readonly PrintSeed seed = new PrintSeed();

        public PrintTests(ServiceFixture fixture) : base(fixture) { }

        [Fact]
        public void BelitPrintPrintsTheTicketOnTheRemotePrinter()
        {
            // Remote printer 1, named "ticket", with 2 copies; BelitPrint picks it by the printer
            // id passed in.
            seed.Printer(1, "ticket", 2);

            // Ticket 77 on printer 1 for user "ali" with 3 guests; each value reappears as a
            // Variable line below.
            Service.BelitPrint(77, 1, "ali", 3);

            string print = Assert.Single(Prints());
            Assert.StartsWith("Printer: ticket\nCopies: 2\nReport:  بلیط شماره 77\nTemplate: Belit.mrt\n", print);
            // The expected date is today's date converted with the same CommonDA.MiladiToShamsi
            // call.
            Assert.Contains("Variable BelitDate: " + new CommonDA().MiladiToShamsi(DateTime.Now) + "\n", print);
            Assert.Contains("Variable FewGuest: 3\n", print);
            Assert.Contains("Variable BelitId: 77\n", print);
            Assert.Contains("Variable Kalam: لحظه پيروزي", print);
            Assert.Contains("Variable UserName: ali\n", print);
        }

        [Fact]
        public void RestSpeedInvoicePrintForCustomerPrintsTheInvoiceOnTheRemotePrinter()
        {
            seed.Printer(1, "front", 2);
            // Product 11 (place 1, quantity 2) and product 12 (place 2, kitchen 5, quantity 1),
            // both priced 1000 by the seed.
            int id = seed.Invoice((11, "چای", 1, 0, 2m), (12, "کباب", 2, 5, 1m));

            Service.RestSpeedInvoicePrintForCustomer(id, false, 1);

            string print = Assert.Single(Prints());
            Assert.StartsWith("Printer: front\nCopies: 2\nReport:  فاکتور شماره " + id + "\nTemplate: InvoiceD.mrt\n", print);
            Assert.Contains("Row: " + id + " | ", print);
            Assert.Contains(" | ali | 2024-03-20 00:00:00 | ", print);
            Assert.Contains(" | 12:30:15 | سفارش | 0.00 | False | 12 | 4 |  | سالن | 14030101123015" + id + " | لحظه پيروزي", print);
            Assert.Contains(" | 1001 | مشتری نقدی | ", print);
            // Cells 8 to 14 of each item row hold the seeded code, name, unit name twice,
            // FewInUOM, quantity and unit price, with three and two decimals.
            Assert.Equal(new[] { "P11 | چای | عدد | عدد | 1.000 | 2.000 | 1000.00", "P12 | کباب | عدد | عدد | 1.000 | 1.000 | 1000.00" },
                PrintSeed.Rows(print, Items).Select(r => string.Join(" | ", r.Skip(8).Take(7))));
        }

        [Fact]
        public void RestSpeedInvoicePrintForModirPrintsTheInvoiceOnTheManagersPrinter()
        {
            // The manager's printer name is keyed by this machine's host name, while the copy
            // count is keyed by "localhost". Both lookups must succeed for the header to read
            // "modir" with 3 copies.
            seed.Pc(PrintSeed.Host, "DefaultRestModirPrinterName", "modir");
            seed.Pc("localhost", "FewPrintModir", 3);
            int id = seed.Invoice((12, "کباب", 2, 5, 1m));

            Service.RestSpeedInvoicePrintForModir(id, false);

            string print = Assert.Single(Prints());
            Assert.StartsWith("Printer: modir\nCopies: 3\nReport:  فاکتور شماره " + id + "\nTemplate: InvoiceD.mrt\n", print);
            Assert.Equal("کباب", Assert.Single(PrintSeed.Rows(print, Items))[9]);
        }

        [Fact]
        public void SpeedInvoiceMarketPrintForCustomerPrintsTheShopInvoiceOnTheRemotePrinter()
        {
            seed.Printer(1, "shop", 1);
            // Both items have place and kitchen 0. Quantities 2 and 5 give line totals 2000 and
            // 5000.
            int id = seed.Invoice((21, "شیر", 0, 0, 2m), (22, "نان", 0, 0, 5m));

            Service.SpeedInvoiceMarketPrintForCustomer(id, 4, false, 1);

            string print = Assert.Single(Prints());
            Assert.StartsWith("Printer: shop\nCopies: 1\nReport:  فاکتور شماره " + id + "\nTemplate: InvoiceS.mrt\n", print);
            Assert.Contains(" | 1001 | مشتری نقدی | ", print);
            // In the shop layout, cells 9, 13 and 17 hold name, quantity and line total, e.g. 5 ×
            // 1000 = 5000.00 for the second item.
            Assert.Equal(new[] { "شیر 2.000 2000.00", "نان 5.000 5000.00" }, PrintSeed.Rows(print, Items).Select(r => r[9] + " " + r[13] + " " + r[17]));
        }

        [Fact]
        public void NothingIsPrintedOnAnUnknownPrinterOrOneWithNoCopies()
        {
            // Printer 1 exists but has 0 copies, and printer 9 does not exist. The loop sends
            // every kind of print to both.
            seed.Printer(1, "off", 0);
            int id = seed.Invoice((11, "چای", 1, 0, 2m));

            foreach (int printer in new[] { 1, 9 })
            {
                Service.BelitPrint(77, printer, "ali", 3);
                Service.RestSpeedInvoicePrintForCustomer(id, false, printer);
                Service.SpeedInvoiceMarketPrintForCustomer(id, 1, false, printer);
            }

            // No call may print, and none may throw, since an exception would end the test before
            // this check.
            Assert.Empty(Prints());
        }

        /// <summary>
        /// The _Kit setup text decides which columns remain. With "ProductFanniCode" the fanni code
        /// column stays and shows F11. With "ShahreBazi", alone or after "Kit,", the FirstTime,
        /// EndTime and TimeWork columns stay. With an empty value none of them remain, so each read
        /// falls back to "".
        /// </summary>
        [Theory]
        [InlineData("", "", "")]
        [InlineData("ProductFanniCode", "F11", "")]
        [InlineData("Kit,ShahreBazi", "", "10:00 | 11:30 | 180")]
        [InlineData("ShahreBazi", "", "10:00 | 11:30 | 180")]
        public void TheKitSettingKeepsOrRemovesTheFanniCodeAndTimeColumns(string kit, string fanniCode, string times)
        {
            seed.Printer(1, "front", 1);
            Db.Exec("INSERT INTO dbo.Setup1 (Name, StringValue) VALUES (N'_Kit', N'" + kit + "')");
            int id = seed.Invoice((11, "چای", 1, 0, 2m));
            // Gives every invoice line a start and end time, which show in the print only while
            // the time columns are kept.
            Db.Exec("UPDATE dbo.SpeedInvoiceItem SET FirstTime = N'10:00', EndTime = N'11:30'");

            Service.RestSpeedInvoicePrintForCustomer(id, false, 1);
            Service.SpeedInvoiceMarketPrintForCustomer(id, 1, false, 1);

            foreach (string print in Prints())
            {
                // Takes the "Columns:" line of the items table, drops its 9-character "Columns: "
                // prefix and splits the names, so cells are found by column name rather than a
                // fixed position.
                var columns = print.Split('\n').Single(l => l.StartsWith("Columns: JozPrice")).Substring(9).Split(new[] { " | " }, StringSplitOptions.None).ToList();
                var row = PrintSeed.Rows(print, Items).Single();
                Assert.Equal(fanniCode, columns.Contains("ProductFanniCode") ? row[columns.IndexOf("ProductFanniCode")] : "");
                // Reads three cells from FirstTime onward: the two times set above and the
                // TimeWork value.
                Assert.Equal(times, columns.Contains("TimeWork") ? string.Join(" | ", row.Skip(columns.IndexOf("FirstTime")).Take(3)) : "");
            }
            // Both invoices must have printed; otherwise the loop above would have checked
            // nothing.
            Assert.Equal(2, Prints().Count);
        }

        /// <summary>
        /// Two separate IxleMex instances print one after another. Afterwards, the private static
        /// PagePainting event of StiPage must hold exactly one handler, so each print must leave
        /// only a single handler attached no matter what ran earlier.
        /// </summary>
        [Fact]
        public void EachPrintLeavesOneWatermarkPainterWhateverRanBefore()
        {
            seed.Printer(1, "ticket", 1);

            new IxleMex().BelitPrint(77, 1, "ali", 3);
            new IxleMex().BelitPrint(78, 1, "ali", 3);

            var painters = (Delegate)typeof(Stimulsoft.Report.Components.StiPage).GetField("PagePainting", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Assert.Single(painters.GetInvocationList());
        }

        /// <summary>
        /// For each report key, the PC setting "&lt;key&gt;_RepDefaultName" names the template. A
        /// StiUserReport row under that key with that name is printed from its 3-byte stream. A row
        /// under another name produces no print at all, rather than falling back to the built-in
        /// template.
        /// </summary>
        [Theory]
        [InlineData("Belit", true)]
        [InlineData("Belit", false)]
        [InlineData("InvoiceD", true)]
        [InlineData("InvoiceD", false)]
        [InlineData("InvoiceS", true)]
        [InlineData("InvoiceS", false)]
        [InlineData("PrintForKitchen", true)]
        [InlineData("PrintForKitchen", false)]
        [InlineData("PrintForKitchenEdited", true)]
        [InlineData("PrintForKitchenEdited", false)]
        public void AUserTemplateIsChosenByNameAndAMissingOneGivesNoPrint(string key, bool stored)
        {
            seed.Printer(1, "front", 1);
            // Kitchen 5 prints once to "kebab"; product 12 belongs to kitchen 5, which the kitchen
            // reprint and the edited-order print use.
            seed.Kitchen(5, "کباب", "kebab", 1);
            int id = seed.Invoice((12, "کباب", 2, 5, 1m));
            seed.Edited(id, 12, "کباب", 2, 5);
            seed.Pc("localhost", "FewPrintCustomer", 1);
            seed.Pc(PrintSeed.Host, key + "_RepDefaultName", "طرح من");
            // The cases differ only in the report name: the configured name when stored is true,
            // another name when false.
            Db.Exec("INSERT INTO dbo.StiUserReport (ReportKey, ReportName, StiReportFileStream) VALUES (N'" + key + "', N'" + (stored ? "طرح من" : "طرح دیگر") + "', 0x010203)");

            if (key == "Belit") Service.BelitPrint(77, 1, "ali", 3);
            if (key == "InvoiceD") Service.RestSpeedInvoicePrintForCustomer(id, false, 1);
            if (key == "InvoiceS") Service.SpeedInvoiceMarketPrintForCustomer(id, 1, false, 1);
            if (key == "PrintForKitchen") Service.RestInvoiceRePrintOneKitchenAndroid(id, 1, 5);
            if (key == "PrintForKitchenEdited") Service.RestEditedInvoicePrintAndroid(id, 1, false);

            if (stored)
                Assert.Contains("\nTemplate: stored report, 3 bytes\n", Assert.Single(Prints()));
            else
                Assert.Empty(Prints());
        }
    }

    /// <summary>Seeds an invoice with its items, products, kitchens, printers and print settings.</summary>
    public class PrintSeed
    {
        /// <summary>
        /// This machine's DNS host name, trimmed and lower-cased, used as PcName for settings keyed
        /// by host.
        /// </summary>
        public static readonly string Host = System.Net.Dns.GetHostName().Trim().ToLower();
        /// <summary>
        /// Product ids this seed has already inserted; when Add returns false, a product shared by
        /// several invoices is not inserted again.
        /// </summary>
        private readonly HashSet<int> products = new HashSet<int>();

        /// <summary>A restaurant invoice of user "ali", customer 1001 "مشتری نقدی", desk 12 of "سالن", 4 guests,
        /// with one item per product (id, name, PlaceId, KitchenId, few) at 1000 each.</summary>
        public int Invoice(params (int Id, string Name, int Place, int Kitchen, decimal Few)[] items)
        {
            // The shared reference rows (user 1, store 1, unit 1, the groups, location 1) go in
            // only while no product has been seeded yet.
            if (products.Count == 0)
                Db.Exec("INSERT INTO dbo.Users (UserId, UserName) VALUES (1, N'ali') " +
                        "INSERT INTO dbo.Anbar (AnbarId, AnbarName) VALUES (1, N'انبار') " +
                        "INSERT INTO dbo.UOM (UOMId, UOMName) VALUES (1, N'عدد') " +
                        "INSERT INTO dbo.ProductMainGroup (ProductMainGroupId, ProductMainGroupName) VALUES (1, N'غذا') " +
                        "INSERT INTO dbo.ProductSubGroup (ProductSubGroupId, ProductMainGroupId, ProductSubGroupName) VALUES (1, 1, N'گرم') " +
                        "INSERT INTO dbo.RestInvoiceLocation (LocationId, LocationName) VALUES (1, N'سالن')");
            // Every call adds a new customer, so two invoices never share a CustomerId.
            int customer = Db.Insert("INSERT INTO dbo.Customer (CustomerCode, FullName) VALUES (N'1001', N'مشتری نقدی')");
            // Every invoice gets the same date, time, location 1, desk 12, 4 guests and type "D",
            // which the print tests compare as fixed values.
            int invoice = Db.Insert(string.Format("INSERT INTO dbo.SpeedInvoice (CustomerId, UserId, StartDate, StartTime, LocationId, DeskNumber, FewGuest, Description, InvoiceType) " +
                "VALUES ({0}, 1, '2024-03-20', '12:30:15', 1, 12, 4, N'سفارش', N'D')", customer));
            foreach (var item in items)
            {
                // Product fields follow the id: code P{id}, fanni code F{id}, plus a Product_Anbar
                // row whose id equals the product id.
                if (products.Add(item.Id))
                    Db.Exec(string.Format("INSERT INTO dbo.Product (ProductId, AnbarId, ProductSubGroupId, UOMId, ProductCode, ProductFanniCode, ProductName, PlaceId, KitchenId) VALUES ({0}, 1, 1, 1, N'P{0}', N'F{0}', N'{1}', {2}, {3}) " +
                        "INSERT INTO dbo.Product_Anbar (Product_AnbarId, ProductId, AnbarId) VALUES ({0}, {0}, 1)", item.Id, item.Name, item.Place, item.Kitchen));
                // Each line is priced at 1000 per unit, so subtotal and total are few × 1000 (e.g.
                // 2 gives 2000); the line takes the item's kitchen.
                Db.Exec(string.Format("INSERT INTO dbo.SpeedInvoiceItem (SpeedInvoiceId, AnbarId, ProductId, ProductCode, BaseUOMId, UOMId, FewInUOM, Few, Price, SubTotalPrice, TotalPrice, KitchenId) " +
                    "VALUES ({0}, 1, {1}, N'P{1}', 1, 1, 1, {2}, 1000, {3}, {3}, {4})", invoice, item.Id, item.Few, item.Few * 1000, item.Kitchen));
            }
            return invoice;
        }

        /// <summary>A row of the edited-order log (RestEditedTMP) of the invoice.</summary>
        public void Edited(int invoice, int product, string name, int place, int kitchen, decimal few = 1)
        {
            // Title 1, date, time, desk, user and location are fixed; quantity defaults to 1.
            Db.Exec(string.Format("INSERT INTO dbo.RestEditedTMP (SpeedInvoiceId, TitleId, TitleName, ProductId, ProductName, Few, PlaceId, KitchenId, StartDate, StartTime, DeskNumber, UserName, LocationName) " +
                "VALUES ({0}, 1, N'اضافه', {1}, N'{2}', {3}, {4}, {5}, '2024-03-20', '12:40:00', 12, N'ali', N'سالن')", invoice, product, name, few, place, kitchen));
        }

        public void Kitchen(int id, string name, string printer, int copies)
        {
            Db.Exec(string.Format("INSERT INTO dbo.Kitchen (KitchenId, KitchenName, PrinterName, FewPrint) VALUES ({0}, N'{1}', N'{2}', {3})", id, name, printer, copies));
        }

        public void Printer(int id, string printer, int copies)
        {
            // The same name is written to both RemotePrinterName and PrinterName.
            Db.Exec(string.Format("INSERT INTO dbo.RemotePrinter (RemotePrinterId, RemotePrinterName, PrinterName, FewPrint) VALUES ({0}, N'{1}', N'{1}', {2})", id, printer, copies));
        }

        /// <summary>
        /// The Pc overloads choose IntegerValue, StringValue or BooleanValue by the value's type;
        /// the Setup overloads do the same for Setup1.
        /// </summary>
        public void Pc(string pc, string name, int value) { Db.Exec(string.Format("INSERT INTO dbo.MyPcDefault (PcName, Name, IntegerValue) VALUES (N'{0}', N'{1}', {2})", pc, name, value)); }
        public void Pc(string pc, string name, string value) { Db.Exec(string.Format("INSERT INTO dbo.MyPcDefault (PcName, Name, StringValue) VALUES (N'{0}', N'{1}', N'{2}')", pc, name, value)); }
        public void Pc(string pc, string name, bool value) { Db.Exec(string.Format("INSERT INTO dbo.MyPcDefault (PcName, Name, BooleanValue) VALUES (N'{0}', N'{1}', {2})", pc, name, value ? 1 : 0)); }
        public void Setup(string name, int value) { Db.Exec(string.Format("INSERT INTO dbo.Setup1 (Name, IntegerValue) VALUES (N'{0}', {1})", name, value)); }
        public void Setup(string name, bool value) { Db.Exec(string.Format("INSERT INTO dbo.Setup1 (Name, BooleanValue) VALUES (N'{0}', {1})", name, value ? 1 : 0)); }

        /// <summary>The rows of one table of a print file, each split into its cells.</summary>
        public static List<string[]> Rows(string print, string table)
        {
            var lines = print.Split('\n');
            // Finds the header line of the named table: a line starting "Table " that contains " /
            // " + title + ": ".
            int start = Array.FindIndex(lines, l => l.StartsWith("Table ") && l.Contains(" / " + table + ": "));
            // Skips the header and the line after it, then keeps consecutive "Row: " lines,
            // dropping the 5-character prefix and splitting on " | ". The first line that is not a
            // row ends the table.
            return lines.Skip(start + 2).TakeWhile(l => l.StartsWith("Row: ")).Select(l => l.Substring(5).Split(new[] { " | " }, StringSplitOptions.None)).ToList();
        }
    }
}
