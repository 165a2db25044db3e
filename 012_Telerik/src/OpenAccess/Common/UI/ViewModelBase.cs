using System;
using System.Linq.Expressions;

namespace Telerik.OpenAccess.Common.UI
{
    public abstract partial class ViewModelBase<TView>
    {
        /// <summary>
        /// Fires the PropertyChanged event for the property that the expression reads.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            this.OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
