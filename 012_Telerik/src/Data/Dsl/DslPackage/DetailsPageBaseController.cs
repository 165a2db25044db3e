/*
 * Generic base for the mapping detail page controllers. It holds the shared view container and
 * builds its view the first time View is read, calling the subclass's CreateView and then hooking
 * the view's Leave event. When the view loses focus, the class entry's DSL model reruns OpenAccess
 * validation through its bridge. ChangeModel is how subclasses edit the model: on first use it
 * finds and caches the DomainModel from the container, then runs the edit inside a store
 * transaction, commits it, and tells the bridge that the models changed.
 */
using System;
using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
    abstract class DetailsPageBaseController<TView> : IDetailsPageController where TView : DetailsPageBase
    {
        #region variables

        private TView view;
        private MappingDetailsViewContainer container;
        private ToolStripButton button;
        private DomainModel dslModel;

        #endregion

        #region constructors

        public DetailsPageBaseController(MappingDetailsViewContainer container)
        {
            this.container = container;
        }

        #endregion

        #region methods

        /// <summary>
        /// Called by InitializeView the first time View is read; a subclass builds and wires its
        /// concrete page here.
        /// </summary>
        protected abstract TView CreateView();

        private TView InitializeView()
        {
            TView newView = this.CreateView();
            newView.Leave += new EventHandler(DetailsPageBase_Leave);
            return newView;
        }

        /// <summary>
        /// Reading View builds the page on the first call, so overrides that use the view should
        /// call this base first.
        /// </summary>
        public virtual void Activate()
        {
            TView currentView = this.View;
            currentView.BringToFront();
        }

        private void DetailsPageBase_Leave(object sender, EventArgs e)
        {
            if (this.container != null)
            {
                MetaClassMappingDetailsEntry entry = this.container.ClassDetailsEntry;
                if (entry != null && entry.DslMetaModel != null)
                {
                    entry.DslMetaModel.RunOpenAccessValidation(entry.DslMetaModel.Bridge);
                }
            }
        }

        /// <summary>
        /// The container is looked up only while dslModel is null; after that the cached model is
        /// reused even if the container's entry changes. If no model or store is found, the action
        /// is not run and nothing is reported.
        /// </summary>
        protected void ChangeModel(Action modelChangeAction)
        {
            if (this.dslModel == null)
            {
                if (modelChangeAction == null)
                    return;
                if (this.container == null)
                    return;
                if (this.container.ClassDetailsEntry != null)
                    this.dslModel = this.container.ClassDetailsEntry.DslMetaModel;
            }

            if (this.dslModel == null || this.dslModel.Store == null)
                return;

            Microsoft.VisualStudio.Modeling.Store store = this.dslModel.Store;
            // Commit runs only if the action returns. If it throws, the using block disposes the
            // transaction uncommitted and OnModelsChanged is skipped.
            using (Microsoft.VisualStudio.Modeling.Transaction transaction = store.TransactionManager.BeginTransaction())
            {
                modelChangeAction();
                transaction.Commit();
            }
            // Raised after the commit, so listeners see the committed state.
            this.dslModel.Bridge.OnModelsChanged();
        }

        #endregion

        #region properties

        public virtual TView View
        {
            get
            {
                // Built on the first read, so the Leave handler is attached once per view.
                if (this.view == null)
                {
                    this.view = this.InitializeView();
                }
                return this.view;
            }
        }

        /// <summary>
        /// Returns the typed view, so callers using the interface also trigger creation on first
        /// read.
        /// </summary>
        DetailsPageBase IDetailsPageController.View
        {
            get
            {
                return this.View;
            }
        }

        internal MappingDetailsViewContainer Container
        {
            get
            {
                return this.container;
            }
            set
            {
                this.container = value;
            }
        }

        public DomainModel DslModel
        {
            get
            {
                return this.dslModel;
            }
            set
            {
                this.dslModel = value;
            }
        }

        public ToolStripButton ToolStripButton
        {
            get
            {
                return this.button;
            }
            set
            {
                this.button = value;
            }
        }

        #endregion
    }
}
