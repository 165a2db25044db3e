/*
 * Binds a WinForms combo box to a metadata text value and a pick list. Update refills the items,
 * sets the drop-down style, enabled state and text, and hooks TextChanged and SelectedIndexChanged
 * only once. Each change runs Save, which stores the text or clears it back to the default and
 * shows overridden values in bold. A static counter shared by all instances suppresses events
 * raised while Update or another save is running.
 */
using Telerik.OpenAccess.Sdk.IDEMetaData;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper
{
	/// <summary>
	/// Binds a combo box to a metadata value and its pick list.
	/// </summary>
	class MdComboBox
	{
		public delegate IMdValue GetMdValueCallback();
		public delegate void SetMdValueCallback(IMdValue mdValue);
		public delegate IEnumerator GetPickList();
		ComboBox comboBox;
		GetMdValueCallback getMdValue;
		SetMdValueCallback setMdValue;
		GetPickList getPickList;
		bool handlerRegistered = false;

		public event EventHandler changedEventHandler;

        public MdComboBox(ComboBox comboBox, GetMdValueCallback getMdValue,
			SetMdValueCallback setMdValue) {
			this.comboBox = comboBox;
			this.getMdValue = getMdValue;
			this.setMdValue = setMdValue;
			this.getPickList = null;
			Update();
            AdjustWidthComboBox_DropDown();
        }

		public MdComboBox(ComboBox comboBox, GetMdValueCallback getMdValue,
		                  SetMdValueCallback setMdValue, GetPickList getPickList) {
			this.comboBox = comboBox;
			this.getMdValue = getMdValue;
			this.setMdValue = setMdValue;
			this.getPickList = getPickList;
			Update();
            AdjustWidthComboBox_DropDown();
        }

        public void AdjustWidthComboBox_DropDown()
        {
            // The drop-down only grows: it is widened to the widest item, plus the scroll bar
            // width when the items exceed MaxDropDownItems. For example, items measuring 120 and
            // 180 pixels with a current width of 150 give 180.
            int width = comboBox.DropDownWidth;
            Graphics g = comboBox.CreateGraphics();
            Font font = comboBox.Font;
            int vertScrollBarWidth =
                (comboBox.Items.Count > comboBox.MaxDropDownItems)
                ? SystemInformation.VerticalScrollBarWidth : 0;

            int newWidth;
            foreach (string s in comboBox.Items)
            {
                newWidth = (int)g.MeasureString(s, font).Width
                    + vertScrollBarWidth;
                if (width < newWidth)
                {
                    width = newWidth;
                }
            }
            comboBox.DropDownWidth = width;
        }

        public void Update()
        {
            // Raising the counter makes the handler see a value above 1, so text and item changes
            // made while filling are not saved back.
            textChangedEventCounter++;
            try
            {
            if (getMdValue != null)
            {
                IMdValue mdValue = getMdValue();
                // An external pick list takes precedence over the value's own list; only the
                // value's list gets a "<default>" entry, and only when the default text is
                // non-empty.
                if (getPickList != null)
                {
                    comboBox.Items.Clear();
                    var allItems = getPickList();
                    while (allItems.MoveNext())
                    {
                        comboBox.Items.Add(allItems.Current);
                    }
                }
                else if (mdValue.getPickList() != null)
                {
                    comboBox.Items.Clear();
                    if (mdValue.getDefText() != "" && mdValue.getDefText() != null)
                    {
                        comboBox.Items.Add("<default>");
                    }
                    foreach (object o in mdValue.getPickList())
                    {
                        comboBox.Items.Add(o);
                    }
                }
                if (mdValue.isOnlyFromPickList())
                    comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                else
                    comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                comboBox.Enabled = !mdValue.isReadOnly();
                if (comboBox.Text != mdValue.getText())
                {
                    comboBox.Text = mdValue.getText();
                }
                // An empty value displays the default text.
                if (comboBox.Text == "" && comboBox.Text != mdValue.getDefText())
                {
                    comboBox.Text = mdValue.getDefText();
                }
            }
            }
            finally
            {
                textChangedEventCounter--;
            }

            // The flag stops repeated Update calls from attaching the handler more than once.
            if (!handlerRegistered)
            {
                comboBox.TextChanged += TextChangedEvent;
                comboBox.SelectedIndexChanged += TextChangedEvent;
				handlerRegistered = true;
            }
        }

		static int textChangedEventCounter = 0;
		Font origFont;
		Font boldFont;
		void TextChangedEvent(Object sender, EventArgs e)
		{
			try
			{
				textChangedEventCounter++;
				if (textChangedEventCounter == 1)
				{
					Save();
					if (changedEventHandler != null)
					{
						changedEventHandler(sender, e);
					}
				}
			}
			finally
			{
				textChangedEventCounter--;
			}
		}

        public void Save()
        {
            if (getMdValue != null)
            {
            	// The bold font is built once from the box's original font and reused to mark
            	// non-default values.
            	if (origFont == null)
            	{
            		origFont = comboBox.Font;
					boldFont = new Font(origFont.FontFamily, origFont.Size, FontStyle.Bold, origFont.Unit, origFont.GdiCharSet, origFont.GdiVerticalFont);
				}
                IMdValue mdValue = getMdValue();
                if (comboBox.Text != mdValue.getText())
                {
                	// Picking "<default>" or typing the default text stores an empty string and
                	// shows the default in the normal font. Any other text is stored as given and
                	// shown in bold.
                	if (comboBox.Text == "<default>" || comboBox.Text == mdValue.getDefText()) {
                		mdValue.setText("");
                		// When the call comes from the handler, the counter is already 1, so the
                		// TextChanged raised by this assignment is ignored.
                		comboBox.Text = mdValue.getDefText();
                		comboBox.Font = origFont;
                	} else {
            			mdValue.setText(comboBox.Text);
						comboBox.Font = boldFont;
            		}
                    if (setMdValue != null)
                    {
                        setMdValue(mdValue);
                    }
                }
            }
        }

		public void Dispose()
		{
			comboBox.TextChanged -= TextChangedEvent;
			comboBox.SelectedIndexChanged -= TextChangedEvent;
			// Clearing the flag lets a later Update attach the handlers again.
			handlerRegistered = false;
			comboBox.Items.Clear();
		}

		//get enabled (opposite of read-only)
		public bool GetMetaDataEnabled()
		{
		    // Returns false only when a bound value exists and is read-only.
		    if (getMdValue != null && getMdValue().isReadOnly())
		    {
		        return false;
		    }
			return true;
		}
	}
}
