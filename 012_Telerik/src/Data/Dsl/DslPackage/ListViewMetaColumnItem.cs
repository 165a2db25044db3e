using System.Windows.Forms;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using OAccess = Telerik.OpenAccess;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Used to show both a <see cref="MetaColumn"/> in a <see cref="MetaRelationship"/> and the rows of the Table Mapping editor
    /// </summary>
    internal class EditableListViewItem : ListViewItem
    {
        #region Overridden/Hidden methods and properties

        /// <summary>
        /// Image indexes for the two sub items, set by UpdateMappingStatus for relationship rows.
        /// </summary>
        protected int systemImageIndex1;
        protected int systemImageIndex2;

        /// <summary>
        /// Gets or sets the first SubItem image index
        /// </summary>
        public int SystemImageIndex1
        {
            get { return systemImageIndex1; }
            set { systemImageIndex1 = value; }
        }

        /// <summary>
        /// Gets or sets the second SubItem image index
        /// </summary>
        public int SystemImageIndex2
        {
            get { return systemImageIndex2; }
            set { systemImageIndex2 = value; }
        }

        #endregion
    }

    /// <summary>
    /// Used to show a <see cref="MetaColumn"/> in a <see cref="MetaRelationship"/> and the rows of the Table Mapping editor
    /// </summary>
    internal class ListViewMetaColumnItem : EditableListViewItem
    {
    }

    /// <summary>
    /// Used to show a <see cref="MetaColumn"/> in a <see cref="MetaRelationship"/> in the Class Relationships Editor
    /// </summary>
    internal class ClassRelationshipListViewItem : ListViewMetaColumnItem
    {
        #region Private Variables

        private MetaPrimitiveMember ownerEndMember;
        private MetaColumn ownerEnd;
        private MetaColumn joinTableEnd;
        private bool isFromColumn;
        private bool useJoinTable;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a new ClassRelationshipListViewItem with an ownerEnd
        /// </summary>
        public ClassRelationshipListViewItem(MetaColumn ownerEnd)
        {
            this.ownerEnd = ownerEnd;
            this.joinTableEnd = null;
            this.isFromColumn = false;
            this.useJoinTable = false;

            UpdateMappingStatus();
        }

        /// <summary>
        /// Construct a new ClassRelationshipListViewItem with an ownerEnd and joinTableEnd
        /// </summary>
        public ClassRelationshipListViewItem(MetaPrimitiveMember ownerEnd, MetaColumn joinTableEnd, bool isFromColumn)
            : this(ownerEnd.Column, joinTableEnd, isFromColumn)
        {
            this.ownerEndMember = ownerEnd;
        }

        /// <summary>
        /// Construct a new ClassRelationshipListViewItem with an ownerEnd and joinTableEnd
        /// </summary>
        public ClassRelationshipListViewItem(MetaColumn ownerEnd, MetaColumn joinTableEnd, bool isFromColumn)
        {
            this.ownerEnd = ownerEnd;
            this.joinTableEnd = joinTableEnd;
            this.isFromColumn = isFromColumn;
            this.useJoinTable = true;

            UpdateMappingStatus();
        }

        #endregion

        #region Item State Methods

        /// <summary>
        /// Changes the item validity based on whether or not the class relationship has valid owner ends.
        /// </summary>
        public void UpdateMappingStatus()
        {
            // Without a join table a row is unmapped when the owner column is missing or has no
            // target field.
            bool isunmappedOwnerSide = !useJoinTable && (ownerEnd == null || ownerEnd.TargetField == null);
            // With a join table the join column's target field must point back to this row's owner
            // column.
            bool isunmappedTargetSide = useJoinTable && (joinTableEnd == null || joinTableEnd.TargetField == null || joinTableEnd.TargetField.Column != ownerEnd);

            if (isunmappedOwnerSide || isunmappedTargetSide)
            {
                // remove the related column name
                if (this.SubItems.Count >= 2)
                {
                    this.SubItems[1].Text = "< None >";
                }

                // mark as unmapped
                this.SystemImageIndex1 = 43;
                this.SystemImageIndex2 = 48;
            }
            else // the item is mapped
            {
                // mark as mapped
                this.SystemImageIndex1 = 9;
                this.SystemImageIndex2 = 9;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Owner End column
        /// </summary>
        public MetaColumn OwnerEnd
        {
            get { return ownerEnd; }
            set { ownerEnd = value; }
        }

        public MetaPrimitiveMember OwnerEndMember
        {
            get { return ownerEndMember; }
            set { ownerEndMember = value; }
        }


        /// <summary>
        /// Gets or sets the target end column
        /// </summary>
        public MetaColumn JoinTableEnd
        {
            get { return joinTableEnd; }
            set { joinTableEnd = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates if what is shown in the first column of this item is the join table
        /// </summary>
        public bool IsFromColumn
        {
            get { return isFromColumn; }
            set { isFromColumn = value; }
        }
        #endregion
    }
}
