using System;

namespace obveza.Tools.Extensions
{
    /// <summary>
    /// Расширения для дат и времени.
    /// </summary>
    public static class DateTimeExtensions
    {
        public static string ToGostDateString(this DateTime dateTime)
        {
            // Produces year-month-day with dashes, e.g. 2024-03-05; the separators are literal,
            // but the calendar comes from the current culture.
            return dateTime.ToString("yyyy-MM-dd");
        }
    }
}
