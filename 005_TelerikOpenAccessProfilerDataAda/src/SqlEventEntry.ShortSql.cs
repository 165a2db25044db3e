namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System.Text.RegularExpressions;
    using Telerik.OpenAccess.Diagnostics;

    public partial class SqlEventEntry
    {
        /// <summary>
        /// The statement on one line, with the column list of a SELECT shown as "...".
        /// </summary>
        public static string CalculateShortSql(ITraceEvent traceEvent)
        {
            if (traceEvent == null || string.IsNullOrEmpty(traceEvent.Information))
            {
                return null;
            }

            string sql = Regex.Replace(traceEvent.Information.Trim(), "\\s+", " ");
            return Regex.Replace(sql, "^SELECT (.+?) FROM ", "SELECT ... FROM ", RegexOptions.IgnoreCase);
        }
    }
}
