namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field {
    internal enum ManyToManySide {
        Inverse,
        NonInverse,
        None
    }
}
