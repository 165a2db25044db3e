/*
 * Declares one view contract for each dialog or wizard page. Most add nothing to IView, so a view
 * model can be given its own view type while the shared members stay in the base. A few add what
 * their view models must reach: checking selected items, learning of grid filter changes and
 * reading the rows that remain, steering a model tree, and owning a window by native handle. The
 * conflict view derives from IWindow instead of IView.
 */
using System;
using System.Collections;

namespace Telerik.OpenAccess.Common.UI
{
    // The views of the dialogs and wizard pages, as their view models use them.

    public interface IAdvancedOptionsView : IView
    {
    }

    public interface IAssociationConceptualView : IView
    {
    }

    public interface IBackendModelView : IView
    {
    }

    public interface IButtonCommandView : IView
    {
    }

    public interface IChooseColumnsView : IView
    {
    }

    public interface IChooseDatabaseItemsView : IView
    {
    }

    public interface IDefineNamingRulesView : IView
    {
    }

    public interface IIntValueInputView : IView
    {
    }

    public interface IMultipleSelectionView : IView
    {
        /// <summary>
        /// The items are of a type nested in MultipleSelectionViewModel, so this view contract and
        /// that view model change together.
        /// </summary>
        void Validate(System.Collections.Generic.IEnumerable<MultipleSelectionViewModel.CheckableItemWithName> items);
    }

    public interface INamingRulesView : IView
    {
    }

    public interface IPreviewChangesView : IView
    {
    }

    public interface IRelationalNamingSettingsView : IView
    {
    }

    public interface IRelationalTreeView : IView
    {
    }

    public interface ISchemaListView : IView
    {
    }

    public interface ISelectChangesView : IView
    {
    }

    public interface ISelectDomainModelTypeView : IView
    {
    }

    public interface ISelectMetadataSourceView : IView
    {
    }

    public interface ISetupDatabaseConnectionView : IView
    {
    }

    public interface ISingleSelectionView : IView
    {
    }

    public interface IStringValueInputView : IView
    {
    }

    public interface IUpdateDatabaseDeploymentOptionsView : IView
    {
    }

    public interface IUpdateDatabaseSetupView : IView
    {
    }

    public interface IUpdateDatabaseSummaryView : IView
    {
    }

    public interface IUpdateSchemaSettingsView : IView
    {
    }

    public interface IValidationResultsView : IView
    {
    }

    public interface IAddDomainServiceView : IView
    {
        /// <summary>
        /// Handlers of this event can read VisibleItemsAfterFiltering to get the rows left after
        /// the new filters; because it is the non-generic IEnumerable, readers must cast each item.
        /// </summary>
        event EventHandler GridFiltersChanged;

        IEnumerable VisibleItemsAfterFiltering { get; }
    }

    public interface IModelTreeView : IView
    {
        void OnDocumentWindowChanged();

        void ClearSelection();

        /// <summary>
        /// Takes a node through the Telerik.OpenAccess.Util.IModelTreeNode interface, so any node
        /// type that implements it can be scrolled to.
        /// </summary>
        void BringIntoView(Telerik.OpenAccess.Util.IModelTreeNode node);

        bool OnDelete();
    }

    public interface IGenerateFileConflictView : IWindow
    {
    }

    /// <summary>
    /// Combines the container view contract with native window ownership, so an implementer must
    /// supply both sets of members.
    /// </summary>
    public interface IChangeOperationView : IContainerView, INativeParentedView
    {
    }

    /// <summary>
    /// A WPF window shown over a native (Visual Studio) window.
    /// </summary>
    public interface INativeParentedView
    {
        /// <summary>
        /// Both are raw window handles: Owner can be assigned, Handle can only be read.
        /// </summary>
        IntPtr Owner { get; set; }

        IntPtr Handle { get; }
    }
}
