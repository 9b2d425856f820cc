using System;
using System.Globalization;

namespace ALRIRIO
{
    /// <summary>
    /// Formats numbers and durations for display.
    /// </summary>
    public static class Numberify
    {
        static readonly string[] suffixes = { "", "K", "M", "B", "T", "aa", "ab", "ac", "ad", "ae", "af" };

        /// <summary>
        /// Up to two decimals, trailing zeros dropped; thousands and up get a suffix: 1500 gives "1.5K".
        /// </summary>
        public static string GetNumberAsString(double number)
        {
            return GetNumberAsString(number, 2);
        }

        public static string GetNumberAsString(double number, int decimals)
        {
            int suffix = 0;
            while (Math.Abs(number) >= 1000d && suffix < suffixes.Length - 1)
            {
                number /= 1000d;
                suffix++;
            }
            double factor = Math.Pow(10, decimals);
            number = Math.Floor(number * factor + 0.5d) / factor;
            return number.ToString("0." + new string('#', decimals), CultureInfo.InvariantCulture) + suffixes[suffix];
        }

        /// <summary>
        /// Whole seconds as hours, minutes and seconds: 3725 gives "1:02:05"; a negative time keeps its sign.
        /// </summary>
        public static string GetSecondsAsHMS(double seconds)
        {
            string sign = seconds < 0 ? "-" : string.Empty;
            long total = (long)Math.Floor(Math.Abs(seconds));
            return sign + (total / 3600) + ":" + (total / 60 % 60).ToString("00") + ":" + (total % 60).ToString("00");
        }
    }
}
