using System.ComponentModel;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Represents a base class for all DSW addins.
    /// </summary>
    /// <typeparam name="TViewModel">The type of the view model that will be used in the add-in.</typeparam>
    /// <typeparam name="TView">The type of the view that will be used in the add-in.</typeparam>
    public abstract class DswAddIn<TViewModel, TView> : SingleViewAddIn
        where TViewModel : ViewModelBase<TView>, new()
        where TView : IView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DswAddIn&lt;TViewModel, TView&gt;"/> class.
        /// </summary>
        public DswAddIn()
        {
            // Application.Current is null when there is no WPF Application object in the process,
            // so the resource write is skipped there and construction still succeeds.
            if (System.Windows.Application.Current != null)
            {
                // This writes to application-wide resources, so every add-in constructed in the
                // same application sets the same key, and later instances just set the same value
                // again.
                System.Windows.Application.Current.Resources["Telerik.Windows.Controls.Key"] = true;
            }
        }

        /// <summary>
        /// Entries are keyed by the view model instance. Adding a second handler under the same key
        /// combines the delegates rather than replacing the first one.
        /// </summary>
        private readonly EventHandlerList listenedViewModelsEvents = new EventHandlerList();

        /// <summary>
        /// Method that is executed when the view model raises PropertyChanged event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The event when the event was raised.</param>
        protected virtual void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Any property change, whichever property it is, raises both navigation notifications
            // so the wizard re-queries back and forward availability.
            this.OnCanNavigateBackChanged();
            this.OnCanNavigateForwardChanged();
        }

        /// <summary>Creates the view model.</summary>
        /// <returns>The new view model.</returns>
        protected sealed override IViewModel CreateViewModel()
        {
            // The new() constraint on TViewModel allows this. Each call returns a fresh view model
            // with no state carried over from an earlier one.
            return new TViewModel();
        }

        /// <summary>
        /// Initializes the view model core.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        protected sealed override bool InitializeViewModelCore(IViewModel viewModel)
        {
            // The 'as' cast gives null when the view model is not a TViewModel, and the typed
            // overload then fails when it subscribes to PropertyChanged.
            return this.InitializeViewModelCore(viewModel as TViewModel);
        }

        /// <summary>
        /// Initializes the view model core.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        protected virtual bool InitializeViewModelCore(TViewModel viewModel)
        {
            // The delegate is held in a local so the same instance is both subscribed and recorded
            // in listenedViewModelsEvents.
            PropertyChangedEventHandler eventHandler = this.OnViewModelPropertyChanged;
            viewModel.PropertyChanged += eventHandler;
            this.listenedViewModelsEvents.AddHandler(viewModel, eventHandler);

            // Subscribing before calling base means property changes raised during base
            // initialization already update navigation state.
            return base.InitializeViewModelCore(viewModel);
        }

        /// <summary>Determines whether this instance can leave from the current state.</summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if the add-in can move to the next state; false otherwise</returns>
        protected sealed override bool CanLeaveFromState(IViewModel viewModel)
        {
            // Like the other sealed overrides below, this narrows the view model with 'as' and
            // forwards it. A mismatched type reaches the typed overload as null.
            return this.CanLeaveFromState(viewModel as TViewModel);
        }

        /// <summary>Determines whether this instance can leave from the current state.</summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if the add-in can move to the next state; false otherwise</returns>
        protected virtual bool CanLeaveFromState(TViewModel viewModel)
        {
            // The typed defaults defer to the untyped base behaviour. Derived add-ins override
            // these typed overloads, because the IViewModel ones are sealed.
            return base.CanLeaveFromState(viewModel);
        }

        /// <summary>Validates the data that was entered by the user in the current step.</summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if the data is valid and the next step can be invoked; otherwise, false.</returns>
        protected sealed override bool ValidateData(IViewModel viewModel)
        {
            return this.ValidateData(viewModel as TViewModel);
        }

        /// <summary>Validates the data that was entered by the user in the current step.</summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if the data is valid and the next step can be invoked; otherwise, false.</returns>
        protected virtual bool ValidateData(TViewModel viewModel)
        {
            return base.ValidateData(viewModel);
        }

        /// <summary>Save the data in the data exchange component.<para>This method is called when operation completes successfully and MoveNextCommand is invoked.</para>
        /// <para>This gives the add-in implementation the opportunity to save the data entered by the user in the in the add-in session.</para>
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if the data is saved successfully and the next state can be invoked; otherwise, false.</returns>
        protected sealed override bool SaveData(IViewModel viewModel)
        {
            return this.SaveData(viewModel as TViewModel);
        }

        /// <summary>Save the data in the data exchange component.<para>This method is called when operation completes successfully and MoveNextCommand is invoked.</para>
        /// <para>This gives the add-in implementation the opportunity to save the data entered by the user in the in the add-in session.</para>
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if the data is saved successfully and the next state can be invoked; otherwise, false.</returns>
        protected virtual bool SaveData(TViewModel viewModel)
        {
            return base.SaveData(viewModel);
        }

        /// <summary>Restores the information from the data exchange component.<para>This method is called when back operation is selected and backward state is entered.</para>
        /// <para>This gives the add-in implementation the opportunity to restore the data that user entered previously in the current add-in session.</para>
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if the data is restored successfully and the backward state can be entered</returns>
        protected sealed override bool ResetData(IViewModel viewModel)
        {
            return this.ResetData(viewModel as TViewModel);
        }

        /// <summary>Restores the information from the data exchange component.<para>This method is called when back operation is selected and backward state is entered.</para>
        /// <para>This gives the add-in implementation the opportunity to restore the data that user entered previously in the current add-in session.</para>
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if the data is restored successfully and the backward state can be entered</returns>
        protected virtual bool ResetData(TViewModel viewModel)
        {
            return base.ResetData(viewModel);
        }

        /// <summary>Checks if all required data is entered.</summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if all required data is entered; false otherwise</returns>
        protected sealed override bool ValidateRequiredFields(IViewModel viewModel)
        {
            return this.ValidateRequiredFields(viewModel as TViewModel);
        }

        /// <summary>Checks if all required data is entered.</summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns>true if all required data is entered; false otherwise</returns>
        protected virtual bool ValidateRequiredFields(TViewModel viewModel)
        {
            return base.ValidateRequiredFields(viewModel);
        }
    }
}
