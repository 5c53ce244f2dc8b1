/*
 * These xUnit tests fix the expected behaviour of the DTG helpers. Methods with fixed inputs are
 * compared with exact values. Methods that read the clock go through Assert_Clock, which builds
 * the expected text from the time read just before and just after the call. A second that ticks
 * over during the call therefore does not fail the test. Layout turns a format string into such an
 * expected-text builder.
 */
using System;
using System.Globalization;
using DTG_LIB;
using Xunit;

namespace DTG_LIB.Tests
{
    public class DTGTests
    {
        // A result read from the clock must show the time read just before or just after the call.
        private static void Assert_Clock(Func<DateTime, string> theExpected, Func<string> theCall, bool useUTC = false)
        {
            // useUTC must match the clock that the tested method reads, or the two readings differ
            // by the UTC offset.
            DateTime before = useUTC ? DateTime.UtcNow : DateTime.Now;
            string result = theCall();
            DateTime after = useUTC ? DateTime.UtcNow : DateTime.Now;
            Assert.Contains(result, new[] { theExpected(before), theExpected(after) });
        }

        private static Func<DateTime, string> Layout(string theFormat)
        {
            // Invariant culture keeps month abbreviations in English on any machine. The expected
            // text is upper-cased, so a month such as Mar is expected as MAR.
            return d => d.ToString(theFormat, CultureInfo.InvariantCulture).ToUpperInvariant();
        }

        [Fact]
        public void IsLeapYear_Follows_The_4_100_400_Rule()
        {
            // 1900 divides by 100 but not by 400, so it is not a leap year. 2000 divides by 400,
            // so it is.
            Assert.False(DTG.IsLeapYear(1900));
            Assert.True(DTG.IsLeapYear(2000));
            Assert.True(DTG.IsLeapYear(2024));
            Assert.False(DTG.IsLeapYear(2026));
        }

        [Fact]
        public void GregorianToJulian_Counts_February_By_The_Year()
        {
            Assert.Equal(61, DTG.GregorianToJulian(new DateTime(2024, 3, 1)));
            // 2026 is a common year, so 31 Dec is day 365 rather than 366.
            Assert.Equal(365, DTG.GregorianToJulian(new DateTime(2026, 12, 31)));
        }

        [Fact]
        public void JulianToGregorian_Gives_The_Date_And_Throws_Outside_The_Year()
        {
            Assert.Equal(new DateTime(2024, 2, 29), DTG.JulianToGregorian(2024, 60));
            Assert.Equal(new DateTime(2026, 12, 31), DTG.JulianToGregorian(2026, 365));
            // A common year has no day 366, and days count from 1, so both 366 and 0 must throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => DTG.JulianToGregorian(2026, 366));
            Assert.Throws<ArgumentOutOfRangeException>(() => DTG.JulianToGregorian(2026, 0));
        }

        [Fact]
        public void JulianToGregorian_Year_0_Is_The_Current_UTC_Year()
        {
            int year = DateTime.UtcNow.Year;
            // Adding 59 days to 1 Jan gives day 60 of the year.
            Assert.Equal(new DateTime(year, 1, 1).AddDays(59), DTG.JulianToGregorian(0, 60));
        }

        [Fact]
        public void Get_Day_Hour_Minute_From_DDHHMM_Splits_And_Needs_Six_Characters()
        {
            Assert.Equal(new[] { "07", "14", "30" }, DTG.Get_Day_Hour_Minute_From_DDHHMM("071430"));
            Assert.Throws<ArgumentOutOfRangeException>(() => DTG.Get_Day_Hour_Minute_From_DDHHMM("0714"));
        }

        [Fact]
        public void Log_Markers_Show_The_Local_Time_Now()
        {
            // This marker uses the current culture and no upper-casing, unlike Layout.
            Func<DateTime, string> marker = d => d.ToString("dd-MMM-yyyy HH:mm:ss");
            Assert_Clock(marker, DTG.Get_Current_DTG_Marker);
            // The log marker wraps the time in five dashes before it and twenty after it, then
            // ends with CRLF.
            Assert_Clock(d => "----- " + marker(d) + " --------------------\r\n", DTG.Log_DTG_Marker);
        }

        [Fact]
        public void Log_Divider_Repeats_The_Marker()
        {
            // The default divider is 40 dashes. A multi-character marker is repeated whole, and a
            // count of 0 leaves only CRLF.
            Assert.Equal(new string('-', 40) + "\r\n", DTG.Log_Divider());
            Assert.Equal("=*=*=*\r\n", DTG.Log_Divider("=*", 3));
            Assert.Equal("\r\n", DTG.Log_Divider("-", 0));
        }

        [Fact]
        public void Month_Names_Map_Both_Ways()
        {
            Assert.Equal(3, DTG.Month_AlphaToNumeric("mar"));
            // An unknown name maps to 0, and any number outside 1 to 12 maps to "N/A".
            Assert.Equal(0, DTG.Month_AlphaToNumeric("xyz"));
            Assert.Equal("NOV", DTG.Month_NumericToAlpha(11));
            Assert.Equal("N/A", DTG.Month_NumericToAlpha(0));
            Assert.Equal("N/A", DTG.Month_NumericToAlpha(13));
        }

        [Fact]
        public void Fullpath_Add_HHMMSS_Stamps_Or_Replaces_The_Suffix()
        {
            Assert_Clock(d => @"C:\abc\def\file_" + d.ToString("HHmmss") + ".log", () => DTG.Fullpath_Add_HHMMSS(@"C:\abc\def\file.log"));
            // An existing _yyyyMMdd_HHmmss suffix is replaced by the new _HHmmss, not added to.
            Assert_Clock(d => "thunderbird_" + d.ToString("HHmmss") + ".log", () => DTG.Fullpath_Add_HHMMSS("thunderbird_20171116_112201.log"));
            string theFolder = System.IO.Path.Combine("logs", "app");
            // Path.Combine builds the path with the platform's separator, so the case holds on any
            // OS.
            Assert_Clock(d => System.IO.Path.Combine(theFolder, "file_" + d.ToString("HHmmss") + ".log"), () => DTG.Fullpath_Add_HHMMSS(System.IO.Path.Combine(theFolder, "file.log")));
        }

        [Fact]
        public void DTG_Marker_Is_Made_And_Read_Back()
        {
            DateTime theDate = new DateTime(2024, 3, 1, 14, 57, 10);
            Assert.Equal("20240301T145710", DTG.Create_DTG_Marker(theDate));
            Assert.Equal("20240301_145710", DTG.Create_DTG_Marker(theDate, "_"));
            Assert.Equal(theDate, DTG.Create_DateTime("log_20240301_145710.txt"));
            Assert.Equal(DateTime.MinValue, DTG.Create_DateTime("no marker"));
            // A marker with month 13 throws instead of returning MinValue.
            Assert.Throws<ArgumentOutOfRangeException>(() => DTG.Create_DateTime("20241301T145710"));
        }

        /// <summary>
        /// The separator picks the layout. For example, "_" expects 2024-03-01 14.57.10, and ":"
        /// expects 01-MAR-2024 14:57:10.
        /// </summary>
        [Theory]
        [InlineData("T", "yyyyMMdd'T'HHmmss")]
        [InlineData("_", "yyyy-MM-dd HH.mm.ss")]
        [InlineData("-", "yyyy-MM-dd HH:mm:ss")]
        [InlineData(":", "dd-MMM-yyyy HH:mm:ss")]
        [InlineData(".", "dd-MMM-yyyy HH.mm.ss")]
        public void Create_Filename_DTG_Suffix_Layouts(string theSeparator, string theFormat)
        {
            Assert_Clock(Layout(theFormat), () => DTG.Create_Filename_DTG_Suffix(theSeparator));
        }

        [Fact]
        public void Filename_Suffixes_Follow_The_Clock()
        {
            // With the "Z" ending, the suffix uses UTC time. The YYYYMMDD suffix uses UTC by
            // default and local time when passed false, and the DDHHMM and HHMMSS suffixes are
            // checked against local time.
            Assert_Clock(Layout("yyyyMMdd'T'HHmmss'Z'"), () => DTG.Create_Filename_DTG_Suffix("T", "Z"), true);
            Assert_Clock(Layout("yyyyMMdd"), () => DTG.Create_Filename_YYYYMMDD_Suffix(), true);
            Assert_Clock(Layout("yyyyMMdd"), () => DTG.Create_Filename_YYYYMMDD_Suffix(false));
            Assert_Clock(Layout("ddHHmm"), () => DTG.Create_Filename_DDHHMM_Suffix());
            Assert_Clock(Layout("HHmmss"), () => DTG.Create_Filename_HHMMSS_Suffix());
        }
    }
}
