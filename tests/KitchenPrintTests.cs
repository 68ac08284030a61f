/*
 * Drives the restaurant kitchen-print methods against seeded invoices, kitchens and settings, then
 * reads back the captured print jobs. Each job's text gives its printer, copies, template and
 * variables, and its data tables are parsed by PrintSeed.Rows. Summaries folds a job into one
 * comparable line. Settings decide whether an order goes whole to the cashier printer or is split
 * among the buffet, per-kitchen and cashier printers.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace IxleMex.Tests
{
    public class KitchenPrintTests : ServiceTest
    {
        /// <summary>
        /// The data table of a new or reprinted order. Its product name is column 14.
        /// </summary>
        private const string Order = "اطلاعات فاکتور";
        /// <summary>
        /// The data table of an edited order. Its product name is column 3.
        /// </summary>
        private const string Edits = "اطلاعات اقلام ویرایش شده";
        private readonly PrintSeed seed = new PrintSeed();

        public KitchenPrintTests(ServiceFixture fixture) : base(fixture)
        {
            // Kitchen 5 prints on "kebab" with 2 copies and kitchen 6 on "salad" with 1. Invoice
            // lines name these ids, and 0 means no kitchen.
            seed.Kitchen(5, "کباب", "kebab", 2);
            seed.Kitchen(6, "سالاد", "salad", 1);
        }

        /// <summary>Printer, copies, template, KitchenName and NewPrint of each print, then its product names (column
        /// nameColumn of the table) in order.</summary>
        private List<string> Summaries(string table, int nameColumn)
        {
            return Prints().Select(p =>
            {
                var lines = p.Split('\n');
                // First throws when no line has the prefix, so a job missing any of these fields
                // fails the test instead of giving an empty value.
                string Value(string prefix) => lines.First(l => l.StartsWith(prefix)).Substring(prefix.Length).Trim();
                // "new" only when the NewPrint variable reads True. Any other value, or a missing
                // line, gives "old".
                return string.Format("{0} x{1} {2} {3} {4}: {5}", Value("Printer: "), Value("Copies: "), Value("Template: "),
                    Value("Variable KitchenName: "), lines.Any(l => l.StartsWith("Variable NewPrint: True")) ? "new" : "old",
                    string.Join(", ", PrintSeed.Rows(p, table).Select(r => r[nameColumn]).OrderBy(n => n)));
            }).ToList();
        }

        [Fact]
        public void RestInvoicePrintAndroidPrintsTheWholeOrderOnTheCashierWhenFoodIsNotSplit()
        {
            seed.Pc(PrintSeed.Host, "FewPrintCustomer", 2);
            seed.Pc(PrintSeed.Host, "DefaultRestCustPrinterName", "cust");
            int id = seed.Invoice((11, "چای", 1, 0, 2m), (12, "کباب", 2, 5, 1m), (13, "نوشابه", 3, 0, 3m));

            // Without RestFoodTafkik, all three lines go into one job on the cashier printer with
            // the FewPrintCustomer copy count, whatever kitchen each line names.
            Assert.Equal("Return is Correct", Service.RestInvoicePrintAndroid(id, 1, true, false));

            Assert.Equal(new[] { "cust x2 PrintForKitchen.mrt صندوق new: نوشابه, چای, کباب" }, Summaries(Order, 14));
            var row = PrintSeed.Rows(Prints()[0], Order).First();
            // The first ten columns of the first row, with column 1 skipped, must match what
            // PrintSeed.Invoice stored.
            Assert.Equal(new[] { id.ToString(), "ali", "2024-03-20 00:00:00", "12:30:15", "سفارش", "12", "False", "4", "سالن" }, row.Take(10).Where((c, i) => i != 1));
        }

        [Theory]
        [InlineData(1, "boof x1 PrintForKitchen.mrt بوفه new: چای")]
        [InlineData(0, null)]
        public void RestInvoicePrintAndroidSplitsTheOrderIntoBuffetKitchensAndCashier(int buffetCopies, string buffet)
        {
            seed.Pc(PrintSeed.Host, "RestFoodTafkik", true);
            seed.Pc(PrintSeed.Host, "FewPrintCustomer", 1);
            seed.Pc(PrintSeed.Host, "FewPrintBoofeh", buffetCopies);
            seed.Pc(PrintSeed.Host, "DefaultRestBoofPrinterName", "boof");
            seed.Pc(PrintSeed.Host, "FewPrintNoBoofAndKitchen", 1);
            seed.Pc(PrintSeed.Host, "DefaultRestNoBoofehAndKitchenPrinterName", "cash");
            // The expected output below sends چای to the buffet, kitchen 5 lines to one kebab job,
            // the kitchen 6 line to salad, and نوشابه, which has no kitchen, to the cashier.
            int id = seed.Invoice((13, "نوشابه", 3, 0, 3m), (15, "سالاد", 2, 6, 1m), (12, "کباب", 2, 5, 1m), (11, "چای", 1, 0, 2m), (14, "جوجه", 2, 5, 2m));

            Service.RestInvoicePrintAndroid(id, 1, true, false);

            // Jobs come in this order: buffet, kitchens by id, then cashier. Each kitchen job
            // takes that kitchen's own copy count. A FewPrintBoofeh of 0 means no buffet job at
            // all, which the null entry stands for.
            var expected = new List<string> { buffet, "kebab x2 PrintForKitchen.mrt کباب new: جوجه, کباب", "salad x1 PrintForKitchen.mrt سالاد new: سالاد", "cash x1 PrintForKitchen.mrt صندوق new: نوشابه" };
            Assert.Equal(expected.Where(e => e != null), Summaries(Order, 14));
        }

        [Theory]
        [InlineData(true, true, true)]
        [InlineData(true, false, false)]
        [InlineData(false, true, false)]
        public void TheCustomerPaperIsPrintedOnlyForANewOrderWhenSetToBe(bool doPrint, bool newMode, bool paper)
        {
            seed.Setup("DoPrintOfCustomerPaper", doPrint);
            seed.Setup("KitchenIdOfCustomerPaper", 6);
            seed.Setup("FewPrintOfCustomerPaper", 2);
            seed.Pc(PrintSeed.Host, "FewPrintCustomer", 1);
            seed.Pc(PrintSeed.Host, "DefaultRestCustPrinterName", "cust");
            int id = seed.Invoice((11, "چای", 1, 0, 2m), (12, "کباب", 2, 5, 1m));

            // Case table: the extra paper prints only when DoPrintOfCustomerPaper is set and the
            // order is printed as new. The cashier job prints in every case.
            Service.RestInvoicePrintAndroid(id, 1, newMode, false);

            var expected = new List<string> { "cust x1 PrintForKitchen.mrt صندوق " + (newMode ? "new" : "old") + ": چای, کباب" };
            if (paper)
                expected.Insert(0, "salad x2 KitchenJustPrintInvoiceNumber.mrt سالاد old: چای, کباب");
            Assert.Equal(expected, Summaries(Order, 14));
        }

        [Fact]
        public void AFailedReadOfTheOrdersAdjustmentsOrSharedPrintersIsReportedNotPrintedWithoutThem()
        {
            seed.Pc(PrintSeed.Host, "RestFoodTafkik", true);
            int id = seed.Invoice((12, "کباب", 2, 5, 1m));

            // With the adjustments table gone, the method returns this message rather than
            // throwing.
            Db.WithoutTable("SpeedInvoiceAdjustment", () => Assert.Equal(" myInvoice == null", Service.RestInvoicePrintAndroid(id, 1, true, false)));
            // With the shared printer table gone, the SqlException escapes.
            Db.WithoutTable("PublicRestPrinterItem", () => Assert.Throws<SqlException>(() => Service.RestInvoicePrintAndroid(id, 1, true, false)));
        }

        [Fact]
        public void RestInvoiceRePrintOneKitchenAndroidPrintsThatKitchensItemsAgain()
        {
            int id = seed.Invoice((11, "چای", 1, 0, 2m), (12, "کباب", 2, 5, 1m), (14, "جوجه", 2, 5, 2m), (15, "سالاد", 2, 6, 1m));

            // Only kitchen 5's lines are printed again. Though kitchen 5 is set to 2 copies, the
            // reprint comes out once and is not marked new.
            Service.RestInvoiceRePrintOneKitchenAndroid(id, 1, 5);

            Assert.Equal(new[] { "kebab x1 PrintForKitchen.mrt کباب old: جوجه, کباب" }, Summaries(Order, 14));
            // The party table has a single row. Its columns 1 and 2 must hold these values.
            Assert.Equal(new[] { "مشتری نقدی", "1001" }, PrintSeed.Rows(Prints()[0], "اطلاعات طرف حساب").Single().Skip(1).Take(2));
        }

        [Fact]
        public void RestEditedInvoicePrintAndroidPrintsTheEditsOnTheCashierWhenFoodIsNotSplit()
        {
            seed.Pc("localhost", "FewPrintCustomer", 2);
            seed.Pc("localhost", "DefaultRestCustPrinterName", "cust");
            int id = seed.Invoice((11, "چای", 1, 0, 2m), (12, "کباب", 2, 5, 1m));
            // Passed -1, which must reach the edits table as the quantity -1.000. The second edit
            // takes the helper's default quantity.
            seed.Edited(id, 12, "کباب", 2, 5, -1);
            seed.Edited(id, 11, "چای", 1, 0);

            Service.RestEditedInvoicePrintAndroid(id, 1, false);

            // With food not split, the edits go as one job to the cashier printer with
            // FewPrintCustomer copies and the edited-order template.
            Assert.Equal(new[] { "cust x2 PrintForKitchenEdited.mrt صندوق old: چای, کباب" }, Summaries(Edits, 3));
            // The first five columns of each edits row, sorted. The quantity is written with three
            // decimals.
            Assert.Equal(new[] { "1 | اضافه | 11 | چای | 1.000", "1 | اضافه | 12 | کباب | -1.000" },
                PrintSeed.Rows(Prints()[0], Edits).Select(r => string.Join(" | ", r.Take(5))).OrderBy(r => r));
        }

        [Theory]
        [InlineData(false, false, true)]
        [InlineData(true, false, false)]
        [InlineData(true, true, true)]
        public void RestEditedInvoicePrintAndroidReprintsAnItemInItsOtherKitchens(bool onlyIfOtherKitchenInOrder, bool otherKitchenInOrder, bool reprint)
        {
            seed.Pc("localhost", "RestFoodTafkik", true);
            seed.Pc("localhost", "FewPrintBoofeh", 1);
            seed.Pc("localhost", "DefaultRestBoofPrinterName", "boof");
            seed.Pc("localhost", "FewPrintNoBoofAndKitchen", 1);
            seed.Pc("localhost", "DefaultRestNoBoofehAndKitchenPrinterName", "cash");
            seed.Setup("ReprintInKitchenIfOtherExist", onlyIfOtherKitchenInOrder);
            Db.Exec("INSERT INTO dbo.Setup1 (Name, StringValue) VALUES (N'EndTextInReprintingKitchen', N'(تکرار)')");
            // Links product 12 to kitchen 6 as well as to its own kitchen 5. This is what makes a
            // reprint possible.
            Db.Exec("INSERT INTO dbo.Kitchen_Product (KitchenId, ProductId) VALUES (6, 12)");
            int id = seed.Invoice((11, "چای", 1, 0, 2m), (12, "کباب", 2, 5, 1m), (13, "نوشابه", 3, 0, 1m), (15, "سالاد", 2, 6, 1m));
            seed.Edited(id, 13, "نوشابه", 3, 0);
            seed.Edited(id, 12, "کباب", 2, 5);
            seed.Edited(id, 11, "چای", 1, 0);
            if (otherKitchenInOrder)
                seed.Edited(id, 15, "سالاد", 2, 6);

            // Case table: a kebab edit is reprinted on kitchen 6 when ReprintInKitchenIfOtherExist
            // is off. When it is on, kitchen 6 must also have an edit of its own in this batch.
            Service.RestEditedInvoicePrintAndroid(id, 1, true);

            var expected = new List<string> { "boof x1 PrintForKitchenEdited.mrt بوفه new: چای", "kebab x2 PrintForKitchenEdited.mrt کباب new: کباب" };
            if (otherKitchenInOrder)
                expected.Add("salad x1 PrintForKitchenEdited.mrt سالاد new: سالاد");
            expected.Add("cash x1 PrintForKitchenEdited.mrt صندوق new: نوشابه");
            if (reprint)
                expected.Add("salad x1 PrintForKitchenEdited.mrt سالاد new: کباب");
            Assert.Equal(expected, Summaries(Edits, 3));
            if (reprint)
                Assert.Equal(" (تکرار) | 6", string.Join(" | ", PrintSeed.Rows(Prints().Last(), Edits).Single().Where((c, i) => i == 5 || i == 17)));
        }
    }
}
