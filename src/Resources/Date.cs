/*
 * Date helpers for slash-separated day/month/year text and compact digit strings. DateBH and
 * DateBHDecimal reverse the slash parts into a year-first string, toDate reads such digit strings
 * back by their length, and tryConvertDatetime validates a day/month/year date with an
 * hours:minutes time.
 */
using System;
using System.Linq;

namespace XMLBHYT.Resources
{
    public static class Date
    {
        /// <summary>
        /// Joins the parts in reverse order with no separator: "25/12/2023" gives "20231225". Input
        /// without '/' comes back unchanged, and parts are not padded, so "5/1/2023" gives
        /// "202315".
        /// </summary>
        public static string DateBH(this string input)
        {
            string result = "";
            string[] split = input.Split('/');
            for (int i = split.Length; i > 0; i--)
            {
                result += split[i - 1];
            }
            return result;
        }

        /// <summary>
        /// Same reversal, parsed as a number; text that does not parse yields 0.
        /// </summary>
        public static decimal DateBHDecimal(string input)
        {
            string result = "";
            string[] split = input.Split('/');
            for (int i = split.Length; i > 0; i--)
            {
                result += split[i - 1];
            }
            Decimal.TryParse(result, out decimal number);
            return number;
        }


        /// <summary>
        /// Needs text that parses as a whole number, then picks the layout by length: 14 or more
        /// characters read yyyyMMddHHmmss from the first 14, 12–13 read yyyyMMddHHmm, 8–11 read
        /// yyyyMMdd, and shorter gives DateTime.MinValue. "202312251430" gives 25 Dec 2023 14:30.
        /// </summary>
        public static DateTime toDate(this string input)
        {
            //yyyyMMddHHmmss
            if (Int64.TryParse(input, out long number))
            {
                if (input.Length > 13)
                {
                    return new DateTime(int.Parse(input.Substring(0, 4)), int.Parse(input.Substring(4, 2)), int.Parse(input.Substring(6, 2)), int.Parse(input.Substring(8, 2)), int.Parse(input.Substring(10, 2)), int.Parse(input.Substring(12, 2)));
                }
                else if (input.Length > 11)
                {
                    return new DateTime(int.Parse(input.Substring(0, 4)), int.Parse(input.Substring(4, 2)), int.Parse(input.Substring(6, 2)), int.Parse(input.Substring(8, 2)), int.Parse(input.Substring(10, 2)), 0);
                }
                else if (input.Length > 7)
                {
                    return new DateTime(int.Parse(input.Substring(0, 4)), int.Parse(input.Substring(4, 2)), int.Parse(input.Substring(6, 2)));
                }
                else
                {
                    return DateTime.MinValue;
                }
            }
            else
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Expects day/month/year and refuses years before 2009. February allows 29 days when the
        /// year divides by 4, so "29/02/2024" succeeds and "29/02/2023" returns false. On any false
        /// result date keeps its default value.
        /// </summary>
        public static bool tryConvertDatetime(string input, out DateTime date, string gio = "00:00")
        {
            date = new DateTime();
            string[] split;
            split = input.Split('/');
            if(split.Count() == 3 )
            {
                if( int.TryParse(split[2],out int year) && int.TryParse(split[1],out int month)
                    && int.TryParse(split[0],out int day))
                {
                    int dateOfMonth = 0;
                    if (year < 2009 || month > 12 || month < 1) return false;
                    switch (month)
                    {
                        case 12:
                        case 10:
                        case 8:
                        case 7:
                        case 5:
                        case 3:
                        case 1:
                            dateOfMonth = 31; break;
                        case 2:
                            if (year % 4 == 0) dateOfMonth = 29;
                            else dateOfMonth = 28; break;
                        case 11:
                        case 9:
                        case 6:
                        case 4:
                            dateOfMonth = 30; break;
                    }
                    if (day < 1 || day > dateOfMonth) return false;

                    // gio must contain exactly one ':'; "07:30" with "25/12/2023" gives 25 Dec
                    // 2023 07:30.
                    string[] s2 = gio.Split(':');
                    if (s2.Count() != 2) return false;
                    else
                    {
                        // Non-numeric hour or minute falls back to zero; an out-of-range number
                        // returns false.
                        if (!int.TryParse(s2[0],out int hour))
                        {
                            hour = 0;
                        }
                        if (!int.TryParse(s2[1], out int minute))
                        {
                            minute = 0;
                        }


                        if (hour < 0 || hour > 23 || minute < 0 || minute > 59) return false;
                        date = new DateTime(year, month, day, hour, minute, 0);
                            return true;
                    }
                    
                }else return false;
               
            }else return false;
        }
    }
}
