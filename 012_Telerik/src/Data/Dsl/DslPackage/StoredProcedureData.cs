namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Session keys of the stored procedure editor, as its pages read them.
    /// </summary>
    internal static class StoredProcedureData
    {
        public const string DomainModel = "DomainModel";
        public const string DomainMethod = "DomainMethod";
        public const string StoredProcedure = "SelectedStoredProcedure";
        public const string EditMode = "EditMode";
    }

    /// <summary>
    /// Decides whether an entry of a change set may be taken out of it.
    /// </summary>
    internal delegate bool CanRemoveChangeSetEntryDelegate(Telerik.OpenAccess.Metadata.ChangeSetEntry entryItem);
}
