/*
 * Wraps string.Format and adds a replace that ignores case, e.g. Replace("aXa", "x", "yy") gives
 * "ayya".
 */
using System;

namespace ZenbeNia.Web.Utility
{
    public static class StringFormat
    {
        public static string Format(string format, object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// 不区分大小写替换
        /// </summary>
        public static string Replace(string source, string oldValue, string newValue)
        {
            int index = source.IndexOf(oldValue, StringComparison.OrdinalIgnoreCase);
            while (index >= 0)
            {
                source = source.Substring(0, index) + newValue + source.Substring(index + oldValue.Length);
                // The search resumes after the inserted text, so a newValue that contains oldValue
                // is not replaced again and the loop ends.
                index = source.IndexOf(oldValue, index + newValue.Length, StringComparison.OrdinalIgnoreCase);
            }
            return source;
        }
    }
}
