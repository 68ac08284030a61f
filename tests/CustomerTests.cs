/*
 * Tests the customer queries and the tablet insert against a database that each test fills through
 * Db. Reads are given extra SQL fragments to append, and the insert must derive the next customer
 * code and the next accounting detail code from the rows already there.
 */
using System;
using System.Linq;
using Xunit;

namespace IxleMex.Tests
{
    public class CustomerTests : ServiceTest
    {
        public CustomerTests(ServiceFixture fixture) : base(fixture) { }

        [Fact]
        public void FindAllCustomerListsActiveBuyersMatchingTheCriteriaWithTheirBalance()
        {
            var ali = Db.Insert("INSERT INTO dbo.Customer (CustomerCode, FirstName, LastName, FullName, Kharid, MasirId) VALUES (N'5', N'علی', N'رضایی', N'علی رضایی', 1, 3)");
            Db.Insert("INSERT INTO dbo.Customer (CustomerCode, FullName, Kharid, MasirId) VALUES (N'6', N'مینا کریمی', 1, 3)");
            // Inactive, so FindAllCustomer must leave it out even though it matches the route
            // criteria.
            Db.Exec("INSERT INTO dbo.Customer (CustomerCode, FullName, Kharid, MasirId, IsActive) VALUES (N'7', N'غیر فعال', 1, 3, 0)");
            // Route 4, so only the appended criteria exclude this one.
            Db.Insert("INSERT INTO dbo.Customer (CustomerCode, FullName, Kharid, MasirId) VALUES (N'8', N'مسیر دیگر', 1, 4)");
            Db.Exec("INSERT INTO dbo.CustomerMandeh (CustomerId, Mandeh) VALUES (" + ali + ", 2500)");

            // The criteria string is raw SQL that starts with " AND" and is appended to the query.
            // The sort makes the assertion independent of the query's own order.
            var list = Service.FindAllCustomer(" AND (dbo.Customer.MasirId = 3)").OrderBy(c => c.CustomerCode).ToList();

            Assert.Equal(new[] { "علی رضایی", "مینا کریمی" }, list.Select(c => c.FullName));
            // Only the first customer has a CustomerMandeh row. A customer without one must come
            // back with balance 0 rather than be dropped.
            Assert.Equal(new[] { 2500m, 0m }, list.Select(c => c.Mandeh));
        }

        [Fact]
        public void FindAllCustomerForRestoranGivesTheDeliveryCostOfTheCustomersRegion()
        {
            Db.Exec("INSERT INTO dbo.Region (RegionId, HazinehPeik) VALUES (2, 40000)");
            Db.Insert("INSERT INTO dbo.Customer (CustomerCode, FullName, Kharid, RegionId) VALUES (N'5', N'علی رضایی', 1, 2)");
            // RegionId 0 has no Region row, so the delivery cost comes back as 0 and the customer
            // is still listed.
            Db.Insert("INSERT INTO dbo.Customer (CustomerCode, FullName, Kharid, RegionId) VALUES (N'6', N'مینا کریمی', 1, 0)");

            // This method is given an ORDER BY fragment, unlike FindAllCustomer, so the list order
            // comes from the caller's SQL.
            var list = Service.FindAllCustomerForRestoran(" ORDER BY dbo.Customer.CustomerCode");

            Assert.Equal(new[] { "علی رضایی", "مینا کریمی" }, list.Select(c => c.FullName));
            Assert.Equal(new[] { 40000m, 0m }, list.Select(c => c.HazinehPeik));
        }

        [Fact]
        public void GetCustomerByIdGivesTheCustomer()
        {
            var id = Db.Insert("INSERT INTO dbo.Customer (CustomerCode, FullName, Address, OfficeTel, PrintCode) VALUES (N'5', N'علی رضایی', N'تهران', N'021555', 1)");

            var customer = Service.GetCustomerById(id);

            Assert.Equal(new object[] { id, "5", "علی رضایی", "تهران", "021555" },
                new object[] { customer.CustomerId, customer.CustomerCode, customer.FullName, customer.Address, customer.OfficeTel });
        }

        [Fact]
        public void InsertCustomerFromTabletPakhshGivesTheNextCodeAndTheNextDebtorAccountUnderCol103()
        {
            Db.Insert("INSERT INTO dbo.Customer (CustomerCode, FullName) VALUES (N'5', N'الف')");
            // Codes 5 and 12 are compared as numbers, so the next code is 13. As text, "5" would
            // sort highest.
            Db.Insert("INSERT INTO dbo.Customer (CustomerCode, FullName) VALUES (N'12', N'ب')");
            // The account row at the 103/0001 level, without a detail code, under which the new
            // customer's detail account is opened.
            Db.Exec("INSERT INTO dbo.Sarfasl (SarfaslName, SarfaslCode, Col_Code, Moien_Code) VALUES (N'بدهکاران', N'1030001', N'103', N'0001')");
            Db.Exec("INSERT INTO dbo.Sarfasl (SarfaslName, SarfaslCode, Col_Code, Moien_Code, Tafzili_Code, Description) VALUES (N'الف', N'10300011000', N'103', N'0001', N'1000', N'1')");
            Db.Exec("INSERT INTO dbo.Sarfasl (SarfaslName, SarfaslCode, Col_Code, Moien_Code, Tafzili_Code, Description) VALUES (N'ب', N'10300011001', N'103', N'0001', N'1001', N'2')");

            var id = Service.InsertCustomerFromTabletPakhsh("سارا", "احمدی", "021777", "0912000", "0012345678", "اصفهان", 3, "مشتری تازه");

            Assert.True(id > 0);
            // Traced: detail codes 1000 and 1001 exist under 103/0001, so the new one is 1002.
            // FullName is first and last name joined by a space, MasirId is the route argument 3,
            // and ContactDate is today.
            Assert.Equal(new object[] { "13", "سارا احمدی", "103", "0001", "1002", 3, "0912000", DateTime.Today },
                Db.Row("SELECT CustomerCode, FullName, Col_Code_Bed, Moien_Code_Bed, Tafzili_Code_Bed, MasirId, OfficeMobile, ContactDate FROM dbo.Customer WHERE CustomerId = " + id).Values);
            // SarfaslCode is the column, moien and detail codes run together: "103" + "0001" +
            // "1002" = "10300011002". Description holds the new CustomerId as text.
            Assert.Equal(new object[] { "10300011002", "سارا احمدی", id.ToString() },
                Db.Row("SELECT SarfaslCode, SarfaslName, Description FROM dbo.Sarfasl WHERE Tafzili_Code = N'1002'").Values);
        }

        [Fact]
        public void InsertCustomerFromTabletPakhshGivesMinusOneAndInsertsNothingWithoutAFreeCol103Account()
        {
            Db.Insert("INSERT INTO dbo.Customer (CustomerCode, FullName) VALUES (N'5', N'الف')");
            // Only a 104 account exists at that level, while a 103 detail row exists without its
            // parent. The insert must refuse.
            Db.Exec("INSERT INTO dbo.Sarfasl (SarfaslName, SarfaslCode, Col_Code, Moien_Code) VALUES (N'بستانکاران', N'1040001', N'104', N'0001')");
            Db.Exec("INSERT INTO dbo.Sarfasl (SarfaslName, SarfaslCode, Col_Code, Moien_Code, Tafzili_Code, Description) VALUES (N'الف', N'10300011000', N'103', N'0001', N'1000', N'1')");

            var id = Service.InsertCustomerFromTabletPakhsh("سارا", "احمدی", "021777", "0912000", "0012345678", "اصفهان", 3, "");

            Assert.Equal(-1, id);
            // The failure leaves both tables as they were: no customer and no account row is
            // written.
            Assert.Equal(1, Db.Scalar("SELECT COUNT(*) FROM dbo.Customer"));
            Assert.Equal(2, Db.Scalar("SELECT COUNT(*) FROM dbo.Sarfasl"));
        }
    }
}
