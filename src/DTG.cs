/*
 * Converts between calendar dates, day-of-year numbers, month abbreviations and fixed-width digit
 * strings, and builds timestamp text for log lines and file names. IsLeapYear sets February's
 * length for the two day-of-year converters, Month_NumericToAlpha supplies month names to the
 * dd-MMM-yyyy suffix layouts, and Create_Filename_HHMMSS_Suffix supplies the time that
 * Fullpath_Add_HHMMSS splices into a path. Create_DTG_Marker and Create_DateTime are inverse forms
 * of a YYYYMMDD, separator, HHMMSS marker. Every member is static and there is no shared state;
 * each timestamp method reads the clock itself, in local time or UTC depending on its arguments.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace DTG_LIB
{
    public class DTG
    {
        /// <summary>
        /// Applies the three divisibility tests in sequence, each later test overriding the earlier
        /// ones: 1900 is set true by 4, false by 100 and left false by 400, while 2000 is set back
        /// to true by 400. Because the remainder is only compared with zero, negative years follow
        /// the same rule.
        /// </summary>
        public static bool IsLeapYear(int theYear)
        {
            /* 	A common rule to determine whether or not a year is a leap year is as follows:
            *	1.	if the year can be evenly divided by 4, go to step 2. Otherwise, go to step 5.
            * 	2.	if the year can be evenly divided by 100, go to step 3. Otherwise, go to step 4.
            * 	3.	if the year can be evenly divided by 400, go to step 4. Otherwise, go to step 5.
            * 	4.	The year is a leap year (it has 366 days).
            * 	5.	The year is not a leap year (it has 365 days).
            */
            bool isLeap = false;

            int result;
            Math.DivRem(theYear, 4, out result);
            if (result == 0) isLeap = true;

            Math.DivRem(theYear, 100, out result);
            if (result == 0) isLeap = false;

            Math.DivRem(theYear, 400, out result);
            if (result == 0) isLeap = true;

            return isLeap;
        }
        /// <summary>
        /// Returns the day of the year, 1 to 366, by adding the lengths of every month before the
        /// date's month to its day; for 1 March 2024 that is 31 + 29 + 1 = 61. JulianToGregorian
        /// reverses it.
        /// </summary>
        public static int GregorianToJulian(DateTime theGregorianDate)
        {
            // A fresh array on each call, so the February length set below applies only to this
            // date's year.
            int[] daysInMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

            var year = theGregorianDate.Year;
            if (IsLeapYear(year)) daysInMonth[1] = 29;
            else daysInMonth[1] = 28;

            var month = theGregorianDate.Month;
            var day = theGregorianDate.Day;

            int doy = day;
            for (int index = 0; index < month - 1; index++)
                doy += daysInMonth[index];

            return doy;
        }
        /// <summary>
        /// Walks the month lengths, subtracting each whole month while the remaining count exceeds
        /// it; the first month that can hold the remainder gives month and day. Day 60 becomes 29
        /// after January, which fits February in 2024 (29 February) but not in 2023, where 1 is
        /// left for 1 March.
        /// </summary>
        public static DateTime JulianToGregorian(int theJulianYear, int theJulianDay)
        {
            int gregMonth = 0;
            int gregDay = 0;

            int[] daysInMonth = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
            // The array is rebuilt on every call, so setting February here never carries over
            // between calls. A year of 0 or below stands for the current UTC year, so the leap
            // check uses that year.
            if (theJulianYear <= 0) theJulianYear = DateTime.UtcNow.Year;
            if (IsLeapYear(theJulianYear)) daysInMonth[1] = 29;
            else daysInMonth[1] = 28;

            int remainingDays = theJulianDay;
            for (int index = 0; index <= daysInMonth.GetUpperBound(0); index++)
            {
                // Strictly greater, so a count equal to the month's length lands on that month's
                // last day instead of day 0 of the next month.
                if (remainingDays > daysInMonth[index])
                {
                    remainingDays -= daysInMonth[index];
                }
                else
                {
                    gregMonth = index + 1;
                    gregDay = remainingDays;
                    break;
                }
            }
            // Any day-of-year past the year's end leaves gregMonth at 0, and a day of 0 or below
            // leaves gregDay at 0 or below, so either way this constructor throws
            // ArgumentOutOfRangeException rather than rolling over.
            DateTime dateResult = new DateTime(theJulianYear, gregMonth, gregDay);

            return dateResult;
        }
        /// <summary>
        /// Splits a six-character day-hour-minute string into three two-character strings, keeping
        /// leading zeros and doing no numeric check; characters past the sixth are ignored, and a
        /// shorter string makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public static string[] Get_Day_Hour_Minute_From_DDHHMM(string theDDHHMM)
        {
            string[] parts = new string[3];
            parts[0] = theDDHHMM.Substring(0, 2);
            parts[1] = theDDHHMM.Substring(2, 2);
            parts[2] = theDDHHMM.Substring(4, 2);

            return parts;
        }
        public static string Get_Current_DTG_Marker()
        {
            // Local time; the MMM month abbreviation comes from the current culture, unlike the
            // fixed upper-case names in Month_NumericToAlpha.
            return (DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));

        }
        public static string Log_DTG_Marker()
        {
            // Frames the current local timestamp with dashes and ends with CRLF so it can be
            // written as a whole log line.
            return string.Format("----- {0} --------------------\r\n",Get_Current_DTG_Marker());

        }
        /// <summary>
        /// Repeats the marker theLength times, so a two-character marker with the default length
        /// gives 80 characters; a length of zero or less yields only the CRLF.
        /// </summary>
        public static string Log_Divider(string theMarkerString = "-",int theLength = 40)
        {
            StringBuilder outString = new StringBuilder("");
            for (int x = 0; x < theLength; x++) outString.Append(theMarkerString);
            outString.Append("\r\n");
            return outString.ToString();
        }
        /// <summary>
        /// Matches the whole upper-cased input against the three-letter names, so "jan" gives 1 but
        /// "January" or " JAN" gives 0. Zero is also returned for "N/A", which sits at index 0 so
        /// that array positions equal month numbers.
        /// </summary>
        public static int Month_AlphaToNumeric(string theAlphaMonth)
        {
            int outMonth = 0;
            // ToUpper follows the current culture's casing rules.
            string inMonth = theAlphaMonth.ToUpper();
            string[] months = { "N/A", "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };

            for (int i = 0; i <= months.GetUpperBound(0); i++)
            {
                if (inMonth == months[i])
                {
                    outMonth = i;
                    break;
                }
            }
            return outMonth;
        }
        public static string Month_NumericToAlpha(int theNumericMonth)
        {
            string[] months = { "N/A", "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };
            string outMonth = "";
            // Anything outside 1 to 12 maps to "N/A", which Month_AlphaToNumeric turns back into
            // 0.
            if (theNumericMonth >= 1 && theNumericMonth <= 12) outMonth = months[theNumericMonth];
            else outMonth = months[0];
            return outMonth;
        }

        public static string Fullpath_Add_HHMMSS(string theFilename)
        {
            // Add HHMMSS to filename, replacing everything from an existing _NNNNNN suffix onwards.
            // Directory and extension are kept.
            // e.g. C:\abc\def\file.log => C:\abc\def\file_145710.log
            //  or thunderbird_20171116_112201.log => thunderbird_145710.log

            string directory = System.IO.Path.GetDirectoryName(theFilename);
            string extension = System.IO.Path.GetExtension(theFilename);
            string basename = System.IO.Path.GetFileNameWithoutExtension(theFilename);
            string pattern = "_\\d{6}";

            // Regex.Match finds the first such run anywhere in the name, and longer digit runs
            // also match, so "log_20171116" is cut at the underscore and anything after the run is
            // dropped as well.
            Match theMatch = Regex.Match(basename, pattern, RegexOptions.IgnoreCase);
            if (theMatch.Success)
            {
                // The extension is appended here, inside the name, so the join below needs no
                // separate step for it.
                basename = basename.Substring(0, theMatch.Index) + "_" + Create_Filename_HHMMSS_Suffix() + extension;

            }
            else {
                basename = basename + "_" +  Create_Filename_HHMMSS_Suffix() + extension;
            }
            // The directory is joined with the platform's separator. A bare file name has an
            // empty directory and is returned without a prefix.
            string outString = directory.Length > 0 ? directory + System.IO.Path.DirectorySeparatorChar + basename : basename;
            return outString;
        }
        /// <summary>
        /// Parses the first run of eight digits, any one non-whitespace character, then six digits,
        /// such as "20240305T140709", into a DateTime. Text without that run returns
        /// DateTime.MinValue, while digits that form no real date or time, such as month 13, make
        /// the DateTime constructor throw.
        /// </summary>
        public static DateTime Create_DateTime(string theDTG_Marker)
        {
            DateTime outDate = DateTime.MinValue;
            string pattern = "(\\d{4})(\\d{2})(\\d{2})\\S(\\d{2})(\\d{2})(\\d{2})";
            Match theMatch = Regex.Match(theDTG_Marker, pattern);
            if (theMatch.Success)
            {
                int yyyy = Convert.ToInt32(theMatch.Groups[1].ToString());

                int mm = Convert.ToInt32(theMatch.Groups[2].ToString());

                int dd = Convert.ToInt32(theMatch.Groups[3].ToString());

                int h = Convert.ToInt32(theMatch.Groups[4].ToString());
                int m = Convert.ToInt32(theMatch.Groups[5].ToString());
                int s = Convert.ToInt32(theMatch.Groups[6].ToString());

                outDate = new DateTime(yyyy, mm, dd, h, m, s);
            }
            return outDate;
        }
        /// <summary>
        /// Writes year, month and day, the separator, then hours, minutes and seconds, each
        /// zero-padded: 5 March 2024 14:07:09 gives "20240305T140709". With a single non-whitespace
        /// separator the result parses back through Create_DateTime; fractions of a second are
        /// dropped.
        /// </summary>
        public static string Create_DTG_Marker(DateTime theDateTime, string theSeparator = "T")
        {
            string outMarker = theDateTime.Year.ToString("0000")
                + theDateTime.Month.ToString("00")
                + theDateTime.Day.ToString("00") + theSeparator
                + theDateTime.Hour.ToString("00")
                + theDateTime.Minute.ToString("00")
                + theDateTime.Second.ToString("00");
            return outMarker;
        }
        public static string Create_Filename_DTG_Suffix(string theSeparator="T",string theTimeZone="")
        { 
            // Generate a suffix string based on the current Date Time Group YYYYMMDD[sep]HHMMSS for use in file naming
            DateTime dateToUse;
            // Only "Z" selects UTC; any other value uses local time, and either way the value is
            // appended unchanged at the end.
            if (theTimeZone == "Z") dateToUse = DateTime.UtcNow;
            else dateToUse = DateTime.Now;
            string outString = "";
            // Four separators choose fixed layouts, and the "_" and "-" cases use their own fixed
            // punctuation instead of the separator. For 5 March 2024 14:07:09: "_" gives
            // "2024-03-05 14.07.09", "-" gives "2024-03-05 14:07:09", ":" gives "05-MAR-2024
            // 14:07:09", "." gives "05-MAR-2024 14.07.09", and the default "T" gives
            // "20240305T140709".
            switch (theSeparator)
            {
                case "_":
                    outString += dateToUse.Year.ToString("0000");
                    outString += "-";
                    outString += dateToUse.Month.ToString("00");
                    outString += "-";
                    outString += dateToUse.Day.ToString("00");
                    outString += " ";
                    outString += dateToUse.Hour.ToString("00");
                    outString += ".";
                    outString += dateToUse.Minute.ToString("00");
                    outString += ".";
                    outString += dateToUse.Second.ToString("00");
                    break;
                case "-":
                    outString += dateToUse.Year.ToString("0000");
                    outString += "-";
                    outString += dateToUse.Month.ToString("00");
                    outString += "-";
                    outString += dateToUse.Day.ToString("00");
                    outString += " ";
                    outString += dateToUse.Hour.ToString("00");
                    outString += ":";
                    outString += dateToUse.Minute.ToString("00");
                    outString += ":";
                    outString += dateToUse.Second.ToString("00");
                    break;
                case ":":
                    outString = outString + dateToUse.Day.ToString("00") + "-";
                    outString = outString + Month_NumericToAlpha(dateToUse.Month) + "-";
                    outString = outString + dateToUse.Year.ToString("0000");
                    outString += " ";
                    outString = outString + dateToUse.Hour.ToString("00") + theSeparator;
                    outString = outString + dateToUse.Minute.ToString("00") + theSeparator;
                    outString = outString + dateToUse.Second.ToString("00");
                    break;
                case ".":
                    outString = outString + dateToUse.Day.ToString("00") + "-";
                    outString = outString + Month_NumericToAlpha(dateToUse.Month) + "-";
                    outString = outString + dateToUse.Year.ToString("0000");
                    outString += " ";
                    outString = outString + dateToUse.Hour.ToString("00") + theSeparator;
                    outString = outString + dateToUse.Minute.ToString("00") + theSeparator;
                    outString = outString + dateToUse.Second.ToString("00");
                    break;
                default:
                    outString += dateToUse.Year.ToString("0000");
                    outString += dateToUse.Month.ToString("00");
                    outString += dateToUse.Day.ToString("00");
                    outString += theSeparator;
                    outString += dateToUse.Hour.ToString("00");
                    outString += dateToUse.Minute.ToString("00");
                    outString += dateToUse.Second.ToString("00");
                    break;
            }
            outString += theTimeZone;
            return outString;
        }
        /// <summary>
        /// Defaults to UTC, whereas the DDHHMM and HHMMSS suffixes default to local time; 5 March
        /// 2024 gives "20240305".
        /// </summary>
        public static string Create_Filename_YYYYMMDD_Suffix(bool useUTC = true)
        {
            DateTime dateToUse;
            if (useUTC) dateToUse = DateTime.UtcNow;
            else dateToUse = DateTime.Now;
            string outString = dateToUse.Year.ToString("0000") + dateToUse.Month.ToString("00") + dateToUse.Day.ToString("00");
            return outString;
        }
        /// <summary>
        /// Day of month, hour and minute, two digits each, so 5 March at 14:07 gives "051407", the
        /// layout Get_Day_Hour_Minute_From_DDHHMM splits.
        /// </summary>
        public static string Create_Filename_DDHHMM_Suffix(string theSeparator="T",bool useUTC = false)
        {
            DateTime dateToUse;
            if (useUTC) dateToUse = DateTime.UtcNow;
            else dateToUse = DateTime.Now;
            string outString = dateToUse.Day.ToString("00") + dateToUse.Hour.ToString("00") + dateToUse.Minute.ToString("00");
            return outString;
        }
        /// <summary>
        /// Hour, minute and second, two digits each, so 14:07:09 gives "140709";
        /// Fullpath_Add_HHMMSS calls it with the defaults, so its paths carry local time.
        /// </summary>
        public static string Create_Filename_HHMMSS_Suffix(string theSeparator = "T", bool useUTC = false)
        {
            DateTime dateToUse;
            if (useUTC) dateToUse = DateTime.UtcNow;
            else dateToUse = DateTime.Now;
            string outString = dateToUse.Hour.ToString("00") + dateToUse.Minute.ToString("00") + dateToUse.Second.ToString("00");
            return outString;
        }
    }
}
