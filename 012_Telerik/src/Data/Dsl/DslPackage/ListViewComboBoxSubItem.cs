/*
 * Defines a list sub item that EditableListView treats as editable. It carries an optional
 * callback that the list runs through UpdateComboBoxItems just before showing its combo over the
 * cell.
 */
using System;
using System.Windows.Forms;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
    internal class ListViewComboBoxSubItem : ListViewItem.ListViewSubItem
    {
        private Action initializeItemsDelegate; 

        public ListViewComboBoxSubItem(ListViewItem owner, string text, Action initDel) 
            : base(owner, string.Empty)
        {
            this.initializeItemsDelegate = initDel;

            // Null or empty text is shown as "< None >"; the base receives an empty string and the
            // real text is set here.
            this.Text = string.IsNullOrEmpty(text) ? "< None >" : text;
        }

        public ListViewComboBoxSubItem(CUDMappingListViewItem owner, Action initDel)
            : base(owner, string.Empty)
        {
            this.initializeItemsDelegate = initDel;

            // The text comes from the owner's member property name, or "< None >" when the owner
            // has no member.
            this.Text = owner.Member != null ? owner.Member.PropertyName : "< None >";
        }

        public void UpdateComboBoxItems()
        {
            // With no delegate supplied, this call does nothing.
            if (this.initializeItemsDelegate != null)
            {
                this.initializeItemsDelegate.Invoke();
            }
        }
    }
}
