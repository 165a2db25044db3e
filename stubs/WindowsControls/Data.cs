// Stands in for the data layer of the WPF control suite: the observable collection with
// suspendable notifications, sort/group/filter descriptors and the small storage classes that
// the grid keeps per item.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Expression = System.Linq.Expressions.Expression;
using System.Windows;

namespace Telerik.Windows.Data
{
    public class RadObservableCollection<T> : ObservableCollection<T>
    {
        private bool notificationsSuspended;
        private bool changedWhileSuspended;

        public RadObservableCollection()
        {
        }

        public RadObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public bool NotificationsSuspended
        {
            get { return this.notificationsSuspended; }
        }

        public void AddRange(IEnumerable<T> items)
        {
            bool wasSuspended = this.notificationsSuspended;
            this.SuspendNotifications();
            foreach (T item in items)
            {
                this.Add(item);
            }

            if (!wasSuspended)
            {
                this.ResumeNotifications();
            }
        }

        public void SuspendNotifications()
        {
            this.notificationsSuspended = true;
        }

        // Changes made while suspended are reported once, as a reset.
        public void ResumeNotifications()
        {
            this.notificationsSuspended = false;
            if (this.changedWhileSuspended)
            {
                this.changedWhileSuspended = false;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.notificationsSuspended)
            {
                this.changedWhileSuspended = true;
                return;
            }

            base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (!this.notificationsSuspended)
            {
                base.OnPropertyChanged(e);
            }
        }
    }

    public interface IFilterDescriptor : INotifyPropertyChanged
    {
        Expression CreateFilterExpression(Expression instance);
    }

    public class FilterDescriptorCollection : RadObservableCollection<IFilterDescriptor>
    {
    }

    public interface ISortDescriptor
    {
    }

    public interface IGroupDescriptor
    {
    }

    public class SortDescriptorCollection : ObservableCollection<ISortDescriptor>
    {
    }

    public class GroupDescriptorCollection : ObservableCollection<IGroupDescriptor>
    {
        public event EventHandler<EventArgs> ItemChanged;

        protected void OnItemChanged(EventArgs e)
        {
            EventHandler<EventArgs> handler = this.ItemChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    public class ColumnGroupDescriptor : DependencyObject, IGroupDescriptor
    {
        public static readonly DependencyProperty ColumnProperty =
            DependencyProperty.Register("Column", typeof(object), typeof(ColumnGroupDescriptor));

        public object Column
        {
            get { return this.GetValue(ColumnProperty); }
            set { this.SetValue(ColumnProperty, value); }
        }
    }

    public class AggregateResultCollection : Collection<object>
    {
    }

    public enum GroupRenderMode
    {
        Nested,
        Flat
    }

    public class RequestGroupActionEventArgs : RoutedEventArgs
    {
    }

    public class DataErrorsChangedEventArgs : EventArgs
    {
        public DataErrorsChangedEventArgs(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }

    // Keeps values attached to data items (for example the expanded state of a row).
    public class ItemAttachedStorage
    {
        private readonly Dictionary<object, Dictionary<string, object>> values = new Dictionary<object, Dictionary<string, object>>();

        public void SetValue(object item, string name, object value)
        {
            Dictionary<string, object> itemValues;
            if (!this.values.TryGetValue(item, out itemValues))
            {
                itemValues = new Dictionary<string, object>();
                this.values[item] = itemValues;
            }

            itemValues[name] = value;
        }

        public bool TryGetValue(object item, string name, out object value)
        {
            Dictionary<string, object> itemValues;
            value = null;
            return this.values.TryGetValue(item, out itemValues) && itemValues.TryGetValue(name, out value);
        }

        public void Clear()
        {
            this.values.Clear();
        }
    }

    // Keeps the measured height of each item's data cells.
    public class ItemDataCellPresenterHeightStorage
    {
        private readonly Dictionary<object, double> heights = new Dictionary<object, double>();

        public void SetHeight(object item, double height)
        {
            this.heights[item] = height;
        }

        public double GetHeight(object item)
        {
            double height;
            return this.heights.TryGetValue(item, out height) ? height : double.NaN;
        }

        public void Clear()
        {
            this.heights.Clear();
        }
    }
}

namespace Telerik.Windows.Data.Selection
{
    public enum SelectionUnit
    {
        FullRow,
        Cell,
        Mixed
    }
}
