/*
 * A dialog where the user ticks, per project, which validators run, then runs them, lists their
 * messages and applies fixes for the failing ones. initialize builds the tree from the
 * controller's target items, tagging each project node with its TargetItem and each validator node
 * with its Type. The Check handler writes the ticks back onto those items before calling check(),
 * and both Check and Fix rebuild the message list from the items afterwards. Fix is enabled only
 * after a check() call that returned false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.Helper;
using Telerik.OpenAccess.Sdk.Design.Images;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
	/// <summary>
	/// The check settings dialog: the projects with the validators that apply to them (ticked
	/// ones run), Check lists what each validator reports, Fix applies the fixes that
	/// Telerik.OpenAccess can make and lists the outcome.
	/// </summary>
	public class CheckSettingForm : Form
	{
		private readonly SettingsControllerBase controller;
		private readonly ExtendedHelpProvider helpProvider;
		private TreeView targetTree;
		private ListView messageList;
		private Button checkButton;
		private Button fixButton;
		private Button helpButton;
		private Button closeButton;

		public CheckSettingForm(SettingsControllerBase controller, IHelp vsHelp)
		{
			this.controller = controller;
			this.InitializeComponent();
			this.helpProvider = new ExtendedHelpProvider(this, vsHelp);
			HelpHelper.GetHelpInfo(this.helpProvider);
		}

		/// <summary>
		/// Fills the tree from the controller's target items; the message list starts empty.
		/// </summary>
		public void initialize()
		{
			this.targetTree.Nodes.Clear();
			this.messageList.Items.Clear();
			this.fixButton.Enabled = false;
			foreach (TargetItem item in this.controller.getProjectTargetItemList())
			{
				TreeNode projectNode = new TreeNode(item.Name);
				projectNode.Tag = item;
				projectNode.Checked = item.Checked;
				foreach (Type type in item.SupportedValidatorTypes)
				{
					ValidatorTreeNode node = new ValidatorTreeNode();
					// A validator is created here only to read its Name, so every supported type
					// needs a public parameterless constructor; otherwise Activator.CreateInstance
					// throws and the tree stops filling partway.
					node.Text = ((Validator)Activator.CreateInstance(type)).Name;
					node.Tag = type;
					node.Enabled = true;
					node.Checked = item.ValidatorTypeList.Contains(type);
					projectNode.Nodes.Add(node);
				}
				this.targetTree.Nodes.Add(projectNode);
			}
			this.targetTree.ExpandAll();
		}

		/// <summary>
		/// Copies the tree's ticks onto the TargetItems the controller handed out, which is how
		/// check() sees the current selection; it relies on the Tags set by initialize, and the
		/// casts fail on nodes built any other way.
		/// </summary>
		private void ApplySelection()
		{
			foreach (TreeNode projectNode in this.targetTree.Nodes)
			{
				TargetItem item = (TargetItem)projectNode.Tag;
				item.Checked = projectNode.Checked;
				foreach (TreeNode node in projectNode.Nodes)
				{
					if (node.Checked)
						item.Add((Type)node.Tag);
					else
						item.Remove((Type)node.Tag);
				}
			}
		}

		private void ShowMessages()
		{
			this.messageList.Items.Clear();
			foreach (TargetItem item in this.controller.getProjectTargetItemList())
			{
				foreach (KeyValuePair<Validator, IList<LogMessage>> entry in item.ValidatorWithLogMessageMap)
				{
					foreach (LogMessage message in entry.Value)
					{
						// The cell order must match the columns added in InitializeComponent:
						// severity, target, check name, description, fix provider.
						ListViewItem row = new ListViewItem(new string[] { message.Severity.ToString(), message.TargetName, message.MessageName, message.Description, message.FixProvider });
						row.ForeColor = message.MessageColor;
						this.messageList.Items.Add(row);
					}
				}
			}
		}

		private void checkButton_Click(object sender, EventArgs e)
		{
			Cursor old = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			this.ApplySelection();
			// check() is false when a problem can be fixed by Telerik.OpenAccess.
			this.fixButton.Enabled = !this.controller.check();
			this.ShowMessages();
			Cursor.Current = old;
		}

		private void fixButton_Click(object sender, EventArgs e)
		{
			Cursor old = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			foreach (TargetItem item in this.controller.getProjectTargetItemList())
			{
				foreach (Validator validator in item.ValidatorList)
				{
					// Marks for fixing only the validators whose last check was Invalid and clears
					// the flag on all others, so fix() acts on the failures of the latest check.
					validator.SelectedForFix = validator.CheckStatus == CheckStatus.Invalid;
				}
			}
			this.controller.fix();
			// Disabled afterwards, so a further fix needs a new Check first.
			this.fixButton.Enabled = false;
			this.ShowMessages();
			Cursor.Current = old;
		}

		private void helpButton_Click(object sender, EventArgs e)
		{
			this.helpProvider.DisplayTopicFromF1Keyword();
		}

		private void InitializeComponent()
		{
			this.targetTree = new TreeView();
			this.messageList = new ListView();
			this.checkButton = new Button();
			this.fixButton = new Button();
			this.helpButton = new Button();
			this.closeButton = new Button();
			this.SuspendLayout();
			this.targetTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.targetTree.CheckBoxes = true;
			this.targetTree.Location = new Point(8, 8);
			this.targetTree.Size = new Size(220, 360);
			this.messageList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.messageList.Columns.Add("Severity", 70);
			this.messageList.Columns.Add("Target", 100);
			this.messageList.Columns.Add("Check", 140);
			this.messageList.Columns.Add("Description", 260);
			this.messageList.Columns.Add("Fix", 90);
			this.messageList.FullRowSelect = true;
			this.messageList.Location = new Point(236, 8);
			this.messageList.Size = new Size(540, 360);
			this.messageList.View = View.Details;
			this.checkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.checkButton.Location = new Point(8, 378);
			this.checkButton.Text = "&Check";
			this.checkButton.Click += new EventHandler(this.checkButton_Click);
			this.fixButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.fixButton.Location = new Point(89, 378);
			this.fixButton.Text = "&Fix";
			this.fixButton.Click += new EventHandler(this.fixButton_Click);
			this.helpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.helpButton.Location = new Point(620, 378);
			this.helpButton.Text = "&Help";
			this.helpButton.Click += new EventHandler(this.helpButton_Click);
			this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(701, 378);
			this.closeButton.Text = "Close";
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(784, 410);
			this.Controls.Add(this.targetTree);
			this.Controls.Add(this.messageList);
			this.Controls.Add(this.checkButton);
			this.Controls.Add(this.fixButton);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.closeButton);
			this.Icon = ProductImages.Icon;
			this.Name = "CheckSettingForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Check Settings";
			this.ResumeLayout(false);
		}
	}
}
