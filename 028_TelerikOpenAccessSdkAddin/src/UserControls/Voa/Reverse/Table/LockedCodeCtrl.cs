/*
 * Shows the generated code for a class tree node in a read-only text box. When the node reports
 * errors, it colours the locked-code block red. The code is only produced for nodes with action
 * code 1. Exceptions are written into the same box in red.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
	internal class LockedCodeCtrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RichTextBox richTextBoxCode;
		private System.ComponentModel.Container components;

		public LockedCodeCtrl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.richTextBoxCode = new System.Windows.Forms.RichTextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Controls.Add(this.richTextBoxCode);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(328, 296);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Locked code";
			// 
			// richTextBoxCode
			// 
			this.richTextBoxCode.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.richTextBoxCode.Location = new System.Drawing.Point(8, 16);
			this.richTextBoxCode.Name = "richTextBoxCode";
			this.richTextBoxCode.ReadOnly = true;
			this.richTextBoxCode.Size = new System.Drawing.Size(312, 272);
			this.richTextBoxCode.TabIndex = 0;
			this.richTextBoxCode.Text = "";
			// 
			// LockedCodeCtrl
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "LockedCodeCtrl";
			this.Size = new System.Drawing.Size(328, 296);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion


		/// <summary>
		/// Rebuilding simply regenerates the class code for the given node.
		/// </summary>
		public void CreateControls(TreeLevel2 treeLevel2,ReverseProperties properties)
		{
			SetClassCode(treeLevel2,properties);
		}

		private void SetClassCode(TreeLevel2 treeLevel2, ReverseProperties properties)
		{
			this.richTextBoxCode.Clear();
			this.richTextBoxCode.SelectionColor = Color.Black;
			
			// For any other action the box is left empty.
			if (treeLevel2.getAction() != 1) return;
			

			try 
			{
				GenClass genClass = treeLevel2.getGenClass();
				this.richTextBoxCode.Text = Helper.GetClassCode(genClass, ReverseMainCtrl.PrintMeta,properties);
				if (treeLevel2.HasErrors())
				{
					// The marker begins with the language's comment sign, "'" for "vb" and "//"
					// otherwise.
					string commentStart = properties.Lang == "vb"?"'":"//"; 
					string startOfLockedCode = commentStart + "***Telerik.OpenAccess - Reverse";
					int i = richTextBoxCode.Text.IndexOf(startOfLockedCode);
					// If the marker is missing, highlighting starts at the first character.
					if (i < 0) {i = 0;}
					// The number of newlines before the marker gives its zero-based line index.
					int line = this.richTextBoxCode.Text.Substring(0, i).Split('\n').Length - 1; // get starting line from char
					string[] lines = this.richTextBoxCode.Lines;
					int count = 0;
					IList errors = (IList) treeLevel2.GetErrors();
					for (int j = line; j < line + errors.Count + 1 && j < lines.Length; j++)
					{
						count = count + lines[j].Length + 1;
					}
                    
				
					this.richTextBoxCode.Select(i,count);
					this.richTextBoxCode.SelectionColor = Color.Red;
				}
			}
			catch (Exception e) 
			{
				// An AddinException also shows its suggested fix on the next line.
				string text = e.Message;
				if (e is AddinException)
				{
					text = e.Message + "\n" + ((AddinException)e).SuggestedFix;
				}
				this.richTextBoxCode.SelectionColor = Color.Red;
				this.richTextBoxCode.SelectedText = text;
			}
			// Collapsing the selection and restoring black keeps the red from carrying over to
			// later insertions.
			this.richTextBoxCode.SelectionLength = 0;
			this.richTextBoxCode.SelectionColor = Color.Black;
		}
	}
}
