/*
 * Lets XAML reach the current item of a collection that is set as a data context.
 * DataContextExplorer is a Freezable that borrows FrameworkElement's DataContext property, so it
 * can be declared in resources and receive a context. A coercion callback replaces an incoming
 * collection with the current item of that collection's default view while
 * IsSynchronizedWithCurrentItem is true.
 */
using System.Windows;
using System.Windows.Data;
using System.ComponentModel;

namespace Telerik.OpenAccess.Common.UI
{
	public class DataContextExplorer : Freezable
	{
		#region DataContextProperty

        /// <summary>
        /// AddOwner reuses FrameworkElement's DataContext property and attaches
        /// OnCoerceDataContext, so every value assigned to it passes through coercion.
        /// </summary>
        public static readonly DependencyProperty DataContextProperty =
            FrameworkElement.DataContextProperty.AddOwner(typeof(DataContextExplorer),
		        new PropertyMetadata(null, null, OnCoerceDataContext));
        #endregion

		#region IsSynchronizedWithCurrentItem Property

		/// <summary>
		/// A plain CLR property, not a dependency property. Changing it does not re-coerce
		/// DataContext; the new setting applies only at the next value change.
		/// </summary>
		public bool IsSynchronizedWithCurrentItem { get; set; }

		#endregion

		#region DataContext Property

		public object DataContext
		{
			get { return GetValue(DataContextProperty); }
			set { SetValue(DataContextProperty, value); }
		}

		#endregion
       
        public DataContextExplorer()
        {
            // The binding is not relevant but will force the coercion method to run.
            BindingOperations.SetBinding(this, DataContextProperty, new Binding());

            IsSynchronizedWithCurrentItem = true;
        }

        static object OnCoerceDataContext(DependencyObject depObj, object value)
        {
            DataContextExplorer ctrl = depObj as DataContextExplorer;
            if (ctrl == null)
            {
                return value;
            }

            if (ctrl.IsSynchronizedWithCurrentItem)
            {
                // When GetDefaultView yields null, for example for a null value, the value passes
                // through unchanged.
                ICollectionView currentValue = CollectionViewSource.GetDefaultView(value);
                if (currentValue != null)
                {
                    return currentValue.CurrentItem;
                }
            }

            return value;
        }

        /// <summary>
        /// Freezable requires this override so that clones and frozen copies are created as the
        /// same type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new DataContextExplorer();
        }
	}
}
