using System;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Toolbox helper class 
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "The store is disposed on domain shut down")]
	public abstract class EntityDiagramsToolboxHelperBase
    {
        #region fields

        /// <summary>
        /// The default toolbox tab for the designer tools of the diagram.
        /// </summary>
        /// <value>The default tab name for all entity diagrams designer tools.</value>
        public static string DefaultToolboxTabName
        {
            // Read from resources on each call for the current UI culture, so the value follows a
            // change of language.
            get
            {
                return EntityDiagramsDomainModel.SingletonResourceManager.GetString("Designer ToolboxToolboxTab", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The number of tools which are to be registered in the diagram.
        /// </summary>
        /// <value>The count of toolbox items rendered set to 6.</value>
        public static int DefaultToolboxTabToolboxItemsCount
        {
            // Matches the six item ids that GetToolboxItem can build.
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// The filter string for the element tools
        /// </summary>
		public const string ToolboxFilterString = "EntityDiagrams.2.0";

        /// <summary>
        /// The filter string for the ConnectAssociation tools
        /// </summary>
		public const string AssociationToolFilterString = "AssociationTool.2.0";

        /// <summary>
        /// The filter string for the ConnectInheritance tools
        /// </summary>
		public const string InheritanceToolFilterString = "InheritanceTool.2.0";

        /// <summary>
        /// The filter string for the ConnectCommentsReference tools
        /// </summary>
		public const string CommentsReferenceToolFilterString = "CommentsReferenceTool.2.0";
        #endregion fields

        #region toolboxitems and stores

        private Store toolboxStore;

        /// <summary>
        /// Toolbox store - will create/initialize the store if it has not already been set.
        /// </summary>        
        protected Store ToolboxStore
        {
            // Created on first use with the service provider, and disposed when the app domain
            // ends.
            get
            {
                if (toolboxStore == null)
                {
                    // Clears the field after disposing, so a later access would build a new store
                    // and not reuse a disposed one.
                    EventHandler shutdownHandler = (o, e) =>
                    {
                        if (toolboxStore != null)
                        {
                            toolboxStore.Dispose();                            
                        }
                        toolboxStore = null;
                    };

                    // Hook up the store shutdown to when the current app domain exits.
                    AppDomain.CurrentDomain.ProcessExit += shutdownHandler;
                    AppDomain.CurrentDomain.DomainUnload += shutdownHandler;

                    toolboxStore = new Store(ServiceProvider, typeof(EntityDiagramsDomainModel));
                    
                }
                return toolboxStore;
            }
        }

		private Dictionary<string, ModelingToolboxItem> toolboxItemCache = new Dictionary<string, ModelingToolboxItem>();

        /// <summary>
        /// Each item is built once per id and cached. The transaction is never committed, so the
        /// prototype elements are not kept in the store.
        /// </summary>
        private ModelingToolboxItem GetToolboxItem(string itemId)
        {
            ModelingToolboxItem modelingItem = null;

            // See if the toolbox item has been cached.
            if (!toolboxItemCache.TryGetValue(itemId, out modelingItem))
            {
                Store store = ToolboxStore;
                using (Transaction tx = store.TransactionManager.BeginTransaction("CreateToolboxItems"))
                {
                    // A null result (unknown id) is cached too, so later calls return null without
                    // building again.
                    toolboxItemCache[itemId] = modelingItem = GetToolboxItem(itemId, store);
                }
            }

            return modelingItem;
        }

        #endregion toolboxitems and stores

        #region constructors

        /// <summary>
        /// Constructor for the toolbox helper.  Takes one parameter for the service provider
        /// </summary>
        /// <param name="serviceProvider"></param>
        protected EntityDiagramsToolboxHelperBase(IServiceProvider serviceProvider)
        {
            // A service provider is required because the toolbox store is built from it.
            if (serviceProvider == null)
            {
                throw new ArgumentNullException("serviceProvider");
            }
            this.sp = serviceProvider;
        }

        #endregion constructors

        #region ServiceProvider
        /// <summary>
        /// Gets the service provider.
        /// </summary>
        /// <value></value>
        protected IServiceProvider ServiceProvider
        {
            get { return sp; }
        }

        private IServiceProvider sp;

        #endregion

        #region methods

        /// <summary>
        /// Creates a collection of all the tools/toolbox items in the toolbox.
        /// </summary>
        /// <returns>A IList instance that contains ModelingToolboxItems which the Entity tools require to process.</returns>
        public virtual IList<ModelingToolboxItem> CreateToolboxItems()
        {
            // The base class returns an empty list; subclasses add items.
            List<ModelingToolboxItem> toolboxItems = new List<ModelingToolboxItem>();

            return toolboxItems;
        }

        //Create all of the toolbox tool items for the designer
		public virtual ModelingToolboxItem GetToolboxItem(string itemId, Store store)
		{
			ModelingToolboxItem result = null;

			if (string.IsNullOrEmpty(itemId))
			{
				return null;
			}

			if (store == null)
			{
				return null;
			}

			ResourceManager resources = EntityDiagramsDomainModel.SingletonResourceManager;
			CultureInfo culture = CultureInfo.CurrentUICulture;

			string itemIdString;

			itemIdString = "Telerik.Data.Dsl.DslPackage.DomainClassToolToolboxItem";
			if (itemId == itemIdString)
			{
				result = new ModelingToolboxItem(itemIdString, 1, resources.GetString("DomainClassToolToolboxItem", culture), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("DomainClassToolToolboxBitmap", culture)), "Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", resources.GetString("Designer ToolboxToolboxTab", culture), "MetaClassF1Keyword", resources.GetString("DomainClassToolToolboxTooltip", culture), CreateElementToolPrototype(store, DomainClass.DomainClassId), new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) });
				return result;
			}

			itemIdString = "Telerik.Data.Dsl.DslPackage.InterfaceToolToolboxItem";
			if (itemId == itemIdString)
			{
				result = new ModelingToolboxItem(itemIdString, 2, resources.GetString("InterfaceToolToolboxItem", culture),
                   (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("InterfaceToolToolboxBitmap", culture)),
				    "Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", resources.GetString("Designer ToolboxToolboxTab", culture), "InterfaceTool", resources.GetString("InterfaceToolToolboxTooltip", culture),
					CreateElementToolPrototype(store, Interface.DomainClassId),
					new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) });
				return result;
			}

			itemIdString = "Telerik.Data.Dsl.DslPackage.CommentToolToolboxItem";
			if (itemId == itemIdString)
			{
				result = new ModelingToolboxItem(itemIdString,
									 3,
										resources.GetString("CommentToolToolboxItem", culture),
										(System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("CommentToolToolboxBitmap", culture)),
									 "Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab",
										resources.GetString("Designer ToolboxToolboxTab", culture),
										"CommentF1Keyword", resources.GetString("CommentToolToolboxTooltip", culture),
										CreateElementToolPrototype(store, Comment.DomainClassId),
										new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) });
				return result;
			}

			// Connection tools have no element prototype (null). Their second filter tells them
			// apart from element tools.
			itemIdString = "Telerik.Data.Dsl.DslPackage.AssociationToolToolboxItem";
			if (itemId == itemIdString)
			{
				result = new ModelingToolboxItem(itemIdString,
									 4,
									 resources.GetString("AssociationToolToolboxItem", culture),
                    (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("AssociationToolToolboxBitmap", culture)),
									 "Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab",
									 resources.GetString("Designer ToolboxToolboxTab", culture),
									 "ConnectAssociationF1Keyword", resources.GetString("AssociationToolToolboxTooltip", culture), null,
									 new ToolboxItemFilterAttribute[] {
														new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require),
														new ToolboxItemFilterAttribute(AssociationToolFilterString) });
				return result;
			}

			itemIdString = "Telerik.Data.Dsl.DslPackage.InheritanceToolToolboxItem";
			if (itemId == itemIdString)
			{
				result = new ModelingToolboxItem(itemIdString,
									 5,
									 resources.GetString("InheritanceToolToolboxItem", culture),
									(System.Drawing.Bitmap)
									ImageHelper.GetImage(resources.GetObject("InheritanceToolToolboxBitmap", culture)),
					"Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab",
									resources.GetString("Designer ToolboxToolboxTab", culture),
									"ConnectInheritanceF1Keyword", resources.GetString("InheritanceToolToolboxTooltip", culture), null,
									new ToolboxItemFilterAttribute[] {
									new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require),
									new ToolboxItemFilterAttribute(InheritanceToolFilterString) });
				return result;
			}

			itemIdString = "Telerik.Data.Dsl.DslPackage.CommentsReferenceToolToolboxItem";
			if (itemId == itemIdString)
			{
				result = new ModelingToolboxItem(itemIdString,
									   6,
										resources.GetString("CommentsReferenceToolToolboxItem",
											culture),
					(System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("CommentsReferenceToolToolboxBitmap", culture)),
							"Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab",
									 resources.GetString("Designer ToolboxToolboxTab", culture),
									 "CommentsReferenceTypesF1Keyword",
									resources.GetString("CommentsReferenceToolToolboxTooltip", culture),
										null, new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require),
									new ToolboxItemFilterAttribute(
									CommentsReferenceToolFilterString) });
				return result;
			}
			return result;
		}

        /// <summary>
        /// Creates a element prototype for the tool registered for the class
        /// </summary>
        /// <param name="store">The data store reference</param>
        /// <param name="domainClassId">The ID of the domain class</param>
        /// <returns></returns>
        protected virtual ElementGroupPrototype CreateElementToolPrototype(Store store, Guid domainClassId)
        {   
            // The prototype holds a single new element of the requested class.
            ModelElement newElement = store.ElementFactory.CreateElement(domainClassId);

            var elementGroup = new ElementGroup(store.DefaultPartition);
            elementGroup.AddGraph(newElement, true);

            return elementGroup.CreatePrototype();
        }

        /// <summary>
        /// Retrieve the toolbox item data for a given dataformat and registered tool or item ID
        /// </summary>
        /// <param name="itemId">The ID of the toolbox item</param>
        /// <param name="format">The type of data for which to use to lookup the data</param>
        /// <returns>A object instance of the toolboxitem type retrieved</returns>
		public virtual object GetToolboxItemData(string itemId, DataFormats.Format format)
		{
			// Throws when the id does not resolve or the requested format is not available, and
			// never returns null.
			ModelingToolboxItem toolbox = null;
			ResourceManager resources = EntityDiagramsDomainModel.SingletonResourceManager;
			CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
			toolbox = GetToolboxItem(itemId);

			if (toolbox != null)
			{
				ToolboxItemContainer container = new ToolboxItemContainer(toolbox);
				IDataObject dataObject = container.ToolboxData;
				if (dataObject.GetDataPresent(format.Name))
				{
					return dataObject.GetData(format.Name);
				}
				else
				{
					string exceptionText = resources.GetString("UnsupportedToolboxFormat", culture);
					// The resource text is a format string that takes the format name.
					throw new InvalidOperationException(string.Format(culture, exceptionText, format.Name));
				}
			}
			else
			{
				string exceptionText = resources.GetString("UnresolvedToolboxItem", culture);
				throw new InvalidOperationException(string.Format(culture, exceptionText, itemId));
			}            
		}

        #endregion

    }
}
