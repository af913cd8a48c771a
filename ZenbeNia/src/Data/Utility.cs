namespace ZenbeNia.Data
{
    public static class Utility
    {
        /// <summary>
        /// The value as the inside of a quoted SQL string: each ' doubled.
        /// </summary>
        public static string SqlString(object obj)
        {
            return obj == null ? string.Empty : obj.ToString().Replace("'", "''");
        }
    }
}
