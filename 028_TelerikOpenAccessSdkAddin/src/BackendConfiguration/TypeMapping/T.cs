/*
 * Lets a Windows Forms DataGrid edit cells holding IMdValue objects through one shared combo box,
 * and wraps type mapping metadata so that its length, scale, nulls, ADO type and SQL type appear
 * as IMdValue properties. Edit stores the cell's value in mdValue, places and fills the box, and
 * attaches change handlers. A user change sets isEditing; Commit then writes the text back to that
 * value and the row, while Abort drops the edit. Edit must run before Commit because Commit uses
 * the mdValue that Edit stored. Every list offers TypeMapping.DefaultValue, which stands for the
 * value's own default text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.BackendConfiguration.TypeMapping
{
    /// <summary>
    /// Summary description for DataGridComboBox.
    /// </summary>
    class DataGridComboBox : ComboBox
    {
        /// <summary>
        /// Calls ProcessKeyEventArgs directly instead of the base ProcessKeyMessage, which would
        /// first offer the key to the parent's ProcessKeyPreview, so keys typed into the box are
        /// handled by the box rather than intercepted by the grid.
        /// </summary>
        protected override bool ProcessKeyMessage(ref Message m)
        {
            return base.ProcessKeyEventArgs(ref m);
        }
    }

    /// <summary>
    /// Summary description for DataGridComboBoxColumn.
    /// </summary>
    class DataGridComboBoxColumn : DataGridTextBoxColumn
    {
        /// <summary>
        /// One combo box serves every row; Edit moves it over the current cell, and Commit or Abort
        /// collapses it to empty bounds.
        /// </summary>
        private DataGridComboBox comboBox = new DataGridComboBox();
        /// <summary>
        /// The value of the row being edited; Edit sets it, Commit writes to it and Abort clears
        /// it.
        /// </summary>
        private IMdValue mdValue;
        /// <summary>
        /// Only the change handlers set this, so Commit writes back only when the user actually
        /// changed the selection or the text.
        /// </summary>
        private bool isEditing;

        public DataGridComboBoxColumn()
            : base()
        {
            // The box stays hidden until Edit shows it, and DropDownList allows only listed items
            // unless Init gives another style.
            comboBox.Visible = false;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Initializes the column with the given drop-down style.
        /// </summary>
        /// <param name="dropDownStyle">the style used by the combo box.</param>
        public void Init(ComboBoxStyle dropDownStyle)
        {
            comboBox.DropDownStyle = dropDownStyle;
        }

        /// <summary>
        /// Cancels without writing anything, and detaches both handlers so the next Edit attaches
        /// each of them once rather than twice.
        /// </summary>
        protected override void Abort(int rowNum)
        {
            isEditing = false;
            mdValue = null;
            comboBox.Bounds = Rectangle.Empty;
            comboBox.SelectedIndexChanged -= new EventHandler(ComboBoxSelectedIndexChanged);
            comboBox.TextChanged -= new EventHandler(ComboBoxTextChanged);
            Invalidate();
        }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            // The box is hidden and the handlers are detached before the isEditing check, so they
            // are reset whether or not anything changed.
            comboBox.Bounds = Rectangle.Empty;
            comboBox.SelectedIndexChanged -= new EventHandler(ComboBoxSelectedIndexChanged);
            comboBox.TextChanged -= new EventHandler(ComboBoxTextChanged); 
            if (!isEditing)
            {
                return true;
            }
            isEditing = false;

            try
            {
                // Choosing the Default entry, in any letter case, stores the lowercased default
                // text: with default "NUMERIC" the stored text becomes "numeric", and a null
                // default gives an empty string.
                if (comboBox.Text.ToUpper() == TypeMapping.DefaultValue.ToUpper())
                {
                    comboBox.Text = (mdValue.getDefText() ?? "").ToLower();  
                }
                mdValue.setText(comboBox.Text);  
                // The modified IMdValue is assigned back to the row so that the grid records the
                // change.
                SetColumnValueAtRow(dataSource, rowNum, mdValue);
            }
            catch (Exception) 
            {
                // Any failure while storing cancels the edit, and returning false tells the grid
                // the commit did not succeed.
                Abort(rowNum);   
                return false; 
            }
            Invalidate();
            return true; 
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
        {
            mdValue = (IMdValue)GetColumnValueAtRow(source, rowNum);
            // The incoming displayText is replaced by the value's own text, or by an empty string
            // when it has none.
            displayText = mdValue.getText() != null ? mdValue.getText() : ""; 

            // Only a visible, writable column gets the combo box; otherwise the base text box edit
            // runs with the value's text.
            if (cellIsVisible && !ReadOnly)
            {
                comboBox.Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                comboBox.Visible = true;

                PopulateComboBox();
                // The current text is selected before the handlers are attached, so filling in the
                // current value does not count as an edit.
                comboBox.SelectedItem = displayText;
                comboBox.Text = displayText;
                comboBox.SelectedIndexChanged += new EventHandler(ComboBoxSelectedIndexChanged);
                comboBox.TextChanged += new EventHandler(ComboBoxTextChanged); 

                DataGridTableStyle.DataGrid.Invalidate(bounds);
                comboBox.Focus();
                
            }
            else
            {
                comboBox.Visible = false;
                base.Edit(source, rowNum, bounds, readOnly, displayText, cellIsVisible);
            }
        }

        private void ComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            isEditing = true;

            // Picking the Default entry refills the list and selects the lowercased default text
            // in its place, so the box shows the concrete default rather than the word Default.
            if (((string)comboBox.SelectedItem).Equals(TypeMapping.DefaultValue))
            {
                PopulateComboBox();
                comboBox.SelectedItem = (mdValue.getDefText() ?? "").ToLower();  
            }

            // This tells the grid that the cell is now being edited.
            base.ColumnStartedEditing(comboBox);
        }

        private void ComboBoxTextChanged(object sender, EventArgs e)
        {
            // The handler detaches itself, so only the first text change in an edit runs it;
            // isEditing then stays true until Commit or Abort.
            comboBox.TextChanged -= new EventHandler(ComboBoxTextChanged);

            isEditing = true;
            base.ColumnStartedEditing(comboBox);  
        }


        protected override Size GetPreferredSize(Graphics g, object value)
        {
            // Rows are as tall as the combo box's preferred height plus 4 pixels so the box fits
            // the cell, and the preferred width is fixed at 100.
            return new Size(100, comboBox.PreferredHeight + 4);
        }

        protected override int GetMinimumHeight()
        {
            return comboBox.PreferredHeight + 4;
        }

        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return comboBox.PreferredHeight + 4;
        }

        
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            // Painting reads a local value for the row being painted, so it never disturbs the
            // mdValue field of the current edit.
            IMdValue mdValue = (IMdValue)GetColumnValueAtRow(source, rowNum);
            string sShownText = mdValue.getText() ?? ""; 
            string sDefaultText = mdValue.getDefText() ?? ""; 

            // Text that differs from the default, ignoring case, is drawn in red: "varchar"
            // against "VARCHAR" keeps the normal brush, while "int" against "VARCHAR" turns red.
            if (!string.Equals(sShownText, sDefaultText, StringComparison.OrdinalIgnoreCase) && (SolidBrush)foreBrush != null) 
            {
                SolidBrush drawColor = new SolidBrush(Color.Red);
                foreBrush = drawColor;
            }

            Rectangle newBound = bounds; 
            g.FillRectangle(backBrush, newBound);
            // Shifting the text down 2 pixels and shortening the rectangle by 2 keeps the text
            // inside the filled cell.
            newBound.Offset(0, 2); 
            newBound.Height -= 2;
            g.DrawString(sShownText, DataGridTableStyle.DataGrid.Font, foreBrush, newBound);
        }

        protected override void SetDataGridInColumn(DataGrid value)
        {
            base.SetDataGridInColumn(value);
            // The box moves from its previous parent into the new grid's controls so that it is
            // positioned in grid coordinates; a null grid only detaches it.
            if (comboBox.Parent != null)
            {
                comboBox.Parent.Controls.Remove(comboBox);
            }
            if (value != null)
            {
                value.Controls.Add(comboBox);
            }
        }


        private void PopulateComboBox()
        {
            // The list is rebuilt on every call from the lowercased pick list entries, or from
            // just the lowercased default text when there is no pick list, then Default is added
            // last. A pick list of INT and BIGINT gives int, bigint, Default.
            comboBox.Items.Clear();
            
            if (mdValue.getPickList() != null)
            {
                foreach (object listObj in mdValue.getPickList())
                {
                    string sTextValue = listObj as string;
                    comboBox.Items.Add(sTextValue.ToLowerInvariant()); 
                }
            }
            else if (mdValue.getDefText() != null)
            {
                comboBox.Items.Add(mdValue.getDefText().ToLowerInvariant()); 
            }
            comboBox.Items.Add(TypeMapping.DefaultValue);
        }

    }

    /// <summary>
    /// TypeMapping proxy class to avoid the rather simple OpenAccess MdValue interface.
    /// </summary>
    class TypeMapping
    {
        /// <summary>
        /// This is the sentinel entry added to every combo list; Commit compares it ignoring case,
        /// while the selection handler requires an exact match.
        /// </summary>
        public static String DefaultValue = "Default";  

        /// <summary>
        /// Each attribute has a getter and setter delegate bound to the wrapped mapping; a null
        /// delegate makes the property return null or ignore assignments.
        /// </summary>
        public delegate IMdValue GetMdValueCallback();

        public delegate void SetMdValueCallback(IMdValue value);

        private GetMdValueCallback getLength;
        private SetMdValueCallback setLength;

        private GetMdValueCallback getScale;
        private SetMdValueCallback setScale;

        private GetMdValueCallback getNulls;
        private SetMdValueCallback setNulls;

        private GetMdValueCallback getADOType;
        private SetMdValueCallback setADOType;

        private GetMdValueCallback getSQLType;
        private SetMdValueCallback setSQLType;

        /// <summary>
        /// Only the constructor that takes a CLR name sets this, and CLRType returns it unchanged.
        /// </summary>
        private string clrType;

        /// <summary>
        /// Constructs a new instance of the TypeMapping class.
        /// </summary>
        /// <param name="_adoTypeMapping">the IMdRelationalTypeMapping the callbacks point to.</param>
        public TypeMapping(IMdRelationalTypeMapping _adoTypeMapping)
        {
            // Every pair is bound here except setADOType, which stays null, so assigning ADOType
            // on such an instance has no effect, and clrType stays null.
            this.getLength = new GetMdValueCallback(_adoTypeMapping._getLength);
            this.setLength = new SetMdValueCallback(_adoTypeMapping._setLength);
            this.getScale = new GetMdValueCallback(_adoTypeMapping._getScale);
            this.setScale = new SetMdValueCallback(_adoTypeMapping._setScale);
            this.getNulls = new GetMdValueCallback(_adoTypeMapping._getNulls);
            this.setNulls = new SetMdValueCallback(_adoTypeMapping._setNulls);
            this.getSQLType = new GetMdValueCallback(_adoTypeMapping._getSqlType);
            this.setSQLType = new SetMdValueCallback(_adoTypeMapping._setSqlType);
            this.getADOType = new GetMdValueCallback(_adoTypeMapping._getJdbcType);
        }

        /// <summary>
        /// Constructs a new instance of the TypeMapping class.
        /// </summary>
        /// <param name="_clrDotnetTypeMapping">the IMdRelationalDotnetTypeMapping the callbacks point to.</param>
        /// <param name="_clrName">the name of the CLR type.</param>
        public TypeMapping(IMdRelationalDotnetTypeMapping _clrDotnetTypeMapping, string _clrName)
        {
            this.getLength = new GetMdValueCallback(_clrDotnetTypeMapping._getLength);
            this.setLength = new SetMdValueCallback(_clrDotnetTypeMapping._setLength);
            this.getScale = new GetMdValueCallback(_clrDotnetTypeMapping._getScale);
            this.setScale = new SetMdValueCallback(_clrDotnetTypeMapping._setScale);
            this.getNulls = new GetMdValueCallback(_clrDotnetTypeMapping._getNulls);
            this.setNulls = new SetMdValueCallback(_clrDotnetTypeMapping._setNulls);
            this.getSQLType = new GetMdValueCallback(_clrDotnetTypeMapping._getSqlType);
            this.setSQLType = new SetMdValueCallback(_clrDotnetTypeMapping._setSqlType);
            this.getADOType = new GetMdValueCallback(_clrDotnetTypeMapping._getJdbcType);
            this.setADOType = new SetMdValueCallback(_clrDotnetTypeMapping._setJdbcType);
            clrType = _clrName;
        }

        /// <summary>
        /// Gets or sets an IMdValue that holds length of this type mapping.
        /// </summary>
        public IMdValue Length
        {
            // Each IMdValue getter fetches the value and, if it has no text, writes the lowercased
            // default text into it before returning, so reading a property changes the value: null
            // text with default "NUMERIC" becomes "numeric".
            get
            {
                if (getLength != null)
                {
                    IMdValue toReturn = getLength();
                    if (toReturn.getText() == null)
                        toReturn.setText((toReturn.getDefText() ?? "").ToLower()); 
                    return toReturn;
                }
                return null;
            }
            set
            {
                if (setLength != null)
                {
                    setLength(value);
                }
            }
        }

        public IMdValue Scale
        {
            get
            {
                if (getScale != null)
                {
                    IMdValue toReturn = getScale();
                    if (toReturn.getText() == null)
                        toReturn.setText((toReturn.getDefText() ?? "").ToLower()); 
                    return toReturn;
                }
                return null;
            }
            set
            {
                if (setScale != null)
                {
                    setScale(value);
                }
            }
        }

        public IMdValue Nulls
        {
            get
            {
                if (getNulls != null)
                {
                    IMdValue toReturn = getNulls();
                    if (toReturn.getText() == null)
                        toReturn.setText((toReturn.getDefText() ?? "").ToLower()); 
                    return toReturn;
                }
                return null;
            }
            set
            {
                if (setNulls != null)
                {
                    setNulls(value);
                }
            }
        }

        public IMdValue ADOType
        {
            get
            {
                if (getADOType != null)
                {
                    IMdValue toReturn = getADOType();
                    if (toReturn.getText() == null)
                        toReturn.setText((toReturn.getDefText() ?? "").ToLower()); 
                    return toReturn;
                }
                return null;
            }
            set
            {
                if (setADOType != null)
                {
                    setADOType(value);
                }
            }
        }

        public string ADOTypeString
        {
            get
            {
                if (getADOType != null)
                {
                    IMdValue toReturn = getADOType();
                    // Unlike ADOType, this returns the value's ToString without filling in any
                    // default text.
                    return toReturn.ToString();
                }
                return null;
            }
        }

        public IMdValue SQLType
        {
            get
            {
                if (getSQLType != null)
                {
                    IMdValue toReturn = getSQLType();
                    if (toReturn.getText() == null)
                        toReturn.setText((toReturn.getDefText() ?? "").ToLower()); 
                    return toReturn;
                }
                return null;
            }
            set
            {
                // Assignment needs the getter bound as well as the setter.
                if (getSQLType != null && setSQLType != null)
                {
                    setSQLType(value);
                } 
            }
        }

        public string CLRType
        {
            get
            {
                return clrType;
            }
        }
    }
}
