using EnvDTE;
using EnvDTE80;

namespace Telerik.OpenAccess.Sdk.Addin.Model
{
    internal partial class VAProject
    {
        /// <summary>
        /// Routes the host's project item events to ProjectItemAdded, ProjectItemRemoved and
        /// ProjectItemRenamed; Deinit stops it again.
        /// </summary>
        public void Init()
        {
            if (projectItemsEvents != null)
                return;
            projectItemsEvents = ((Events2)vasolution.ApplicationObject.Events).ProjectItemsEvents;
            projectItemsEvents.ItemAdded += new _dispProjectItemsEvents_ItemAddedEventHandler(ProjectItemAdded);
            projectItemsEvents.ItemRemoved += new _dispProjectItemsEvents_ItemRemovedEventHandler(ProjectItemRemoved);
            projectItemsEvents.ItemRenamed += new _dispProjectItemsEvents_ItemRenamedEventHandler(ProjectItemRenamed);
        }

        public void Deinit()
        {
            if (projectItemsEvents == null)
                return;
            projectItemsEvents.ItemAdded -= new _dispProjectItemsEvents_ItemAddedEventHandler(ProjectItemAdded);
            projectItemsEvents.ItemRemoved -= new _dispProjectItemsEvents_ItemRemovedEventHandler(ProjectItemRemoved);
            projectItemsEvents.ItemRenamed -= new _dispProjectItemsEvents_ItemRenamedEventHandler(ProjectItemRenamed);
            projectItemsEvents = null;
        }
    }
}
