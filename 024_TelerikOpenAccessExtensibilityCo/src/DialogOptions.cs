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
        OK,

        // Names the solution model code of part 002 uses for the same values.
        OkCancel = OKCancel
    }
}
