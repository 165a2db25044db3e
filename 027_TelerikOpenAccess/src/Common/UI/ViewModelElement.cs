/*
 * Tree node for the dialog's page list. It copies a registration's title and view model instance,
 * and SubItems holds the child nodes that DialogViewModelBase adds.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Common.UI
{
    public class ViewModelElement
    {
        public ViewModelElement(IViewModelRegistration registration)
        {
            this.Title = registration.Title;
            this.ViewModel = registration.ViewModelInstance;
            this.SubItems = new List<ViewModelElement>();
        }

        public string Title { get; private set; }

        public IPartViewModel ViewModel { get; private set; }

        public IList<ViewModelElement> SubItems { get; private set; }
    }
}
