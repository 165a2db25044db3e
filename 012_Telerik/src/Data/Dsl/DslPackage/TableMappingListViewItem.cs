using System;
using System.Windows.Forms;

using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Represents an item in the column mapping section of the viewer.
    /// </summary>
    internal class TableMappingListViewItem : EditableListViewItem
    {
        private MetaColumn column;
        private MetaPrimitiveMember classMember;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableMappingListViewItem" /> class.
        /// </summary>
        /// <param name="column">The primary key for the item.</param>
        /// <param name="member">Primitive member for the item.</param>
        public TableMappingListViewItem(MetaColumn column, MetaPrimitiveMember member)
        {
			// A column is required. The member may be null for a column that is not mapped.
			if (column == null)
			{
				throw new ArgumentNullException("column");
			}

			this.column = column;
            this.classMember = member;

            this.Text = DetailsEditorHelper.PrepareColumnNameForUI(this.column);
        }

        /// <summary>
        /// Updates the mapping status for the current item.
        /// </summary>
        /// <param name="isMapped">Determines if the item is mapped to a class member or not.</param>
        public void UpdateMappingStatus(bool isMapped)
        {
            if (isMapped)
            {
				// Without both a column and a member, the mapped state is not shown and the item
				// stays as it was.
				if (this.Column == null || this.Member == null)
				{
					return;
				}

                // SubItems must already hold at least three entries. The mapped path leaves index
                // 2 unchanged.
                SubItems[1].Text = "< Mapping >";

                // These are indexes into the system image list; the key column and the identity
                // member get their own images.
                SystemImageIndex1 = this.Column.IsPrimaryKey ? 49 : 9;
                SystemImageIndex2 = this.Member.IsIdentity ? 47 : 41;
            }
            else
            {
                SubItems[1].Text = String.Empty;
                SubItems[2].Text = "< None >";

                // The unmapped state drops the member, so a later call with true returns early
                // until a member is set again.
                this.Member = null;

                SystemImageIndex1 = 43;
                SystemImageIndex2 = 48;
            }
        }

        /// <summary>
        /// Gets the class member, or sets it.
        /// </summary>
        public MetaPrimitiveMember Member
        {
            get
            {
                return this.classMember;
            }

            set
            {
                this.classMember = value;
            }
        }

        /// <summary>
        /// Gets the primary key for the item.
        /// </summary>
        public MetaColumn Column
        {
            get
            {
                return this.column;
            }
        }
    }
}
