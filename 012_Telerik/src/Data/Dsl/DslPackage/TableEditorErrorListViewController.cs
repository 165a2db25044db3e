/*
 * Creates an error list view, attaches it to a parent control and fills it from a collection of
 * exceptions. The title names the class being mapped, and each exception message becomes one list
 * row with the error icon.
 */
namespace Telerik.Data.Dsl.DslPackage
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Forms;

    public class TableEditorErrorListViewController
    {
        #region Constants
        private const string TitleFormat = "Following error(s) occurred while trying to map the class '{0}' to a table." ;
        #endregion Constants

        #region Fields
        private readonly TableEditorErrorListView view;
        private readonly string typeName;
        #endregion Fields

        #region Constructors
        public TableEditorErrorListViewController(Control parentControl, string typeName)
        {
            this.view = new TableEditorErrorListView();
            this.typeName = typeName;

            this.Initialize(parentControl);
        }
        #endregion Constructors

        #region Internal Properties
        internal TableEditorErrorListView View
        {
            get
            {
                return this.view;
            }
        }
        #endregion Internal Properties

        #region Internal Methods
        
        /// <summary>
        /// Null or empty input returns early, so the previous title and items stay as they were.
        /// </summary>
        internal void ProcessErrors(ReadOnlyCollection<Exception> errors)
        {
            if (errors == null || errors.Count == 0)
            {
                return;
            }

            var title = string.Format(TitleFormat, this.typeName);
            // The title is also set as a tooltip, so text cut off by the fixed box height can
            // still be read.
            this.view.ErrorListToolTip.SetToolTip(this.view.ErrorListViewTitle, title);
            this.view.ErrorListViewTitle.Text = title;

            // Clearing first means each call replaces the list instead of appending to it.
            this.view.ErrorListView.Items.Clear();
            foreach (var e in errors)
            {
                var item = new ListViewItem();
                var message = e.Message;
                
                item.Text = message;
                item.ToolTipText = message;
                // Refers to the single error image registered by the view.
                item.ImageIndex = 0;
                
                this.view.ErrorListView.Items.Add(item);    
            }
        }
        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// A null parent leaves the view unattached; it can still be reached through View.
        /// </summary>
        private void Initialize(Control parentControl)
        {
            if (parentControl == null)
            {
                return;
            }
            
            parentControl.Controls.Add(this.view);
        }
        
        #endregion Private Methods
    }
}
