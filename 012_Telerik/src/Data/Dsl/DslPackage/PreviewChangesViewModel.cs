using System.Collections.Generic;

using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Wizard page that shows only the checked changes and saves a pruned copy of the tree for the
    /// next step.
    /// </summary>
    public class PreviewChangesViewModel : PartViewModel<IPreviewChangesView>
    {
        #region public constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewChangesViewModel"/> class.
        /// </summary>
        public PreviewChangesViewModel()
            : base(new PreviewChangesView())
		{
        }
        #endregion // public constructors

        #region properties
        /// <summary>
        /// Gets the title of the wizard page.
        /// </summary>
        public override string Title
        {
            get
            {
                return "Preview selected changes";
            }
        }

        /// <summary>
        /// Gets the short title of the wizard page.
        /// </summary>
        public override string ShortName
        {
            get { return Title; }            
        }
        		
        /// <summary>
        /// Gets a bool value indicating whether the wizard page is skippable.
        /// </summary>
        public override bool IsPageSkippable
        {
            get
            {
                return false;
            }
        }
        #endregion // properties
                
        /// <summary>
        /// The key for storing the selected change set model in the session
        /// </summary>
        public static readonly string SelectedChangeSetModelKey = "SelectedChangeSetModelKey";
        
        #region methods
        public override void Activate(IStoreDataContainer session)
        {
            // The previous selection is cleared first. If the session has no model, the page keeps
            // stale SelectedChanges and IsDataValid.
            this.selectedChangeSetModel = null;
            var changeSetModel = session.GetData<ChangeSetEntryItem>("ChangeSetModel");
            if (changeSetModel == null)
            {
                return;
            }

            this.selectedChangeSetModel = GetSelectedChangeSetModel(changeSetModel);

            var changedItems = new List<ChangeSetEntryItem>();

            if( this.selectedChangeSetModel != null )
            {
                foreach( var child in this.selectedChangeSetModel.Children )
                {
                    var entryItem = child as ChangeSetEntryItem;
                    if( entryItem != null )
                        changedItems.Add( entryItem );
                }
			                    
                // The pruned copy is stored only when the root is checked. Otherwise the earlier
                // value under this key stays in the session.
                session.SetData<ChangeSetEntryItem>(SelectedChangeSetModelKey, this.selectedChangeSetModel);
            }

            this.SelectedChanges = changedItems;
            // The page is valid only when at least one top-level checked entry survives pruning.
            this.IsDataValid = (SelectedChanges.Count > 0);
        }

        /// <summary>
        /// Clones the given <see cref="ChangeSetEntryItem"/>
        /// </summary>
        /// <param name="changeEntryItem">The <see cref="ChangeSetEntryItem"/></param>
        /// <returns>A clone of the <see cref="ChangeSetEntryItem"/></returns>
        private ChangeSetEntryItem CloneChangeSetEntryItem( ChangeSetEntryItem changeEntryItem )
        {
            return CloneChangeSetModelItem(changeEntryItem);
        }

        /// <summary>
        /// Clones the given <see cref="ChangeSetDetailItem"/>
        /// </summary>
        /// <param name="changeDetailItem">The <see cref="ChangeSetDetailItem"/></param>
        /// <returns>A clone of the <see cref="ChangeSetDetailItem"/></returns>
        private ChangeSetDetailItem CloneChangeSetDetailItem(ChangeSetDetailItem changeDetailItem)
        {
            return CloneChangeSetModelItem(changeDetailItem);            
        }
        
        /// <summary>
        /// Clones a <see cref="ChangeSetDetailItem"/> object. The returned result is based on the type of the changeDetailItem
        /// </summary>
        /// <param name="changeDetailItem">The <see cref="ChangeSetDetailItem"/></param>
        /// <returns>A clone of the changeDetailItem</returns>
        private T CloneChangeSetModelItem<T>(T changeDetailItem) where T : ChangeSetDetailItem, new()
        {
            if (changeDetailItem == null)
            {
                return default(T);
            }

            // The copy is shallow. It shares ChangeSetItem and has no Parent and no children,
            // which the traversal sets afterwards. IsCheckBoxEnabled is not copied and takes the
            // default of the new instance.
            return new T()
            {
                DatabaseItemName = changeDetailItem.DatabaseItemName,
                ModelItemName = changeDetailItem.ModelItemName,
                DatabaseValue = changeDetailItem.DatabaseValue,
                ModelValue = changeDetailItem.ModelValue,
                IsChecked = changeDetailItem.IsChecked,
                IsExpanded = changeDetailItem.IsExpanded,
                ChangeSetItem = changeDetailItem.ChangeSetItem,
                Operation = changeDetailItem.Operation,
                IconUri = changeDetailItem.IconUri
            };
        }

        /// <summary>
        /// Returns a new instance of <see cref="ChangeSetEntryItem"/> containing only the checked items from the passed <see cref="ChangeSetEntryItem"/>
        /// </summary>
        /// <param name="changeSetModel">The model</param>
        /// <returns>Clone of the checked items</returns>
        private ChangeSetEntryItem GetSelectedChangeSetModel( ChangeSetEntryItem changeSetModel )
        {
            // An unchecked node removes its whole subtree, including checked descendants.
            if (changeSetModel == null || !changeSetModel.IsChecked)
            {
                return null;
            }

            var resultModel = CloneChangeSetEntryItem(changeSetModel);
            // Hidden children are pruned the same way as visible ones and are kept in their own
            // collection.
            TraverseChangeEntryChildren(changeSetModel.Children, resultModel, resultModel.Children);
            TraverseChangeEntryChildren(changeSetModel.HiddenChildren, resultModel, resultModel.HiddenChildren);
            
            return resultModel;            
        }

        /// <summary>
        /// A recursive method which recievs a collection of children making sure to clone them if they are checked
        /// </summary>
        /// <param name="childCollection">A collection of children</param>
        /// <param name="parentEntry">The parent entry where the newly created model will be stored</param>
        /// <param name="parentCollection">The parent entry collection where the newly created model will be stored</param>
        private void TraverseChangeEntryChildren(IEnumerable<ChangeSetDetailItem> childCollection, ChangeSetEntryItem parentEntry, IList<ChangeSetDetailItem> parentCollection)
        {
            foreach (var child in childCollection)
            {
                if (child == null || !child.IsChecked)
                {
                    continue;
                }

                var childEntry = child as ChangeSetEntryItem;
                ChangeSetDetailItem resultItem = null;

                if (childEntry != null)
                {
                    // Entry children recurse, and a null result means the child entry was
                    // unchecked and is dropped.
                    resultItem = GetSelectedChangeSetModel(childEntry);
                }
                else
                {
                    resultItem = CloneChangeSetDetailItem(child);
                }

                if (resultItem != null)
                {
                    resultItem.Parent = parentEntry;
                    parentCollection.Add(resultItem);
                }
            }
        }
        #endregion methods

        #region private fields
        private ChangeSetEntryItem selectedChangeSetModel;
        private IList<ChangeSetEntryItem> selectedChanges;
        #endregion // private fields

        #region public properties
        /// <summary>
        /// Gets a collection of <see cref="ChangeSetEntryItem"/> objects, representing the checked changes
        /// </summary>
        public IList<ChangeSetEntryItem> SelectedChanges
        {
            get
            {
                return selectedChanges;
            }
            set
            {
                if (selectedChanges != value)
                {
                    selectedChanges = value;
                    this.OnPropertyChanged("SelectedChanges");
                }
            }
        }
        #endregion
    }
}
