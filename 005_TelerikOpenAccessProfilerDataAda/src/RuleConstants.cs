namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Constants string consumed by the rules.
    /// </summary>
    public class RuleConstants
    {

        /// <summary>
        /// Name of the rule used to identify N+1 problems
        /// </summary>
        public const string NPlusOneProblemRule = "N+1 problem detected";

        /// <summary>
        /// Format placeholder {0} takes Insert, Update or Delete, giving titles such as "Multiple
        /// Update Statements".
        /// </summary>
        public const string MultipleStatements = "Multiple {0} Statements";

        public const string ClientSideQuerty = "Client-side Query";

        public const string LonqQueryRule = "Long Running Query";

        public const string RuntimeExceptionRule = "Runtime Exception";

        public const string TooManyRecordsFetched = "Too Many Records Fetched";

        public const string Select = "Select";

        /// <summary>
        /// Insert, Update and Delete are matched case-insensitively as statement prefixes, so only
        /// the spelling of these values matters, not their case.
        /// </summary>
        public const string Insert = "Insert";

        public const string Update = "Update";

        public const string Delete = "Delete";
    }
}
