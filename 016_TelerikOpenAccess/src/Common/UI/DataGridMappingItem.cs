/*
 * Pairs a source and a target metadata item chosen in a data grid row, with TItem limited to
 * MetaItem types. Assigning either property raises PropertyChanged with that property's name, so
 * bound grid cells refresh.
 */
using System.ComponentModel;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Common.UI
{
    public class DataGridMappingItem<TItem> : INotifyPropertyChanged where TItem : MetaItem
    {
        TItem selectedSourceItem;
        TItem selectedTargetItem;

        public TItem SelectedSourceItem
        {
            get { return this.selectedSourceItem; }
            // The notification fires on every set, even when the new value equals the old one.
            set
            {
                this.selectedSourceItem = value;
                this.OnPropertyChanged("SelectedSourceItem");
            }
        }

        public TItem SelectedTargetItem
        {
            get { return this.selectedTargetItem; }
            set
            {
                this.selectedTargetItem = value;
                this.OnPropertyChanged("SelectedTargetItem");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate into a local before the null check avoids a race with a handler
            // being removed on another thread between the check and the call.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
