/*
 * Seeds the settings tables Setup1, SetupNet and MyPcDefault and checks that the service's lookups
 * by name return the integer, boolean and string columns, with 0 and "" for absent rows. It also
 * checks that the settings data-access updates raise a SqlException when their table is missing,
 * and that the server's Shamsi date matches the Persian calendar.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using IxleMex.MODEL.DA;
using Xunit;

namespace IxleMex.Tests
{
    public class SettingsTests : ServiceTest
    {
        public SettingsTests(ServiceFixture fixture) : base(fixture) { }

        [Fact]
        public void GetSettingIdBoolAndStringByNameReadSetup1()
        {
            // A second row with a different name and opposite values makes each lookup depend on
            // filtering by Name.
            Db.Exec("INSERT INTO dbo.Setup1 (Name, IntegerValue, BooleanValue, StringValue) VALUES (N'FewPrint', 3, 1, N'چاپ') " +
                    "INSERT INTO dbo.Setup1 (Name, IntegerValue, BooleanValue, StringValue) VALUES (N'Other', 8, 0, N'دیگر')");

            Assert.Equal(3, Service.GetSettingIdByName("FewPrint"));
            Assert.True(Service.GetSettingBoolByName("FewPrint"));
            Assert.Equal("چاپ", Service.GetSettingByName("FewPrint"));
            Assert.False(Service.GetSettingBoolByName("Other"));
            // An unknown name gives 0 for the integer lookup and an empty string for the string
            // lookup, not an exception.
            Assert.Equal(0, Service.GetSettingIdByName("Missing"));
            Assert.Equal("", Service.GetSettingByName("Missing"));
        }

        [Fact]
        public void GetSettingByNameSetupNetReadsTheUsersOwnSetting()
        {
            // The same Name is stored under two UserIds, so each result can only come from
            // filtering on the user.
            Db.Exec("INSERT INTO dbo.SetupNet (UserId, Name, StringValue) VALUES (9, N'Printer', N'چاپگر ۹') " +
                    "INSERT INTO dbo.SetupNet (UserId, Name, StringValue) VALUES (8, N'Printer', N'چاپگر ۸')");

            Assert.Equal("چاپگر ۹", Service.GetSettingByNameSetupNet(9, "Printer"));
            Assert.Equal("چاپگر ۸", Service.GetSettingByNameSetupNet(8, "Printer"));
        }

        [Fact]
        public void GetIdBoolAndStringFromServerByNameReadTheRowsOfThisHost()
        {
            // This machine's row is keyed by its host name, trimmed and lower-cased, and the
            // second row belongs to another PcName.
            string host = System.Net.Dns.GetHostName().Trim().ToLower();
            Db.Exec("INSERT INTO dbo.MyPcDefault (PcName, Name, StringValue, IntegerValue, BooleanValue) VALUES (N'" + host + "', N'KitchenPrinter', N'آشپزخانه', 4, 1) " +
                    "INSERT INTO dbo.MyPcDefault (PcName, Name, StringValue, IntegerValue, BooleanValue) VALUES (N'other-pc', N'CashPrinter', N'صندوق', 7, 1)");

            Assert.Equal(4, Service.GetIdFromServerByName("KitchenPrinter"));
            Assert.True(Service.GetBoolFromServerByName("KitchenPrinter"));
            Assert.Equal("آشپزخانه", Service.GetStringFromServerByName("KitchenPrinter"));
            // A name that exists only for another PC reads as 0 and false, the same as an absent
            // setting.
            Assert.Equal(0, Service.GetIdFromServerByName("CashPrinter"));
            Assert.False(Service.GetBoolFromServerByName("CashPrinter"));
        }

        [Fact]
        public void AFailedUpdateOfASettingIsReported()
        {
            var settings = new SoftwareSettingDA();

            // Each of the five typed updates must throw while Setup1 is dropped; WithoutTable
            // recreates the table afterwards.
            Db.WithoutTable("Setup1", () =>
            {
                Assert.Throws<SqlException>(() => settings.UpdateIdByDapper("FewPrint", 3));
                Assert.Throws<SqlException>(() => settings.UpdateDecimalByDapper("FewPrint", 3.5m));
                Assert.Throws<SqlException>(() => settings.UpdateBoolByDapper("FewPrint", true));
                Assert.Throws<SqlException>(() => settings.UpdateDateByDapper("FewPrint", DateTime.Today));
                Assert.Throws<SqlException>(() => settings.UpdateStringByDapper("FewPrint", "چاپ"));
            });
        }

        [Fact]
        public void GetCurrentShamsiDateFromServerGivesTodayInThePersianCalendar()
        {
            var pc = new PersianCalendar();
            DateTime today = DateTime.Now;

            // The expected form is yyyy/MM/dd with zero padding, built from the local current
            // time.
            Assert.Equal(string.Format("{0:0000}/{1:00}/{2:00}", pc.GetYear(today), pc.GetMonth(today), pc.GetDayOfMonth(today)),
                Service.GetCurrentShamsiDateFromServer());
        }
    }
}
