using System.Linq;

namespace ReportGetterApp
{
    static class Filter
    {
        /// <summary>
        /// Keeps only what a time of day can hold: digits and ':'.
        /// </summary>
        public static string FilterTime(string text)
        {
            return new string(text.Where(c => char.IsDigit(c) || c == ':').ToArray());
        }
    }
}
