using System.Data;
using System.Web.UI.Design;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// The design-time view of the data source: its schema is the stored schema of the selected
    /// entity set, and its capabilities are those of the control.
    /// </summary>
    internal class OpenAccessLinqDataSourceDesignerDataSourceView : DesignerDataSourceView
    {
        private readonly OpenAccessLinqDataSourceDesigner owner;

        public OpenAccessLinqDataSourceDesignerDataSourceView(OpenAccessLinqDataSourceDesigner owner)
            : base(owner, OpenAccessLinqDataSourceDesigner.DefaultViewName)
        {
            this.owner = owner;
        }

        public override IDataSourceViewSchema Schema
        {
            get
            {
                DataTable table = this.owner.DesignerWorker.LoadSchema();
                return table == null ? null : new DataSetViewSchema(table);
            }
        }

        /// <summary>
        /// Whole entities of a chosen entity set can be inserted, updated and deleted; a projection
        /// or a grouping cannot.
        /// </summary>
        public bool CanModify
        {
            get
            {
                OpenAccessLinqDataSourceWorker worker = this.owner.DesignerWorker;
                return !string.IsNullOrEmpty(worker.TableName) && string.IsNullOrEmpty(worker.Select) && string.IsNullOrEmpty(worker.GroupBy);
            }
        }

        public override bool CanPage
        {
            get { return this.owner.DesignerWorker.CanPage; }
        }

        public override bool CanSort
        {
            get { return this.owner.DesignerWorker.CanSort; }
        }

        public override bool CanInsert
        {
            get { return this.owner.DesignerWorker.EnableInsert; }
        }

        public override bool CanUpdate
        {
            get { return this.owner.DesignerWorker.EnableUpdate; }
        }

        public override bool CanDelete
        {
            get { return this.owner.DesignerWorker.EnableDelete; }
        }
    }
}
