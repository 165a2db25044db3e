namespace Telerik.OpenAccess.Common.UI.ExceptionHandling
{
    /// <summary>
    /// Descriptions of SQL Server error numbers. Their resources are not part of this build, so a
    /// lookup gives back the resource name.
    /// </summary>
    internal static class MSSQLErrorDescriptions
    {
        internal static string SQL_547 { get { return "SQL_547"; } }
    }
}
