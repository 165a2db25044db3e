/*
 * Holds one entity's parameters within a batched SQL statement: its number, the SqlEventEntry it
 * belongs to and an observable list of name/value pairs. Tooltip builds text such as "@p0 = 5; @p1
 * = abc; " from them.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;
    using System.Collections.ObjectModel;
    using System.Text;

    [Serializable]
    public class SQLBatchingInfo
    {
        private string tooltip;

        public SQLBatchingInfo(int entityNumber, SqlEventEntry parentSqlEntry)
        {
            this.EntityNumber = entityNumber;
            this.ParentSqlEntry = parentSqlEntry;

            this.Parameters = new ObservableCollection<SQLParameterInfo>();
        }

        public SqlEventEntry ParentSqlEntry { get; private set; }

        public int EntityNumber { get; private set; }
        
        public ObservableCollection<SQLParameterInfo> Parameters { get; private set; }

        public string Tooltip
        {
            get
            {
                // An empty result is not cached, so reads before any parameter is added rebuild
                // the text each time. Once text is built, later parameter changes are not
                // reflected.
                if (string.IsNullOrEmpty(tooltip))
                {
                    tooltip = GenerateTooltip();
                }

                return tooltip;
            }
        }

        private string GenerateTooltip()
        {
            var stringBuilder = new StringBuilder();

            foreach (var parameter in Parameters)
            {
                stringBuilder.AppendFormat("{0} = {1}; ", parameter.Name, parameter.Value);
            }

            return stringBuilder.ToString();
        }
    }
}
