/*
 * Calls many of the DTG helpers once with fixed inputs and prints each result to the console. The
 * output shows how leap years, day-of-year numbers, month names, log markers and filename suffixes
 * come out. The last line reads the clock, so its suffixes change from run to run.
 */
using System;
using DTG_LIB;

namespace DTG_Example
{
    public class Program
    {
        public static void Main()
        {
            // 1 Mar 2024 falls in a leap year, so its day of the year is 31 + 29 + 1 = 61.
            DateTime theDate = new DateTime(2024, 3, 1, 14, 57, 10);
            string[] theParts = DTG.Get_Day_Hour_Minute_From_DDHHMM("071430");

            Console.WriteLine("IsLeapYear(2024): " + DTG.IsLeapYear(2024));
            Console.WriteLine("GregorianToJulian(1 Mar 2024): " + DTG.GregorianToJulian(theDate));
            // In leap 2024, day 60 is 29 Feb.
            Console.WriteLine("JulianToGregorian(2024, 60): " + DTG.JulianToGregorian(2024, 60).ToString("dd MMM yyyy"));
            Console.WriteLine("Get_Day_Hour_Minute_From_DDHHMM(\"071430\"): " + string.Join(" ", theParts));
            // Write rather than WriteLine, because the marker and divider strings already end in
            // CRLF.
            Console.Write("Log_DTG_Marker(): " + DTG.Log_DTG_Marker());
            Console.Write("Log_Divider(\"=\", 20): " + DTG.Log_Divider("=", 20));
            Console.WriteLine("Month_AlphaToNumeric(\"mar\"): " + DTG.Month_AlphaToNumeric("mar") + ", Month_NumericToAlpha(11): " + DTG.Month_NumericToAlpha(11));
            Console.WriteLine(@"Fullpath_Add_HHMMSS(""C:\logs\file.log""): " + DTG.Fullpath_Add_HHMMSS(@"C:\logs\file.log"));
            // Create_DateTime finds the yyyyMMdd_HHmmss marker inside the file name and turns it
            // back into a DateTime.
            Console.WriteLine("Create_DTG_Marker: " + DTG.Create_DTG_Marker(theDate) + ", Create_DateTime: " + DTG.Create_DateTime("run_20240301_145710.log").ToString("s"));
            Console.WriteLine("Create_Filename_DTG_Suffix(\"_\"): " + DTG.Create_Filename_DTG_Suffix("_")
                + ", YYYYMMDD: " + DTG.Create_Filename_YYYYMMDD_Suffix()
                + ", DDHHMM: " + DTG.Create_Filename_DDHHMM_Suffix()
                + ", HHMMSS: " + DTG.Create_Filename_HHMMSS_Suffix());
        }
    }
}
