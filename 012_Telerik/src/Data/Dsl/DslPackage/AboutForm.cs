using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
	/// <summary>
	/// Empty form: it sets only a title and font-based scaling, and adds no controls.
	/// </summary>
	public class AboutForm : Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes a new about form.
		/// </summary>
		public AboutForm()
		{
			this.InitializeComponent();
		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Cleans up all resources that are being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed, otherwise false.</param>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only on explicit disposal, not on the finalizer path.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        /// <summary>
        /// Initializes form controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "AboutForm";
        }
	}
}
