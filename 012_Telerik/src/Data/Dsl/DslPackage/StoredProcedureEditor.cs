/*
 * Holds the editor form's list state and builds the form in a fixed order.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
    public partial class StoredProcedureEditor : Form
    {
        private IEnumerable<string> schemaNames;
        private IEnumerable<MetaPersistentType> returnTypes;
        private IList<MetaStoredProcedureParameter> parameters;

        public StoredProcedureEditor()
        {
            InitializeComponent();
            // Must run before InitializeParameterSettings, whose SelectedIndex assignments need
            // items.
            InitializeEnumerations();
            InitializeParameterSettings();
        }
    }
}
