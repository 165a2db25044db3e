/*
 * Drives the page for the create, update and delete stored procedure mappings of a persistent
 * class, with one CUDMappingDetailsController per operation. CreateView puts each controller's
 * view on its matching tab and listens for tab changes. Activate takes the bridge from the
 * container's class entry and binds the stored procedure combo box for the selected tab. Each
 * later tab switch rebinds only that tab's combo box. All three controllers send model edits
 * through the inherited ChangeModel, so edits run inside a store transaction when a model can be
 * found.
 */
using System;
using System.Windows.Forms;
using Telerik.OpenAccess.Metadata;
using Telerik.Data.Dsl;


namespace Telerik.Data.Dsl.DslPackage
{
    class CUDMappingsPageController : DetailsPageBaseController<CUDMappingsPage>
    {
        #region variables

        private CUDMappingDetailsController detailsControllerCreate;
        private CUDMappingDetailsController detailsControllerUpdate;
        private CUDMappingDetailsController detailsControllerDelete;
        /// <summary>
        /// Stays null until Activate sets it, and is passed to the combo box binding as it is.
        /// </summary>
        protected DslBridge bridge;

        #endregion

        #region constructors

        public CUDMappingsPageController(MappingDetailsViewContainer container)
            : base(container)
        {
            //create the newly created detailsController.
            this.detailsControllerCreate = new CUDMappingDetailsController(new Action<Action>(ChangeModel));
            this.detailsControllerUpdate = new CUDMappingDetailsController(new Action<Action>(ChangeModel));
            this.detailsControllerDelete = new CUDMappingDetailsController(new Action<Action>(ChangeModel));
        }

        #endregion

        #region methods

        protected override CUDMappingsPage CreateView()
        {
            // inherited classes should create their own type of View
            CUDMappingsPage page = new CUDMappingsPage();
            page.DetailsViewCreate = this.detailsControllerCreate.View;
            page.DetailsViewUpdate = this.detailsControllerUpdate.View;
            page.DetailsViewDelete = this.detailsControllerDelete.View;
            // Subscribed once per view, because CreateView runs only when the base View getter
            // finds no view yet.
            page.TabControl.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);    
            return page;
        }

        public override void Activate()
        {
            base.Activate();
            // add the right context info
            this.bridge = this.Container.ClassDetailsEntry.DslMetaModel.Bridge;
            this.BindProceduresComboBox();
        }
        #endregion


        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindProceduresComboBox();
        }

        private void BindProceduresComboBox() 
        {
            MetaPersistentType mPersType = this.Container.ClassDetailsEntry.OrmMetaModelItem;
            string selectedTabCaption = this.View.TabControl.SelectedTab.Text;
            // The tab is chosen by its caption, so these strings must match the Text the designer
            // sets on the tabs. A renamed tab matches no case and nothing gets bound.
            switch (selectedTabCaption)
            {
                case "Create":
                    detailsControllerCreate.BindStoredProceduresComboBox(this.Container.ClassDetailsEntry.OrmMetaModel, ref mPersType, selectedTabCaption, this.bridge);
                    break;
                case "Update":
                    detailsControllerUpdate.BindStoredProceduresComboBox(this.Container.ClassDetailsEntry.OrmMetaModel, ref mPersType, selectedTabCaption, this.bridge);
                    break;
                case "Delete":
                    detailsControllerDelete.BindStoredProceduresComboBox(this.Container.ClassDetailsEntry.OrmMetaModel, ref mPersType, selectedTabCaption, this.bridge);
                    break;
            }
        }

    }
}
