/*
 * Edits one stored procedure node through controls built in code. CreateControls loads the node's
 * values into the controls, and any later change writes all control values back into the node and
 * then refreshes the generated code. While loading, the node field is null, so the change events
 * that loading raises do nothing.
 */
using System;
using System.Windows.Forms;

using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Procedure
{
	/// <summary>
	/// One stored procedure: the Generate flag, the method name, the result type (chosen from the
	/// node's valid results) and the code that will be generated for it.
	/// </summary>
	internal class ProcedureUserControl : System.Windows.Forms.UserControl
	{
		private ProcedureNode procedureNode;
		private CheckBox checkBoxGenerate;
		private Label labelName;
		private TextBox textBoxMethodName;
		private ComboBox comboBoxResult;
		private TextBox textBoxCode;

		public ProcedureUserControl()
		{
			this.checkBoxGenerate = new CheckBox();
			this.checkBoxGenerate.Text = "Generate";
			this.checkBoxGenerate.SetBounds(8, 8, 200, 20);
			this.labelName = new Label();
			this.labelName.SetBounds(8, 32, 400, 20);
			this.textBoxMethodName = new TextBox();
			this.textBoxMethodName.SetBounds(8, 56, 300, 20);
			this.comboBoxResult = new ComboBox();
			this.comboBoxResult.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxResult.SetBounds(8, 80, 300, 20);
			this.textBoxCode = new TextBox();
			this.textBoxCode.Multiline = true;
			this.textBoxCode.ReadOnly = true;
			this.textBoxCode.ScrollBars = ScrollBars.Both;
			this.textBoxCode.SetBounds(8, 108, 400, 200);
			this.textBoxCode.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.Controls.AddRange(new Control[] { this.checkBoxGenerate, this.labelName, this.textBoxMethodName, this.comboBoxResult, this.textBoxCode });
			this.checkBoxGenerate.CheckedChanged += new EventHandler(this.ControlChanged);
			// The name reaches the node only when the box loses focus after validation, not on
			// each keystroke.
			this.textBoxMethodName.Validated += new EventHandler(this.ControlChanged);
			this.comboBoxResult.SelectedIndexChanged += new EventHandler(this.ControlChanged);
		}

		public void CreateControls(ProcedureNode procedureNode)
		{
			// Cleared first: setting the check box and combo below raises ControlChanged, and with
			// no node it returns early instead of writing into the previously shown node.
			this.procedureNode = null;
			this.labelName.Text = procedureNode.Name;
			this.checkBoxGenerate.Checked = procedureNode.Generate;
			this.textBoxMethodName.Text = procedureNode.MethodName;
			// Binding the list lets the combo offer only the node's valid results before the
			// current result is selected.
			this.comboBoxResult.DataSource = procedureNode.ValidResults;
			this.comboBoxResult.SelectedItem = procedureNode.Result;
			// Assigned only after the controls hold this node's values, so edits from here on go
			// to this node.
			this.procedureNode = procedureNode;
			this.textBoxCode.Text = procedureNode.GetCode();
		}

		private void ControlChanged(object sender, EventArgs e)
		{
			// Ignores events raised while CreateControls is loading.
			if (this.procedureNode == null)
				return;
			this.procedureNode.Generate = this.checkBoxGenerate.Checked;
			// The node keeps its old name when the new one is blank or clashes.
			this.procedureNode.MethodName = this.textBoxMethodName.Text;
			// Reading the name back shows the value the node kept.
			this.textBoxMethodName.Text = this.procedureNode.MethodName;
			// SelectedItem is null when there are no valid results, and the node's result is then
			// left unchanged.
			if (this.comboBoxResult.SelectedItem != null)
				this.procedureNode.Result = this.comboBoxResult.SelectedItem.ToString();
			// The code is rebuilt after all three values are stored, so it reflects them together.
			this.textBoxCode.Text = this.procedureNode.GetCode();
		}
	}
}
