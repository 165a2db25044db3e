using System.Windows.Forms;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Used to edit MetaColumns.
    /// </summary>
    public partial class MetaColumnEditor : UserControl
    {
        private MetaTable table;

        /// <summary>
        /// Gets or sets the table for which the columns are shown/edited.
        /// </summary>
        public MetaTable Table
        {
            get { return table; }
            set { table = value; }
        }

        internal DataGridView GridViewColumn
        {
            get
            {
                return gridViewColumns;
            }
        }

        internal DataGridViewComboBoxColumn SqlTypeComboBox
        {
            get
            {
                return SqlType;
            }
        }

        public MetaColumnEditor()
        {
            InitializeComponent();

            // Without this, a bound data source would add a column for each public property next
            // to the four designer columns.
            gridViewColumns.AutoGenerateColumns = false;
        }
    }
}
