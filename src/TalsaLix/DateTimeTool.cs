using System;
using System.Globalization;

namespace TalsaLix
{
    /// <summary>
    /// Times are stored as invariant "yyyy-MM-dd HH:mm:ss" strings in local time.
    /// </summary>
    public static class DateTimeTool
    {
        private const string Format = "yyyy-MM-dd HH:mm:ss";

        public static DateTime ToDateTime(string str)
        {
            return DateTime.ParseExact(str, Format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Whole seconds from a to b; negative when b is earlier.
        /// </summary>
        public static int DiffSeconds(DateTime a, DateTime b)
        {
            return (int)(b - a).TotalSeconds;
        }

        public static string GetNowDateTimeString()
        {
            return DateTime.Now.ToString(Format, CultureInfo.InvariantCulture);
        }
    }
}
