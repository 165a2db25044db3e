/*
 * Shows a class node's mapping errors read-only in a modal-style dialog with an OK button.
 */
using System;
using System.Windows.Forms;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using Telerik.OpenAccess.Sdk.Design.Images;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse
{
	/// <summary>
	/// Lists the mapping errors of one class row of the class view, one error a line.
	/// </summary>
	internal class MappingErrorForm : System.Windows.Forms.Form
	{
		private TextBox textBoxErrors;
		private Button buttonOk;

		public MappingErrorForm(TreeLevel2 classNode)
		{
			this.textBoxErrors = new TextBox();
			this.buttonOk = new Button();
			this.textBoxErrors.Multiline = true;
			this.textBoxErrors.ReadOnly = true;
			this.textBoxErrors.ScrollBars = ScrollBars.Both;
			this.textBoxErrors.Dock = DockStyle.Fill;
			// The strings are copied into an array because Lines takes a string array.
			this.textBoxErrors.Lines = new System.Collections.Generic.List<string>(classNode.GetErrorStrings()).ToArray();
			this.buttonOk.Text = "OK";
			this.buttonOk.Dock = DockStyle.Bottom;
			// OK closes a dialog shown with ShowDialog and returns OK, and AcceptButton makes
			// Enter do the same.
			this.buttonOk.DialogResult = DialogResult.OK;
			this.Controls.Add(this.textBoxErrors);
			this.Controls.Add(this.buttonOk);
			this.AcceptButton = this.buttonOk;
			this.Icon = ProductImages.Icon;
			// The title is the node's own text.
			this.Text = classNode.ToString();
			this.StartPosition = FormStartPosition.CenterParent;
		}
	}
}
