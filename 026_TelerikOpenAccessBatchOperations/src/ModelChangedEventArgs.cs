namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using System;
    using Telerik.OpenAccess.Metadata;

    /// <summary>
    /// Tells which attribute of which model item was changed from the dialog, and its values.
    /// </summary>
    public class ModelChangedEventArgs : EventArgs
    {
        public MetaItem MetaItem { get; set; }

        public MetadataConstants MetaItemAttributeKey { get; set; }

        public object OldValue { get; set; }

        public object NewValue { get; set; }
    }
}
