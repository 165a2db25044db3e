/*
 * Creates the documents and views that Visual Studio opens for entity diagram files, and reacts to
 * project events for those files. The derived factory maps a custom logical view to a physical
 * view string; a physical view that parses as a GUID selects one of the document's diagrams, and
 * GUIDs handed out by GetNewDiagramID are remembered so a view can open for a diagram the document
 * does not hold yet. When an item is added, the project item is configured and, unless grfEFN is
 * 1, assembly references listed in the matching item template are added to its project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using Telerik.OpenAccess.Common.UI;
using EnvDTE80;

namespace Telerik.Data.Dsl.DslPackage
{
    #region EntityDiagramsEditorFactoryBase class
    /// <summary>
    /// The editor factory is a COM component that VS uses to create editor instances
    /// </summary>
    internal abstract class EntityDiagramsEditorFactoryBase : ModelingEditorFactory
    {
        /// <summary>
        /// Project editor factory constructor, requires the project package as input
        /// </summary>
        /// <param name="serviceProvider">The VisualStudio service provider</param>
        protected EntityDiagramsEditorFactoryBase(IServiceProvider serviceProvider) 
            : base(serviceProvider) 
        {
        }

        /// <summary>
        /// Create an instance of the model document data.
        /// </summary>
        /// <param name="fileName">The absolute file name to be opened in the document</param>
        /// <param name="hierarchy">A reference to the project hierarchy that contains the document</param>
        /// <param name="itemId">The item Id of the file being opened</param>
        /// <returns>An instance of an EntityDiagramsDocData</returns>
        public override ModelingDocData CreateDocData(string fileName, IVsHierarchy hierarchy, uint itemId)
        {
            // The file name, hierarchy and item id are not used here; the DocData is always built
            // with the GUID of the derived EntityDiagramsEditorFactory as its editor factory id,
            // even when called through this base class.
            return new EntityDiagramsDocData(ServiceProvider, typeof(EntityDiagramsEditorFactory).GUID);
        }

        /// <summary>
        /// Create an instance of the document view.
        /// </summary>
        /// <param name="docData">The document data instance</param>
        /// <param name="physicalView">The physical view name</param>
        /// <param name="editorCaption">The editor caption displayed on the document window or tab</param>
        /// <returns>An instance of the EntityDiagramsDocView</returns>
        protected override ModelingDocView CreateDocView(ModelingDocData docData, string physicalView, out string editorCaption)
        {
            // The base factory gives every view an empty caption and opens it without a physical
            // view name.
            editorCaption = string.Empty;
            EntityDiagramsDocView retVal = new EntityDiagramsDocView(docData, ServiceProvider);
            return retVal;
        }
    }
    #endregion

    #region EntityDiagramsEditorFactory class

    /// <summary>
    /// This is the factory that will be registered inside VisualStudio.
    /// </summary>
    [Guid("efd58ec6-5ccc-420d-a795-a73e650e37dc")]
    internal class EntityDiagramsEditorFactory : EntityDiagramsEditorFactoryBase, IVsEditorFactoryNotify
    {
        #region Constructor

        /// <summary>
        /// Project editor factory constructor, requires the project package as input
        /// </summary>
        public EntityDiagramsEditorFactory(IServiceProvider serviceProvider) 
            : base(serviceProvider) 
        {
        }

        #endregion

        #region Variables
        /// <summary>
        /// Static, so it is shared by every factory instance for the life of the process; the shown
        /// code only ever adds to it.
        /// </summary>
        private static List<Guid> alreadyAddedDiagrams = new List<Guid>();
        #endregion

        #region Methods

        /// <summary>
        /// Registers the GUID before returning it so that CreateDocView can later accept it as a
        /// physical view even though the document has no diagram with that id.
        /// </summary>
        internal static Guid GetNewDiagramID()
        {
            Guid newDiagramID = Guid.NewGuid();
            alreadyAddedDiagrams.Add(newDiagramID);
            return newDiagramID;
        }

        /// <summary>
        /// Maps logical view Ids to physical views.
        /// </summary>
        /// <param name="logicalView">The logical view Id.</param>
        /// <param name="viewContext">The context.</param>
        /// <returns>The physical view corresponding to the logical view Id.</returns>
        protected override string MapLogicalView(Guid logicalView, object viewContext)
        {
            // For the custom logical view the caller's context is the physical view string itself;
            // a non-string context makes this cast throw, while null passes through as null.
            if (logicalView == Constants.LogicalViewGuid)
            {
                return (string)viewContext;
            }

            return base.MapLogicalView(logicalView, viewContext);
        }

        /// <summary>
        /// Create an instance of the document view.
        /// </summary>
        /// <param name="modelingDocData">The document data instance.</param>
        /// <param name="physicalView">The physical view name.</param>
        /// <param name="editorCaption">The editor caption displayed on the document window or tab.</param>
        /// <returns>An instance of the EntityDiagramsDocView.</returns>
        protected override ModelingDocView CreateDocView(ModelingDocData modelingDocData, string physicalView, out string editorCaption)
        {
            // A physical view that is not a GUID skips all the checks below and opens a view under
            // that name with an empty caption.
            editorCaption = string.Empty;
            Guid diagramId;
            if (Guid.TryParse(physicalView, out diagramId))
            {
                // The cast throws if the DocData came from another factory, so a GUID view is only
                // valid for EntityDiagramsDocData.
                EntityDiagramsDocData entityDiagramsDocData = (EntityDiagramsDocData)modelingDocData;
                if (entityDiagramsDocData.Diagrams != null)
                {
                    EntityDiagramsDiagram diagram = null;
                    if (entityDiagramsDocData.Diagrams.TryGetValue(diagramId, out diagram))
                    {
                        // The caption is appended to the document window title, e.g. a diagram
                        // named Orders gives " [Orders]".
                        editorCaption = string.Format(" [{0}]", diagram.Name);
                    }
                    else
                    {
                        if (alreadyAddedDiagrams.Contains(diagramId))
                        {
                            // A GUID issued by GetNewDiagramID but not yet in Diagrams becomes a
                            // new view named by GetUniqueDiagramName, and the view is opened under
                            // that name rather than the GUID.
                            physicalView = GetUniqueDiagramName(entityDiagramsDocData);
                            editorCaption = string.Format(" [{0}]", physicalView);
                        }
                        else
                        {
                            // An unknown GUID, or a document with no Diagrams dictionary, returns
                            // null so no view is created.
                            return null;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }

            return new EntityDiagramsDocView(modelingDocData, ServiceProvider, physicalView);
        }

        /// <summary>
        /// Tries Diagram2, Diagram3 and so on, returning the first name no diagram uses; with
        /// Diagram2 and Diagram3 taken, it returns Diagram4. The comparison is ordinal and
        /// case-sensitive, and the plain name Diagram is never checked. It needs a non-null
        /// Diagrams dictionary.
        /// </summary>
        private string GetUniqueDiagramName(EntityDiagramsDocData docData)
        {
            int count = 2;
            while (true)
            {
                string suggestedName = "Diagram" + count.ToString();

                bool usedName =
                    docData.Diagrams.Values.Any(x => string.Equals(x.Name, suggestedName));

                if (!usedName)
                {
                    return suggestedName;
                }

                count++;
            }
        }

        /// <summary>
        /// A negative HRESULT from GetProperty is passed back unchanged, and -1 is returned when
        /// the item's automation object is not a ProjectItem.
        /// </summary>
        int IVsEditorFactoryNotify.NotifyItemAdded(uint grfEFN, IVsHierarchy pHier, uint itemid, string pszMkDocument)
        {
            object extObject;
            int hr = pHier.GetProperty(itemid, (int)__VSHPROPID.VSHPROPID_ExtObject, out extObject);
            if (hr < 0)
            {
                return hr;
            }
            ProjectItem item = extObject as ProjectItem;
            if (item == null)
            {
                return -1;
            }
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider = null;
            // The hierarchy's OLE site is wrapped in a managed service provider so the application
            // type of the containing project can be looked up before the item's properties are
            // set.
            pHier.GetSite(out serviceProvider);
            IServiceProvider serviceProviderVS = new ServiceProvider(serviceProvider);
            Telerik.VS.Data.Design.VisualStudioProjectSystem appType = Utils.GetApplicationType(serviceProviderVS, item.ContainingProject);
            Telerik.VS.Data.Design.Utils.SetProjectItemProperties(item, appType);
            // References from the template are only added when grfEFN is anything but 1; 0 is
            // returned in both cases.
            if (grfEFN != 1)
            {
                ICollection<string> templateReferences = GetReferencesFromTemplateForProject(item.ContainingProject);
                Telerik.VS.Data.Design.CommonHelpers.DteHelperEx.AddMissingReferences(item, templateReferences, string.Empty);
            }
            return 0;
        }

        /// <summary>
        /// Only items whose CustomTool property is MetaModelCodeGenerator have their old name
        /// recorded with the item id, so the code generator can pick up the rename; every other
        /// item is ignored.
        /// </summary>
        int IVsEditorFactoryNotify.NotifyItemRenamed(IVsHierarchy pHier, uint itemid, string pszMkDocumentOld, string pszMkDocumentNew)
        {
            ProjectItem projectItem = Telerik.VS.Data.Design.Utils.GetProjectItem(pHier, itemid);
            if (projectItem != null && projectItem.Properties != null &&
                projectItem.Properties.Item("CustomTool") != null &&
                (string)projectItem.Properties.Item("CustomTool").Value == "MetaModelCodeGenerator")
            {
                MetaModelTemplatedCodeGenerator.AddNameOfItemToBeRenamed(itemid, pszMkDocumentOld);
            }
            return 0;
        }

        /// <summary>
        /// Saves of dependent items need no handling here and always report success.
        /// </summary>
        int IVsEditorFactoryNotify.NotifyDependentItemSaved(IVsHierarchy pHier, uint itemidParent, string pszMkDocumentParent, uint itemidDpendent, string pszMkDocumentDependent)
        {
            return 0;
        }

        /// <summary>
        /// Returns the assembly names listed under the References section of the item template for
        /// the project's kind. The result is empty when the solution is not a Solution2, the
        /// project kind is not handled, or the template cannot be found.
        /// </summary>
        private ICollection<string> GetReferencesFromTemplateForProject(Project project)
        {
            ICollection<string> result = new List<string>();

            Solution2 solution = project.DTE.Solution as Solution2;
            if (solution != null)
            {
                string fileName = null;

                // WinForms and WPF projects and web site projects in VB or C# use the same
                // template file; any other kind leaves fileName null and returns the empty list.
                Telerik.VS.Data.Design.ProjectKind projectKind = Telerik.VS.Data.Design.Utils.GetProjectKind(project);
                switch (projectKind)
                {
                    case Telerik.VS.Data.Design.ProjectKind.OA_RAD_NET4WinForms:
                        fileName = "EntityDiagrams.zip";
                        break;
                    case Telerik.VS.Data.Design.ProjectKind.OA_RAD_NET4WPF:
                        fileName = "EntityDiagrams.zip";
                        break;
                    case Telerik.VS.Data.Design.ProjectKind.Web:
                        if (Telerik.VS.Data.Design.Utils.IsWebSiteVBProject(project))
                        {
                            fileName = "EntityDiagrams.zip";
                        }
                        else if (Telerik.VS.Data.Design.Utils.IsWebSiteCSharpProject(project))
                        {
                            fileName = "EntityDiagrams.zip";
                        }
                        break;
                    default:
                        break;
                }

                if (fileName != null)
                {
                    string templatePath = solution.GetProjectItemTemplate(fileName, project.Kind);
                    if (string.IsNullOrEmpty(templatePath))
                    {
                        return result;
                    }

                    XmlDocument doc = new XmlDocument();
                    // Clearing the resolver stops XmlDocument from fetching external DTDs or
                    // entities while the template is loaded.
                    doc.XmlResolver = null;
                    try
                    {
                        doc.Load(templatePath);

                        XmlNamespaceManager namespaceManager = new XmlNamespaceManager(doc.NameTable);
                        // The template elements are in the Visual Studio template namespace, so
                        // each step of the XPath must carry the bound prefix or nothing would
                        // match.
                        namespaceManager.AddNamespace("vst", "http://schemas.microsoft.com/developer/vstemplate/2005");
                        IEnumerator enumerator = doc.SelectNodes("/vst:VSTemplate/vst:TemplateContent/vst:References/vst:Reference/vst:Assembly", namespaceManager).GetEnumerator();

                        while (enumerator.MoveNext())
                        {
                            // Any exception while loading or reading the template is swallowed, so
                            // the caller gets whatever references were collected before the
                            // failure.
                            result.Add(((XmlNode)enumerator.Current).InnerText);
                        }
                    }
                    catch (Exception)
                    { }
                }
            }

            return result;
        }

        #endregion
    }
    #endregion
}
