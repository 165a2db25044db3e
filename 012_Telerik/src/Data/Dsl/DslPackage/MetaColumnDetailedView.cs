/*
 * Exposes the designer-built precision and scale spinners, the two check boxes and the insert and
 * delete buttons as internal read-only properties, so code in the same assembly can read, set,
 * enable and hook them.
 */
using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
    public partial class MetaColumnDetailedView : UserControl
    {
        internal CheckBox CheckBoxAutoInc
        {
            get
            {
                return checkBoxAutoInc;
            }
        }

        internal CheckBox CheckBoxIsVersion
        {
            get {
                return checkBoxIsVersion;
            }
        }

        internal NumericUpDown NumericUpDownPrecision
        {
            get {
                return numericUpDownPrecision;
            }
        }

        internal NumericUpDown NumericUpDownScale
        {
            get
            {
                return numericUpDownScale;
            }
        }

        internal Button ButtonInsert
        {
            get {
                return buttonInsert;
            }
        }

        internal Button ButtonDelete
        {
            get {
                return buttonDelete;
            }
        }

        /// <summary>
        /// Builds the child controls; until InitializeComponent has run, every backing field these
        /// properties return is null.
        /// </summary>
        public MetaColumnDetailedView()
        {
            InitializeComponent();
        }
    }
}
