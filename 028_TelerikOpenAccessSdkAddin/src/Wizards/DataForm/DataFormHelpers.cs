namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
    /// <summary>
    /// FormStyle names this type in a using alias only; no member is called.
    /// </summary>
    internal static class DataFormHelpers
    {
    }
}
