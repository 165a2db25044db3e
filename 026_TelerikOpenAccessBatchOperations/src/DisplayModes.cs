namespace Telerik.OpenAccess.BatchOperationsDialog
{
    /// <summary>
    /// What the dialog lists: classes (and tables) or properties (and columns).
    /// </summary>
    public enum DisplayModes
    {
        EntitiesViewMode,
        MembersViewMode
    }
}
