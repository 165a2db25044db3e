/*
 * Drives a dialog that lists batch operations on model metadata, lets the user pick one and runs
 * it on given meta items. Initialize reads the operation provider and backend configuration from
 * the session, then shows the class-level operations. The class and property lists are built once
 * and cached until the next Initialize. Choosing an operation fetches a settings view model from
 * the UI provider. ExecuteBatchOperation writes those settings back into the operation before it
 * runs, then reports the outcome through Result and Success.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.SPI;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
	public class BatchOperationRefactoringViewModel : PartViewModel<IBatchOperationRefactoringView>
	{
		/// <summary>
		/// Kept so that a newly selected custom-attributes view model can be initialized with the
		/// same session.
		/// </summary>
		private IStoreDataContainer session;
		private List<BatchOperationItem> batchOperations;
		/// <summary>
		/// Null means not built yet; the ClassOperations and PropertyOperations getters fill these
		/// on first read.
		/// </summary>
		private List<BatchOperationItem> classOperations;
		private List<BatchOperationItem> propertyOperations;
		private BatchOperationItem selectedOperation;
		private IResolutionActionViewModel selectedOperationUI;
		private BatchOperationUIProvider uiProvider;
		private IBatchOperationProvider operationProvider;
		private BackendConfiguration backendConfiguration;
		private string result;
		private bool success;


		public BatchOperationRefactoringViewModel()
			: this(new BatchOperationRefactoringView())
		{
		}

		public BatchOperationRefactoringViewModel(IBatchOperationRefactoringView view)
			: base(view)
		{
			// SetUIProvider can replace this provider later.
			this.uiProvider = new BatchOperationUIProvider();
		}

		public override void Initialize(IStoreDataContainer session)
		{
			this.session = session;
			this.operationProvider = session.GetData<IBatchOperationProvider>("BatchOperationProvider");
			if (operationProvider == null)
			{
				throw new ArgumentNullException("BatchOperationProvider");
			}

			this.backendConfiguration = session.GetData<BackendConfiguration>("BackendConfiguration");
			if (backendConfiguration == null)
			{
				throw new ArgumentNullException("BackendConfiguration");
			}
			// Clearing the caches makes the next read rebuild the lists from the operation
			// provider just read from this session.
			this.classOperations = null;
			this.propertyOperations = null;

			InitializeWithClassOperations();
		}

		public void InitializeWithClassOperations()
		{
			ResetState();
			// Copying into a new list gives a new reference, so the BatchOperations setter always
			// raises its change notification.
			this.BatchOperations = new List<BatchOperationItem>(this.ClassOperations);
		}

		public void InitializeWithPropertyOperations()
		{
			ResetState();
			this.BatchOperations = new List<BatchOperationItem>(this.PropertyOperations);
		}

		private void ResetState()
		{
			this.Result = string.Empty;
			this.SelectedOperation = null;
			// Cleared here as well because setting SelectedOperation to null leaves the previous
			// UI in place.
			this.SelectedOperationUI = null;
			this.Validate();
		}

		private List<BatchOperationItem> CreateClassOperationItems()
		{
			if (operationProvider == null)
			{
				return null;
			}

			IList<IBatchOperation> operations = operationProvider.GetClassBatchOperations();
			return CreateBatchOperationItems(operations);
		}

		private List<BatchOperationItem> CreatePropertyOperationItems()
		{
			if (operationProvider == null)
			{
				return null;
			}

			IList<IBatchOperation> operations = operationProvider.GetPropertyBatchOperations();
			return CreateBatchOperationItems(operations);
		}

		/// <summary>
		/// Builds one item per operation in the same order, with its name and description copied.
		/// An empty input gives an empty list.
		/// </summary>
		private List<BatchOperationItem> CreateBatchOperationItems(IList<IBatchOperation> operations)
		{
			var items = new List<BatchOperationItem>();

			foreach (var operation in operations)
			{
				var operationItem = new BatchOperationItem();

				operationItem.Name = operation.Name;
				operationItem.BatchOperation = operation;
				operationItem.Description = operation.Description;
				items.Add(operationItem);
			}
			return items;
		}

		public void ExecuteBatchOperation(IEnumerable<MetaItem> metaItems, MetadataContainer container, bool suppressModelUpdates)
		{
			if (SelectedOperation == null)
			{
				return;
			}

			// Without a selection or an operation behind it, the method returns and Result is left
			// as it was.
			IBatchOperation batchOperation = SelectedOperation.BatchOperation;

			if (batchOperation == null)
			{
				return;
			}

			// let the ui update the batch operation settings
			if (this.SelectedOperationUI != null)
			{
				// Settings edited in the UI are written into the operation before it reads them.
				this.SelectedOperationUI.UpdateResolutionActionSettings();
			}

			// run the batch operation
			batchOperation.MetaItems = metaItems;
			batchOperation.SuppressUpdateNotifications = suppressModelUpdates;
			// The default-mapped container is built only if the operation calls this delegate, and
			// always from the container passed here.
			batchOperation.GetDefaultMappingAction = () => { return GetDefaultMappedContainer(container); };

			bool executed = batchOperation.CanExecute;

			if (executed)
			{
				batchOperation.Execute();
			}

			// suppressModelUpdates is passed as testExecution, so a suppressed run clears Result
			// and leaves Success unchanged.
			this.UpdateResult(executed, batchOperation.ItemsAffected, suppressModelUpdates);

			// handle post execute actions
			if (this.SelectedOperationUI != null)
			{
				// The post-execution step runs only after an actual, unsuppressed execution.
				if (executed &&
					!suppressModelUpdates)
				{
					if (this.SelectedOperationUI is CustomAttributesModelOperationViewModel)
					{
						(this.SelectedOperationUI as CustomAttributesModelOperationViewModel).PostExecutionAction();
					}
				}
			}
		}

		private void UpdateResult(bool executed, int itemsCount, bool testExecution)
		{
			if (testExecution)
			{
				this.Result = string.Empty;
				return;
			}

			if (executed)
			{
				// For example, 1 gives "1 item affected." and 0 gives "0 items affected." with
				// Success set to false.
				string pluralRule = (itemsCount == 1) ? string.Empty : "s";
				this.Result = string.Format("Operation executed. {0} item{1} affected.", itemsCount, pluralRule);
				this.Success = (itemsCount > 0);
			}
			else
			{
				this.Result = "Operation cannot be executed.";
				this.Success = false;
			}
		}
		#region Default Mapping

		private MetadataContainer GetDefaultMappedContainer(MetadataContainer container)
		{
			// The true and null arguments are passed to the settings factory as they are.
			DefaultMappingSettings settings = DefaultMappingSettings.GetDefaultMappingSettings(container, this.backendConfiguration, true, null);
			MetadataContainer newContainer = DefaultMappingHelper.GetDefaultMappedContainer(settings);

			return newContainer;
		}

		#endregion Default Mapping

		internal void SetUIProvider(BatchOperationUIProvider provider)
		{
			this.uiProvider = provider;
		}

		#region Data Validation

		public override bool IsDataValid
		{
			get
			{
				// An operation with no settings UI is valid as soon as it is selected.
				return this.SelectedOperation != null &&
					 (this.SelectedOperationUI == null || this.SelectedOperationUI.IsDataValid);
			}

			// Assignments are ignored because validity is always computed from the current
			// selection.
			set
			{
			}
		}

		#endregion

		#region Properties.

		public List<BatchOperationItem> ClassOperations
		{
			get
			{
				// If the provider is missing, the factory returns null, so the build is tried
				// again on the next read.
				if (this.classOperations == null)
				{
					this.classOperations = CreateClassOperationItems();
				}
				return this.classOperations;
			}
		}

		public List<BatchOperationItem> PropertyOperations
		{
			get
			{
				if (this.propertyOperations == null)
				{
					this.propertyOperations = CreatePropertyOperationItems();
				}
				return this.propertyOperations;
			}
		}

		public override string Title
		{
			get { return string.Empty; }
		}

		public override string ShortName
		{
			get { return string.Empty; }
		}

		public string Result
		{
			get { return result; }

			set
			{
				// Change notifications are raised only when the value actually differs.
				if (result != value)
				{
					result = value;
					OnPropertyChanged("Result");
				}
			}
		}

		public bool Success
		{
			get { return success; }

			set
			{
				if (success != value)
				{
					success = value;
					OnPropertyChanged("Success");
				}
			}
		}

		public List<BatchOperationItem> BatchOperations
		{
			get { return this.batchOperations; }
			set
			{
				if (this.batchOperations != value)
				{
					this.batchOperations = value;
					OnPropertyChanged("BatchOperations");
				}
			}
		}

		public BatchOperationItem SelectedOperation
		{
			get { return this.selectedOperation; }
			set
			{
				// Choosing a new operation clears the previous Result and validates again. Setting
				// the selection to null leaves the current settings UI unchanged.
				if (this.selectedOperation != value)
				{
					this.selectedOperation = value;
					OnPropertyChanged("SelectedOperation");

					// update the new selected UI
					if (this.selectedOperation != null)
					{ 
						IResolutionActionViewModel resolutionActionUI = this.uiProvider.GetUIForAction(this.selectedOperation.BatchOperation);
						this.SelectedOperationUI = resolutionActionUI;
					}
					this.Result = string.Empty;
					this.Validate();
				}
			}
		}
		public IResolutionActionViewModel SelectedOperationUI
		{
			get { return this.selectedOperationUI; }
			set
			{
				if (this.selectedOperationUI != value)
				{
					// The outgoing UI writes its settings into its own operation first, so edits
					// made before switching are kept.
					if (this.selectedOperationUI != null)
					{
						this.selectedOperationUI.UpdateResolutionActionSettings();
					}
					this.selectedOperationUI = value;
					OnPropertyChanged("SelectedOperationUI");

					// Only the custom-attributes view model is given the session, so it can reach
					// the current model.
					CustomAttributesModelOperationViewModel uiModel = this.selectedOperationUI as CustomAttributesModelOperationViewModel;
					if (uiModel != null)
					{
						// provide access to the current model.
						uiModel.Initialize(this.session);
					}
				}
			}
		}

		/// <summary>
		/// Forwards the closing notice to whichever of the provider's two custom-attributes view
		/// models exist.
		/// </summary>
		internal void NotifyClosing()
		{
			if (this.uiProvider.CustomAttributesClassOperationViewModel != null)
			{
				this.uiProvider.CustomAttributesClassOperationViewModel.NotifyClosing();
			}
			if (this.uiProvider.CustomAttributesPropertyOperationViewModel != null)
			{
				this.uiProvider.CustomAttributesPropertyOperationViewModel.NotifyClosing();
			}
		}
		#endregion
	}
}
