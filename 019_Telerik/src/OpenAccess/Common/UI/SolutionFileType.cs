namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// The kind of a file of the solution that a template adds; the template wizards name it.
    /// </summary>
    public enum SolutionFileType
    {
    }
}
