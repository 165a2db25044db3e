/*
 * Shows an exception in a small dialog. The constructor builds the controls, loads a warning
 * bitmap from the assembly's embedded resources and writes the exception type and message into the
 * top text box. It also assembles a longer report of the message, throwing method, stack trace and
 * type, plus the inner exception when there is one. That report goes into a hidden rich text box,
 * and ProcessStrings and FormatText make each section label bold. The Details button toggles that
 * box together with the form height and border style. Any failure while filling the dialog is
 * swallowed, so the form still opens with whatever had been set.
 */
namespace Telerik.OpenAccess.Sdk.Design.Exceptions
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Telerik.OpenAccess.Sdk.Design.Images;


	/// <summary>
	///    Summary  The ExceptionForm class is dedicated to generating an exception dialog.
	/// </summary>
	public class ExceptionForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.TextBox txtError;
		private System.Windows.Forms.Button btnDetails;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.RichTextBox txtDetails;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		// building the exception box UI from scratch..
		private void InitializeComponent()
		{
			this.txtError = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnDetails = new System.Windows.Forms.Button();
			this.txtDetails = new System.Windows.Forms.RichTextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// txtError
			// 
			this.txtError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtError.BackColor = System.Drawing.SystemColors.ControlLight;
			this.txtError.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtError.Location = new System.Drawing.Point(68, 24);
			this.txtError.Multiline = true;
			this.txtError.Name = "txtError";
			this.txtError.ReadOnly = true;
			this.txtError.Size = new System.Drawing.Size(288, 32);
			this.txtError.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(206, 72);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(12, 24);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// btnDetails
			// 
			this.btnDetails.BackColor = System.Drawing.SystemColors.ControlLight;
			this.btnDetails.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.btnDetails.Location = new System.Drawing.Point(99, 72);
			this.btnDetails.Name = "btnDetails";
			this.btnDetails.Size = new System.Drawing.Size(77, 23);
			this.btnDetails.TabIndex = 2;
			this.btnDetails.Text = " Details >>";
			this.btnDetails.UseVisualStyleBackColor = false;
			this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
			// 
			// txtDetails
			// 
			this.txtDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDetails.AutoSize = true;
			this.txtDetails.BackColor = System.Drawing.SystemColors.Window;
			this.txtDetails.Location = new System.Drawing.Point(8, 104);
			this.txtDetails.Name = "txtDetails";
			this.txtDetails.Size = new System.Drawing.Size(352, 0);
			this.txtDetails.TabIndex = 4;
			this.txtDetails.Text = "";
			this.txtDetails.Visible = false;
			// 
			// ExceptionForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ClientSize = new System.Drawing.Size(368, 114);
			this.Controls.Add(this.txtDetails);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnDetails);
			this.Controls.Add(this.txtError);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(374, 142);
			this.Name = "ExceptionForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Constructor for custom Form object for exception handling
		/// </summary> 
		/// <param name="ex">
		/// Exception object is passed for proper formatted messages
		/// </param>

		public ExceptionForm(Exception ex)
		{
			// Must run before the try block, which writes to the controls that this call creates.
			InitializeComponent();

			this.Icon = ProductImages.Icon;

			try
			{
				// 150 is the collapsed height: btnDetails_Click adds 100 when expanding and
				// restores 150 when collapsing.
				this.Height = 150;
				txtDetails.Visible = false;

				System.IO.Stream resourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Telerik.OpenAccess.Sdk.Design.Exceptions.Warning.bmp");

				// A missing resource leaves the picture box empty instead of failing.
				if (resourceStream != null)
				{
					Bitmap boxImage = new Bitmap(resourceStream);
					boxImage.MakeTransparent();
					pictureBox1.Image = (Image) boxImage;
					pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
				}

				string strNewLine = System.Environment.NewLine;

				
				this.Text = " Telerik AD Telerik.OpenAccess ";

				txtError.Text = ex.GetType().FullName + " occurred." + strNewLine +
					ex.Message;
        
				string strMoreDetails = null;
        
				string exMsg = "Exception:  ";
				string exMethod = "Generated by the method: ";
				string exTrace = "Stack Trace: ";
				string exType = "Exception Type: ";
				string exInner = null;
        
				strMoreDetails = exMsg + ex.Message +
					strNewLine + strNewLine +
					exMethod + ex.TargetSite +
					strNewLine + strNewLine +
					exTrace + ex.StackTrace + 
					strNewLine + strNewLine +
					exType + ex.GetType().FullName;
        
				// Only the inner exception's type name and stack trace are added, not its message,
				// and they are joined without any separator.
				if (ex.InnerException != null)
				{
					exInner = "InnerException:  ";
					strMoreDetails = strMoreDetails +
						strNewLine + strNewLine +
						exInner + ex.InnerException.GetType().FullName +
						ex.InnerException.StackTrace;
				}

				ProcessStrings(strMoreDetails, exMsg, exMethod, exTrace, exType, exInner);
			}
			catch(Exception)
			{
			}
		}



		/// <summary>
		/// The text is set before any formatting because FormatText searches the box's own text for
		/// each label. exInner is null when there is no inner exception, so that label is skipped.
		/// </summary>
		internal void ProcessStrings(string strMoreDetails, string exMsg, 
            string exMethod, string exTrace, string exType, string exInner)
		{
			
			txtDetails.SelectionAlignment = HorizontalAlignment.Left;

			txtDetails.Text = strMoreDetails;

			FormatText(strMoreDetails, exMsg);
			FormatText(strMoreDetails, exMethod);
			FormatText(strMoreDetails, exTrace);
			FormatText(strMoreDetails, exType);
			if (exInner != null)
			{
				FormatText(strMoreDetails, exInner);
			}
		}

		internal void FormatText(string strMoreDetails, string exMsg)
		{
			string tmpStr = exMsg;
      
			// Find returns the first occurrence, so a label that also appears inside the message
			// text is located there instead.
			int TextStart = txtDetails.Find(tmpStr);

			txtDetails.SelectionStart = TextStart;

			txtDetails.SelectionFont = new Font("Verdana", 8, FontStyle.Bold);
		}

		private void btnDetails_Click(object sender, System.EventArgs e)
		{
			// The button text doubles as the expanded or collapsed state. These literals must
			// therefore match the text set in InitializeComponent and in the else branch,
			// including the leading space.
			if (btnDetails.Text == " Details >>")
			{
				//Resize the height
				txtDetails.Visible = true;

				btnDetails.Text = "Details <<";

				this.Height += 100;

				this.FormBorderStyle = FormBorderStyle.Sizable;
			}
			else
			{
				//Resize the height
				btnDetails.Text = " Details >>";
				
				this.Height = 150;

				txtDetails.Visible = false;

				this.FormBorderStyle = FormBorderStyle.FixedDialog;
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
