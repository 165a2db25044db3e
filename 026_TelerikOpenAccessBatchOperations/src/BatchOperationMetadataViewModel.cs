/*
 * Holds the rows of the batch dialog's result list and the user's selection among them.
 * InitializeClassView and InitializeMemberView rebuild the rows from a set of MetaItems, wrapping
 * types and tables or members and columns in binding items. Selection changes arrive through
 * ResultsSelectionChangedCommand, which replaces the selected items and revalidates; the model is
 * valid only while something is selected. HasChanges reports whether any row has pending edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    public class BatchOperationMetadataViewModel : PartViewModel<IBatchOperationMetadataView>
    {
        private System.Collections.ObjectModel.ObservableCollection<MetaBindingItem> bindingItems;

        private bool showClassView;

        private DisplayModes currentDisplayMode;

        private RelayCommand _resultsSelectionChangedCommand;

        /// <summary>
        /// Read in Initialize from the provider's data container and given to type and member rows,
        /// but not to table or column rows.
        /// </summary>
        private Action<ModelChangedEventArgs> modelChangedAction;

        public RelayCommand ResultsSelectionChangedCommand
        {
            get
            {
                if (_resultsSelectionChangedCommand == null)
                {
                    _resultsSelectionChangedCommand = new RelayCommand(ResultsSelectionChanged);
                }
                return _resultsSelectionChangedCommand;
            }
        }

        /// <summary>
        /// Expects the list of selected rows. A non-list argument is ignored and the old selection
        /// is kept. Otherwise the selection is replaced by the MetaItems of the MetaBindingItem
        /// entries, and other entries are skipped.
        /// </summary>
        public void ResultsSelectionChanged(object result)
        {
            var selectedItemList = result as System.Collections.IList;
            if (selectedItemList == null)
            {
                return;
            }

            this.selectedItems.Clear();
            var metaItems = selectedItemList.OfType<MetaBindingItem>();
            foreach (var item in metaItems)
            {
                this.selectedItems.Add(item.MetaItem);
            }

            this.Validate();
        }

        /// <summary>
        /// GetSelectedItems returns this list itself, so later Reset calls or selection changes
        /// alter what a caller holds.
        /// </summary>
        private IList<MetaItem> selectedItems = new List<MetaItem>();


        public BatchOperationMetadataViewModel()
            : this(new BatchOperationMetadataView())
        {
        }

        public BatchOperationMetadataViewModel(IBatchOperationMetadataView view)
            : base(view)
        {
            this.BindingItems = new ObservableCollection<MetaBindingItem>();
        }

        /// <summary>
        /// The provider is required. When the session holds preselected types, the class view is
        /// filled immediately.
        /// </summary>
        public override void Initialize(IStoreDataContainer session)
        {
            var batchOperationProvider = session.GetData<IBatchOperationProvider>("BatchOperationProvider");
            if (batchOperationProvider == null)
            {
                throw new ArgumentNullException("BatchOperationProvider");
            }

            this.modelChangedAction = batchOperationProvider.DataContainer.GetData<Action<ModelChangedEventArgs>>(ValidationDataKeys.ModelChangedAction);

            var items = session.GetData<IList<MetaItem>>("SelectedPersistentTypes");
            if (items != null)
            {
                this.InitializeClassView(items);
            }
        }

        /// <summary>
        /// Reset empties the rows first, then persistent types are added, followed by tables. Other
        /// kinds are ignored, and null input leaves the view empty.
        /// </summary>
        public void InitializeClassView(IList<MetaItem> items)
        {
            this.Reset();
            this.ShowClassView = true;

            var persistentTypes = new List<MetaPersistentType>();

            if (items != null)
            {
                persistentTypes.AddRange(items.OfType<MetaPersistentType>());
            }

            foreach (var item in persistentTypes)
            {
                var metaTypeData = new MetaTypeBindingItem(item);
                metaTypeData.ModelChangedAction = this.modelChangedAction;
                this.BindingItems.Add(metaTypeData);
            }

            var tableItems = new List<MetaTable>();

            if (items != null)
            {
                tableItems.AddRange(items.OfType<MetaTable>());
            }

            foreach (var item in tableItems)
            {
                this.BindingItems.Add(new MetaTypeBindingItem(item));
            }

            this.OnPropertyChanged("DisplayNoDataText");
        }

        /// <summary>
        /// Same pattern as InitializeClassView: members first, then columns, and other kinds are
        /// skipped.
        /// </summary>
        public void InitializeMemberView(IList<MetaItem> items)
        {
            this.Reset();
            this.ShowClassView = false;

            var persistentMembers = new List<MetaMember>();

            if (items != null)
            {
                persistentMembers.AddRange(items.OfType<MetaMember>());
            }

            foreach (var item in persistentMembers)
            {
                var member = new MetaMemberBindingItem(item);
                member.ModelChangedAction = this.modelChangedAction;
                this.BindingItems.Add(member);
            }

            var columns = new List<MetaColumn>();

            if (items != null)
            {
                columns.AddRange(items.OfType<MetaColumn>());
            }

            foreach (var item in columns)
            {
                this.BindingItems.Add(new MetaMemberBindingItem(item));
            }

            this.OnPropertyChanged("DisplayNoDataText");
        }

        /// <summary>
        /// Validate runs after the selection is cleared, so the model always becomes invalid here.
        /// </summary>
        private void Reset()
        {
            this.BindingItems.Clear();
            this.selectedItems.Clear();            

            this.OnPropertyChanged("DisplayNoDataText");
            this.Validate();
        }

        public IList<MetaItem> GetSelectedItems()
        {
            return this.selectedItems;
        }

        /// <summary>
        /// Called by the main model after the operations have run, so the view re-reads the changed
        /// rows.
        /// </summary>
        public override void Finish()
        {
            this.View.RefreshItems();
        }

        #region Properties

        public override void Validate()
        {
            this.IsDataValid = this.selectedItems != null && this.selectedItems.Count > 0;
        }

        public override string Title
        {
            get { return string.Empty; }
        }

        public override string ShortName
        {
            get { return string.Empty; }
        }

        public DisplayModes CurrentDisplayMode
        {
            get { return this.currentDisplayMode; }
            set
            {
                if (this.currentDisplayMode != value)
                {
                    this.currentDisplayMode = value;
                    this.OnPropertyChanged("CurrentDisplayMode");
                }                
            }
        }

        public bool ShowClassView
        {
            get { return this.showClassView; }
            set
            {
                if (this.showClassView != value)
                {
                    this.showClassView = value;
                    this.OnPropertyChanged("ShowClassView");
                }
            }
        }

        public ObservableCollection<MetaBindingItem> BindingItems
        {
            get { return this.bindingItems; }
            set
            {
                if (this.bindingItems != value)
                {
                    this.bindingItems = value;
                    this.OnPropertyChanged("BindingItems");
                }
            }
        }

        /// <summary>
        /// Derived from the row count, which has no notification of its own, so each rebuild raises
        /// this name by hand.
        /// </summary>
        public bool DisplayNoDataText
        {
            get { return this.BindingItems == null || this.BindingItems.Count == 0; }
        }

        /// <summary>
        /// Stops at the first row with changes; an empty list gives false.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                foreach (var binding in this.BindingItems)
                {
                    if (binding.HasChanges)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        #endregion
    }
}
