namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Button sets a dialog can show.
    /// </summary>
    public enum DialogOptions
    {
        YesNoCancel,
        YesNo,
        OKCancel,
        OK
    }
}
