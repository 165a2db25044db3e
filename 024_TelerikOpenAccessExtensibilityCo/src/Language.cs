namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Enumeration representing a software language.
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// Unknown is zero, so an unassigned or default Language value reads as Unknown.
        /// </summary>
        Unknown = 0,
        CSharp = 1,
        VisualBasic = 2,
        VisualCPP = 3,
        ManagedCPP = 4,
        JSharp = 5,
        IDL = 6
    }
}
