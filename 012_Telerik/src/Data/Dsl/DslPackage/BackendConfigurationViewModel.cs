/*
 * Combines four child part view models (runtime, tracing and logging, second level cache,
 * connection pool) into one backend settings page, and passes each lifecycle call on to them. The
 * constructor registers the children before any Initialize call, so Initialize hands the same
 * session to every child. Changing SelectedViewModel deactivates the old child and activates the
 * new one with the stored session. Validate stores each child's result, and FocusInvalidChildView
 * uses those results to select the first invalid child.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
	public class BackendConfigurationViewModel : PartViewModel<IBackendConfigurationView>
	{
		/// <summary>
		/// Set by Initialize and null until then, so Activate or Deactivate calls made before
		/// Initialize receive null.
		/// </summary>
		IStoreDataContainer session;
		IPartViewModel selectedViewModel;
		ObservableCollection<IPartViewModel> partViewModels;
		RuntimeConfigurationViewModel runtimeConfiguration;
		TracingAndLoggingViewModel loggingConfiguration;
		SecondLevelCacheViewModel secondLevelCache;
		ConnectionPoolViewModel connectionPool;
		TooltipData tooltipData;

		#region Constructor

		public BackendConfigurationViewModel()
			: this (new BackendConfigurationView())
		{
		}

		public BackendConfigurationViewModel(IBackendConfigurationView view)
			: base(view)
		{
			this.RegisterViews();
		}

		#endregion

		#region Properties

		public ObservableCollection<IPartViewModel> PartViewModels 
		{
			get
			{
				// Lazy creation lets RegisterViews, which runs from the constructor, add children
				// through this property without a separate field initializer.
				if (this.partViewModels == null)
				{
					this.partViewModels = new ObservableCollection<IPartViewModel>();
				}

				return this.partViewModels;
			}
		}

		public IPartViewModel SelectedViewModel 
		{
			get
			{
				return this.selectedViewModel;
			}
			set
			{
				// Assigning the child that is already selected does nothing: there is no
				// deactivate and activate pair and no change notification.
				if (!ReferenceEquals(this.selectedViewModel, value))
				{
					// Runs before the field changes so that Deactivate reaches the old child,
					// while OnSelectedViewModelChanged runs after it so that Activate reaches the
					// new one.
					this.OnSelectedViewModelChanging();
					this.selectedViewModel = value;
					this.OnSelectedViewModelChanged();
					OnPropertyChanged("SelectedViewModel");
				}
			}
		}

		public override string Title
		{ 
			get 
			{
				return "Backend Configuration Settings";
			}
		}

		public override string ShortName
		{
			get
			{
				return "Backend Configuration";
			}
		}

		public override TooltipData TooltipData
		{
			get
			{
				return this.tooltipData;
			}
		}

		#endregion

		#region Public Methods

		public override void Initialize(IStoreDataContainer session)
		{
			this.session = session;

			foreach (var viewModel in this.PartViewModels)
			{
				viewModel.Initialize(this.session);
			}
		}

		public override void Validate()
		{
			bool isValid = true;
			// Every child is validated even after one fails, because Validate runs before the &&
			// check. For example, if the second of four children is invalid, the third and fourth
			// still run Validate, and IsDataValid ends up false.
			foreach (var viewModel in PartViewModels)
			{
				viewModel.Validate();
				isValid = isValid && viewModel.IsDataValid;
			}
			this.IsDataValid = isValid;
		}

		public override void FocusInvalidChildView()
		{
			// Reads the IsDataValid values left by an earlier Validate call. If no child is
			// invalid, the selection stays unchanged.
			var invalidViewModel = this.PartViewModels.FirstOrDefault(x => x.IsDataValid == false);
			if (invalidViewModel != null)
			{
				this.SelectedViewModel = invalidViewModel;
			}
		}

		public override void Finish()
		{
			foreach (var viewModel in this.PartViewModels)
			{
				viewModel.Finish();
			}
		}

		#endregion

		#region Events Handlers

		public virtual void OnSelectedViewModelChanging()
		{
			if (this.SelectedViewModel != null)
			{
				this.SelectedViewModel.Deactivate(this.session);
			}
		}

		public virtual void OnSelectedViewModelChanged()
		{
			if (this.SelectedViewModel != null)
			{
				this.SelectedViewModel.Activate(this.session);
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// The order of adding sets the order in which children are initialized, validated and
		/// finished, and which invalid child FocusInvalidChildView picks first.
		/// </summary>
		internal virtual void RegisterViews()
		{
			this.runtimeConfiguration = new RuntimeConfigurationViewModel();
			this.PartViewModels.Add(this.runtimeConfiguration);

			this.loggingConfiguration = new TracingAndLoggingViewModel();
			this.PartViewModels.Add(this.loggingConfiguration);
			this.secondLevelCache = new SecondLevelCacheViewModel();
			this.PartViewModels.Add(this.secondLevelCache);

			this.connectionPool = new ConnectionPoolViewModel();
			this.PartViewModels.Add(this.connectionPool);
		}

		/// <summary>
		/// TooltipData returns null until this method has run.
		/// </summary>
		internal override void InitializeTooltips()
		{
			this.tooltipData = new TooltipData("Backend Configuration", "The backend settings can be used to set parameters for the given type of backend. This dialog enables the user to specify values for various global settings, such as caching, logging levels, etc. The backend settings are further grouped into Runtime Configuration Settings, Tracing & Logging Settings, 2nd Level Cache Settings, Connection Pool Settings.");
		}

		#endregion
	}
}
