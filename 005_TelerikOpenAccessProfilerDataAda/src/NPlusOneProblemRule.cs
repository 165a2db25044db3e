/*
 * Limits the BaseSequenceRule sequence check to SELECT statements, and gives the N+1 alert its
 * title and a description that holds the count.
 */
using Telerik.OpenAccess.ProfilerDataAdapter.Properties;
using System;
using Telerik.OpenAccess.ProfilerClient;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    public class NPlusOneProblemRule : BaseSequenceRule
    {
        public override bool QueryStatementCheck(SqlEventEntry sqlEvent)
        {
            // The prefix match ignores case and culture, so a leading space or comment makes it
            // fail.
            return sqlEvent.QueryStatement.StartsWith("Select",StringComparison.InvariantCultureIgnoreCase); 
        }       

        public NPlusOneProblemRule()
            : base()
        {
        }


        protected override string GetAlertTitle()
        {
            return "N+1 problem detected";
        }

        protected override string GetAlertDescription(int count)
        {
            return String.Format(Resources.NPlusOneProblemRuleDescription, count);
        }
    }
}
