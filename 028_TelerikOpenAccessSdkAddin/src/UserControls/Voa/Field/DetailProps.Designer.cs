namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field {
    internal enum Relationship {
        OneToMany,
        ManyToMany,
        None
    }
    
    internal enum ManyToManySide {
        Inverse,
        NonInverse,
        None
    }
}
