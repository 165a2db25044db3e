using System;
using System.Windows.Forms;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Provides general GUI logic for MetaColumnDetailedView.
    /// </summary>
    public class MetaColumnDetailedViewController
    {
        #region Members

        private MetaColumnDetailedView view;
        private MetaColumn column;
        private bool isEnabled;

        #endregion // Members

        #region Constructors

        /// <summary>
        /// Initializes a new MetaColumnDetailedViewController with its own MetaColumnDetailedView.
        /// </summary>
        public MetaColumnDetailedViewController()
        {
            view = new MetaColumnDetailedView();
        }
        
        #endregion Constructors

        #region EventHandler

        /// Invoked before controlling the click event of the underlaing GUI insert button
        /// triggered by the user.
        public event EventHandler InsertButtonClicked
        {
            add
            {
                // The handler is attached straight to the button, so the sender handlers receive
                // is the button, not this controller.
                view.ButtonInsert.Click += value;
            }
            remove
            {
                view.ButtonInsert.Click -= value;
            }
        }

        /// Invoked before controlling the click event of the underlaing GUI delete button
        /// triggered by the user.
        public event EventHandler DeleteButtonClicked
        {
            add
            {
                view.ButtonDelete.Click += value;
            }
            remove
            {
                view.ButtonDelete.Click -= value;
            }
        }

        #endregion // EventHandler

        #region Properties

        /// <summary>
        /// Acccess to the GUI for this Controller.
        /// </summary>
        public MetaColumnDetailedView View
        {
            get
            {
                return view;
            }
        }

        /// <summary>
        /// Gets or sets the MetaColumn that must be edited with this controller.
        /// </summary>
        public MetaColumn Column
        {
            get
            {
                // Reading Column first commits the current GUI values into the column. It returns
                // null until a column has been set.
                UpdateSettingsFromGui();
                return this.column;
            }
            set
            {
                // Null is ignored, and the previously assigned column stays in place.
                if (value != null)
                {
                    this.column = value;
                    UpdateGuiFromSettings();
                }
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Updates the GUI with values from MetaColumn.
        /// </summary>
        private void UpdateGuiFromSettings()
        {
            view.CheckBoxAutoInc.Checked = column.IsBackendCalculated;
            view.CheckBoxIsVersion.Checked = column.IsBackendVersion;
            // Length is shown in the precision box. The designer sets its range to the full int
            // range, so any int fits without Value throwing.
            view.NumericUpDownPrecision.Value = column.Length ?? default(int);
            view.NumericUpDownScale.Value = column.Scale ?? default(int);
        }

        /// <summary>
        /// Updates the MetaColumn with values from the GUI.
        /// </summary>
        internal void UpdateSettingsFromGui()
        {
            if (column != null)
            {
                column.IsBackendCalculated = view.CheckBoxAutoInc.Checked;
                column.IsBackendVersion = view.CheckBoxIsVersion.Checked;
                // The casts hold because the boxes allow only int-range values; a null Length or
                // Scale read in earlier comes back as 0.
                column.Length = (int)view.NumericUpDownPrecision.Value;
                column.Scale = (int)view.NumericUpDownScale.Value;
            }
        }

        /// <summary>
        /// Gets or sets if the controls should be enabled or disabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                this.isEnabled = value;
                // This sets all six controls together and overrides any earlier
                // EnablePrecisonAndScale call.
                SetEnableControl(this.isEnabled);
            }
        }

        private void SetEnableControl(bool isEnabled)
        {
            view.ButtonDelete.Enabled =
                  view.ButtonInsert.Enabled =
                  view.NumericUpDownPrecision.Enabled =
                  view.NumericUpDownScale.Enabled =
                  view.CheckBoxAutoInc.Enabled =
                  view.CheckBoxIsVersion.Enabled = this.isEnabled;
        }

        /// <summary>
        /// Only the two numeric boxes change; a later IsEnabled assignment resets them along with
        /// the rest.
        /// </summary>
        internal void EnablePrecisonAndScale(bool enable)
        {
            view.NumericUpDownPrecision.Enabled = enable;
            view.NumericUpDownScale.Enabled = enable;
        }

        #endregion // Methods

    }
}
