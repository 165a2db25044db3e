using System;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Detects operations in the same context.
    /// When the rule detects more than the specified threshold value for consecutive insert/update/delete
    /// statements an alert is created.
    /// </summary>
    public class MultipleCUDStatements : BaseSequenceRule
    {
        /// <summary>
        /// Holds the title for the most recent matching statement. It is shared by every context
        /// and is overwritten on each check, so the title reflects the latest CUD statement seen,
        /// not the one that raised the alert.
        /// </summary>
        public string Statement { get; set; }

        public MultipleCUDStatements()
        {
        }

        /// <summary>
        /// Checks if the <paramref name="sqlEvent"/>'s query statement query is an CUD statement.
        /// </summary>
        /// <param name="sqlEvent">sqlEvent to evaluate.</param>
        /// <returns>True if the query defined by <paramref name="sqlEvent"/> is CUD, otherwise false.</returns>
        public override bool QueryStatementCheck(SqlEventEntry sqlEvent)
        {
            // Insert is tested first, then update, then delete. The first prefix that matches sets
            // Statement.
            return this.CheckStatementHelper(sqlEvent, RuleConstants.Insert)
                || this.CheckStatementHelper(sqlEvent, RuleConstants.Update)
                || this.CheckStatementHelper(sqlEvent, RuleConstants.Delete);
        }

        public bool CheckStatementHelper(SqlEventEntry sqlEvent, string statement)
        {
            // This is a case-insensitive prefix test, so "INSERT" and "insert" both match. Any
            // statement that merely begins with one of these words also matches.
            if (sqlEvent.QueryStatement.StartsWith(statement, StringComparison.InvariantCultureIgnoreCase))
            {
                // With statement "Insert" this gives the title "Multiple Insert Statements".
                Statement = string.Format(RuleConstants.MultipleStatements, statement);
                return true;
            }
            return false;
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.BaseAlertRule.GetAlertTitle"/>
        protected override string GetAlertTitle()
        {
            return this.Statement;
        }

        /// <see cref="Telerik.OpenAccess.ProfilerDataAdapter.EventAnalysisRuleBase.GetAlertDescription"/>
        protected override string GetAlertDescription(int count)
        {
            return string.Format(Properties.Resources.BatchingProblemRuleDescription, count);
        }
    }
}
