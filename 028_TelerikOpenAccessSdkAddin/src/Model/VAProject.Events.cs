using EnvDTE;
using EnvDTE80;

namespace Telerik.OpenAccess.Sdk.Addin.Model
{
    internal partial class VAProject
    {
        /// <summary>The code model language of C# projects, as GetLanguageOfProject returns it.</summary>
        public const string CSharpLanguage = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
        /// <summary>Line comment starts of C# and of VB sources.</summary>
        public const string CodeComment = "//";
        public const string VBComment = "'";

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
