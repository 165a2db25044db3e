/*
 * Gives bindable wrappers around a MetaItem two separate notification paths: PropertyChanged
 * events for UI bindings, and a ModelChangedAction callback that receives the wrapped item, the
 * changed attribute key and the old and new values. Derived classes call NotifyModelChanged when
 * an edit should reach the model.
 */
namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using System;
    using System.ComponentModel;
    using Telerik.OpenAccess.Metadata;

    public abstract class MetaBindingItem : INotifyPropertyChanged
    {
        private bool hasChanges = false;
        public bool HasChanges { get { return this.hasChanges; } }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }        

        #endregion

        public Action<ModelChangedEventArgs> ModelChangedAction { get; set; }
        

        protected void NotifyModelChanged(MetadataConstants attributeKey, object oldValue, object newValue)
        {
            // The flag is set even when no callback is attached, and nothing here resets it, so
            // HasChanges stays true once any change is reported.
            this.hasChanges = true;
            if (this.ModelChangedAction != null)
            {
                // MetaItem is read at call time, so the callback sees whichever item is assigned
                // when the change is reported.
                this.ModelChangedAction(new ModelChangedEventArgs()
                {
                    MetaItem = this.MetaItem,
                    OldValue = oldValue,
                    NewValue = newValue,
                    MetaItemAttributeKey = attributeKey
                });
            }
        }

        public MetaItem MetaItem { get; set; }
    }
}
