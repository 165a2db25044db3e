namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Button the user chose when closing a dialog.
    /// </summary>
    public enum DialogResult
    {
        Yes,
        No,
        Ok,
        Cancel,
        None,

        // Names the solution model code of part 002 uses for the same values.
        OK = Ok
    }
}
