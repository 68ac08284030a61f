/*
 * Checks the date and number helpers of CommonDA: Gregorian and Shamsi dates must convert both
 * ways around the Esfand month end, and FixedMyNumber must turn raw numeric strings into display
 * text.
 */
using System;
using IxleMex.MODEL.DA;
using Xunit;

namespace IxleMex.Tests
{
    public class CommonDATests
    {
        private readonly CommonDA common = new CommonDA();

        [Theory]
        [InlineData(2021, 3, 21, "1400/01/01")]
        [InlineData(2021, 3, 20, "1399/12/30")] // last day of the leap year 1399
        [InlineData(2024, 3, 19, "1402/12/29")] // last day of the common year 1402
        [InlineData(2024, 3, 20, "1403/01/01")] // the next day: 1402 has no 30 Esfand
        public void MiladiToShamsiAndShamsiToMiladiConvertBothWays(int year, int month, int day, string shamsi)
        {
            var miladi = new DateTime(year, month, day);

            // The 18 hours push the time to the evening, so a correct result shows the time of day
            // is ignored. ShamsiToMiladi must give the date back at midnight, because it is
            // compared with the bare date.
            Assert.Equal(shamsi, common.MiladiToShamsi(miladi.AddHours(18)));
            Assert.Equal(miladi, common.ShamsiToMiladi(shamsi));
        }

        [Theory]
        [InlineData("12.500000", "12/5")]
        [InlineData("3.000", "3")]
        [InlineData("2/75", "2/75")]
        [InlineData("1234567.125", "1,234,567/125")]
        [InlineData("-5.5", "-5/5")]
        [InlineData("0.000", "0")]
        public void FixedMyNumberDropsTrailingZerosAndWritesTheDecimalPointAsASlash(string number, string expected)
        {
            // Traced from the cases: "1234567.125" loses no digits, takes commas every three
            // integer digits and a slash for the point. "12.500000" and "0.000" lose their zero
            // fraction digits, and so does the point with them. Input that already uses a slash
            // stays as it is.
            Assert.Equal(expected, common.FixedMyNumber(number));
        }
    }
}
