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
    }

    public class ItemAttachedStorage
    {
    }

    public class ItemDataCellPresenterHeightStorage
    {
    }
}
