using System;
using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
    partial class StoredProcedureEditor
    {
        #region Events

        /// <summary>
        /// Event that is invoked when the OK Button is clicked.
        /// </summary>
        public event EventHandler ButtonOKClicked
        {
            // Handlers attach straight to the button's Click, so sender is the button, not the
            // form. Removing a handler needs the same delegate instance that was added.
            add { this.buttonOK.Click += value; }
            remove { this.buttonOK.Click -= value; }
        }
        /// <summary>
        /// Event that is invoked when the CANCEL Button is clicked.
        /// </summary>
        public event EventHandler ButtonCancelClicked
        {
            add { this.buttonCancel.Click += value; }
            remove { this.buttonCancel.Click -= value; }
        }
        /// <summary>
        /// Event that is invoked when the ADD Button is clicked.
        /// </summary>
        public event EventHandler ButtonAddClicked
        {
            // Only forwards the click. Adding the parameter is left to the subscriber, for example
            // through AddParameter.
            add { this.buttonAdd.Click += value; }
            remove { this.buttonAdd.Click -= value; }
        }
        /// <summary>
        /// Event that is invoked when the REMOVE Button is clicked.
        /// </summary>
        public event EventHandler ButtonRemoveClicked
        {
            add { this.buttonRemove.Click += value; }
            remove { this.buttonRemove.Click -= value; }
        }
        /// <summary>
        /// Event that is invoked when the UP Button is clicked.
        /// </summary>
        public event EventHandler ButtonUpClicked
        {
            add { this.buttonUp.Click += value; }
            remove { this.buttonUp.Click -= value; }
        }
        /// <summary>
        /// Event that is invoked when the DOWN Button is clicked.
        /// </summary>
        public event EventHandler ButtonDownClicked
        {
            add { this.buttonDown.Click += value; }
            remove { this.buttonDown.Click -= value; }
        }
        /// <summary>
        /// Event that is invoked when the Parameter-ListBox Selection changes.
        /// </summary>
        public event EventHandler ListBoxParametersSelectionChanged
        {
            // Also fires on programmatic selection changes, such as the reselection after moving a
            // parameter up or down.
            add { this.listBoxParameters.SelectedIndexChanged += value; }
            remove { this.listBoxParameters.SelectedIndexChanged -= value; }
        }


        #endregion
    }
}
