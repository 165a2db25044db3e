using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using Telerik.OpenAccess.Sdk.Design.Helper;


namespace InsideVSNet.WizardLibrary
{
	/// <summary>
	/// wizardResultCancel is the starting value; wizardResultBackOut is set only when the expert
	/// shortcut closes the wizard.
	/// </summary>
	public enum WizardResult{wizardResultSuccess, wizardResultFailure, wizardResultFailureWarn, wizardResultCancel, wizardResultBackOut}
	
	/// <summary>
	/// Base form for a paged wizard. Subclasses add pages through AddPage and decide the navigation
	/// order. Every page must be a Control that implements IWizardPage, because the navigation code
	/// casts between the two.
	/// </summary>
	public abstract class WizardLibrary : Form
	{
		private System.ComponentModel.IContainer components;
		public					System.Collections.Specialized.ListDictionary customData;
        private                 System.Windows.Forms.Panel panel1;
        private                 System.Windows.Forms.Label captionLabel;
        private                 System.Windows.Forms.Label descriptionLabel;
		private System.Windows.Forms.ToolTip toolTip1;
		public System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button backButton;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Button finishButton;
        private System.Windows.Forms.Button cancelButton;
		string wizardTitle;

        protected IWizardPage currentPage;
        protected ArrayList _wizardPages;
        protected WizardResult wizardResult;
        private System.Windows.Forms.Panel hostPanel;

        IHelp vsHelp;

        // The host, the project items and the item name the wizard was started for (context
        // parameters 2 and 4 of an add-item wizard); the pages add their items there.
        public EnvDTE._DTE application;
        public EnvDTE.ProjectItems projectItems;
        public string newItemName;

		// Interface method must be overridden
		public abstract void AddPages(object applicationObject);
		/// <summary>
		/// The returned index is used directly to index _wizardPages, so it must lie between the
		/// current index and Count - 1.
		/// </summary>
		public abstract int GetNextPageIndex(int index);
		public abstract int GetPrevPageIndex(int index);

        // Interface method must be overridden
        public abstract void InitializeWizard(object Application, 
								ref object[] ContextParams, ref object[] CustomParams);

        public WizardLibrary(Image topImage)
		{
			InitializeComponent ();

			descriptionLabel.ForeColor = Color.White;
			captionLabel.ForeColor = Color.White;
			
			helpProvider1 = new ExtendedHelpProvider(this);
			this.HelpRequested += new HelpEventHandler(WizardLibrary_HelpRequested);

			this.SuspendLayout();
			// With ImageLayout.None the top image is drawn once at its own size, not tiled or
			// stretched.
			panel1.BackgroundImageLayout = ImageLayout.None;
			this.ResumeLayout(false);

			panel1.BackgroundImage = topImage;
			
			_wizardPages = new ArrayList ();

			customData = new ListDictionary ();

			// Cancel is the default, so closing the dialog without Finish or the expert button
			// reports a cancel.
			wizardResult = WizardResult.wizardResultCancel;
			
		}
		
		
        #region used to contain additional information about the Wizard.
        public WizardLibrary(Image topImage, IHelp vsHelp) : this(topImage)
		{
            this.vsHelp = vsHelp;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardLibrary));
			this.nextButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.finishButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.captionLabel = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.hostPanel = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// nextButton
			// 
			this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.nextButton.Location = new System.Drawing.Point(331, 375);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(75, 23);
			this.nextButton.TabIndex = 3;
			this.nextButton.Text = "&Next >";
			this.toolTip1.SetToolTip(this.nextButton, "Forward to next page");
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// backButton
			// 
			this.backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.backButton.Location = new System.Drawing.Point(250, 375);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(75, 23);
			this.backButton.TabIndex = 2;
			this.backButton.Text = "< &Back";
			this.toolTip1.SetToolTip(this.backButton, "Back to previous page");
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// helpButton
			// 
			this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.helpButton.Location = new System.Drawing.Point(12, 375);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(75, 23);
			this.helpButton.TabIndex = 0;
			this.helpButton.Text = "&Help";
			this.toolTip1.SetToolTip(this.helpButton, "Show help");
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// finishButton
			// 
			this.finishButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.finishButton.Location = new System.Drawing.Point(412, 375);
			this.finishButton.Name = "finishButton";
			this.finishButton.Size = new System.Drawing.Size(75, 23);
			this.finishButton.TabIndex = 4;
			this.finishButton.Text = "&Finish";
			this.toolTip1.SetToolTip(this.finishButton, "Complete the changes");
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(493, 375);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "&Cancel";
			this.toolTip1.SetToolTip(this.cancelButton, "Cancel the changes");
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.descriptionLabel);
			this.panel1.Controls.Add(this.captionLabel);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(583, 72);
			this.panel1.TabIndex = 7;
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
			this.descriptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.descriptionLabel.ForeColor = System.Drawing.Color.Black;
			this.descriptionLabel.Location = new System.Drawing.Point(104, 24);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new System.Drawing.Size(384, 24);
			this.descriptionLabel.TabIndex = 0;
			this.descriptionLabel.Text = "label1";
			this.descriptionLabel.Visible = false;
			// 
			// captionLabel
			// 
			this.captionLabel.BackColor = System.Drawing.Color.Transparent;
			this.captionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.captionLabel.ForeColor = System.Drawing.Color.Black;
			this.captionLabel.Location = new System.Drawing.Point(88, 8);
			this.captionLabel.Name = "captionLabel";
			this.captionLabel.Size = new System.Drawing.Size(400, 16);
			this.captionLabel.TabIndex = 1;
			this.captionLabel.Text = "label1";
			this.captionLabel.Visible = false;
			// 
			// hostPanel
			// 
			this.hostPanel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right));
			this.hostPanel.BackColor = System.Drawing.Color.Transparent;
			this.hostPanel.Location = new System.Drawing.Point(22, 93);
			this.hostPanel.Name = "hostPanel";
			this.hostPanel.Size = new System.Drawing.Size(492, 256);
			this.hostPanel.TabIndex = 6;
			// 
			// WizardLibrary
			// 
			this.AcceptButton = this.nextButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(580, 410);
			this.ControlBox = false;
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.finishButton);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.hostPanel);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardLibrary";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "WizardLibrary";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		public Telerik.OpenAccess.Sdk.Design.Helper.IHelp VSHelp
		{
			set
			{
				this.vsHelp = value;
			}
			get
			{
				return this.vsHelp;
			}
		}


		public string Title
		{
			set
			{
				this.Text = value;
				wizardTitle = value;
			}
		}



		/// <summary>
		/// The page is hidden and sized to fill hostPanel. Initialize runs here, so it always comes
		/// before the page's first PageEntered call.
		/// </summary>
		internal virtual int AddPage (IWizardPage page)
		{
			Control pageControl = (Control) page;
			pageControl.Visible = false;
			pageControl.Parent = hostPanel;
			pageControl.Anchor = AnchorStyles.Top
								 |AnchorStyles.Bottom
								 |AnchorStyles.Left
								 |AnchorStyles.Right;
						
			pageControl.Top = 0;
			pageControl.Left = 0;
			pageControl.Width = hostPanel.Width;
			pageControl.Height = hostPanel.Height;

			// Warning: I rely here that Initialize() gets called before PageEntered() within the Phase 2 call sequence.
			// Reason is that the page might not have been properly initialized when PageEntered() is executed.
            page.Initialize (this);

			// Returns the page's position, which is the index the navigation methods use.
			return _wizardPages.Add(page);
		}


		/// <summary>
		/// InitializeWizard runs before AddPages. With no pages, no dialog is shown and retval
		/// stays wizardResultCancel.
		/// </summary>
		public void Execute (object Application, int hwndOwner, 
							 ref object[] ContextParams, ref object[] CustomParams, ref WizardResult retval)
		{
			application = Application as EnvDTE._DTE;
			projectItems = ContextParams != null && ContextParams.Length > 4 ? ContextParams[2] as EnvDTE.ProjectItems : null;
			newItemName = ContextParams != null && ContextParams.Length > 4 ? ContextParams[4] as string : null;
			// initialize the Wizard - the Wizard will collect all pages
			InitializeWizard (Application, ref ContextParams, ref CustomParams);

			// add pages - note the AddPages method is different for each Wizard
			AddPages (Application);
						
			try
			{
				if (_wizardPages.Count >0 )
				{
					if (_wizardPages.Count == 1)
					{
						//only one page available - turn off the next button
						this.nextButton.Enabled = false;
					}
					else
					{
						//more than 1 page  - turn off the finish button
						this.finishButton.Enabled = false;
					}
					// Back button is turned off on first entry
					backButton.Enabled = false;
					currentPage = (IWizardPage)_wizardPages[0];
					Control ctrl = (Control)_wizardPages[0];

					// we always call PageEntered() *before* the page shows
					// This means that the values must be available to show on page
					// entry, not lazy like on the OBT Wizards.
					currentPage.PageEntered();
					ctrl.Visible = true;
					captionLabel.Text= currentPage.HeadingLabel;
					// For example, with four pages the title reads "<title> (Page 1 of 4)".
					this.Text = wizardTitle + " (Page 1 of "+_wizardPages.Count.ToString()+")";
					descriptionLabel.Text = currentPage.DescriptionLabel;
					// ShowDialog blocks until Close, so retval below holds whatever result the
					// buttons set.
					ShowDialog(new WinWrapper (hwndOwner));
				}
			} 
			catch (System.Exception) 
			{
				throw;
			}
			retval = wizardResult;
		}


		/// <summary>
		/// Every page runs PerformWork1 before any page runs PerformWork2. If either phase throws,
		/// the error is shown, the result becomes Failure and the dialog closes.
		/// </summary>
		private void finishButton_Click(object sender, System.EventArgs e)
		{
			// verify the current page before leaving it
			bool bContinue = currentPage.VerifyNext ();
			
			if (!bContinue)
			{	
				//cannot continue - do not exit the wizard
				return; 
			}
			// leave the page now
			currentPage.PageLeaved();

			try
			{
				foreach	( IWizardPage page in _wizardPages)
				{
					page.PerformWork1(this);
				}
				foreach	( IWizardPage page in _wizardPages)
				{
					page.PerformWork2(this);
				}
				wizardResult = WizardResult.wizardResultSuccess;
				this.Close();
			}
			catch (System.Exception ex)
			{
				wizardResult = WizardResult.wizardResultFailure;
				MessageBox.Show(this, ex.Message, wizardTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Close();
			}
		}

		/// <summary>
		/// The current page is hidden and left before VerifyNext is asked. If verification fails,
		/// the same page is entered and shown again below.
		/// </summary>
		private void nextButton_Click(object sender, System.EventArgs e)
		{
			//Move forward - don't Perform the Work at this point.
			Control ctrl = (Control)currentPage;
			ctrl.Visible = false;

			// leave the page now
			currentPage.PageLeaved();

			// Look for the next page to show

			// Get the current page from the _wiardPages[] array
			// (A page which is left is still in the array.)
			int i = _wizardPages.IndexOf(currentPage);
			int currentPageIndex = _wizardPages.IndexOf(currentPage);

			if (currentPageIndex + 1 == _wizardPages.Count)
			{
				// this should never happen
				throw new Exception ("Error! No more pages, we should not be here.");
			}
			else
			{
				// check whether to allow to go forward...
				if (currentPage.VerifyNext ())
				{
					// Verified - we are allowed to go forward

					// now apply any skipping of pages defined by the user
					i = GetNextPageIndex (i);

					// are we at the last page?
					if (i + 1 == _wizardPages.Count)
					{
						// Once the target is the last page, Finish replaces Next.
						this.nextButton.Enabled = false;
						this.finishButton.Enabled = true;
					}
					// now that we moved ahead at least we are not on the first page
					backButton.Enabled = true;

					// return the control
					currentPage = (IWizardPage) _wizardPages[i];
				}
				else
				{
					// Not verified - remais on this page
					// and fix new index
					i = i - 1;
				}
				
			}
			
			// Now show the new page
			ctrl = (Control)currentPage;
			currentPage.PageEntered();
			ctrl.Visible = true;
			captionLabel.Text = currentPage.HeadingLabel;
			descriptionLabel.Text = currentPage.DescriptionLabel;
			this.Text = wizardTitle +" (Page "+(i+1)+" of "+_wizardPages.Count.ToString()+")";
			
		}
        

		/// <summary>
		/// Pressing Back on the first page closes the dialog without changing wizardResult.
		/// </summary>
		private void backButton_Click(object sender, System.EventArgs e)
		{
			Control ctrl = (Control) currentPage;
			ctrl.Visible = false;

			// leave the current page
			currentPage.PageLeaved();

			// Get the current form from the _wiardPages[] array
			// (Forms can be removed!)
			int pageIndex = _wizardPages.IndexOf (currentPage);
			
			// if on first exit!
			if (pageIndex == 0)
			{
				this.Close();
			}
			else
			{
				pageIndex = GetPrevPageIndex (pageIndex);
			
				currentPage = (IWizardPage) _wizardPages[pageIndex];

				nextButton.Enabled = true;
				finishButton.Enabled = false;

				// First page?
				if (pageIndex == 0)
				{
					backButton.Enabled = false;
				}
			}

			// Now show the new page
			ctrl = (Control) currentPage;
			currentPage.PageEntered();
			ctrl.Visible = true;
			captionLabel.Text= currentPage.HeadingLabel;
			descriptionLabel.Text = currentPage.DescriptionLabel;
			this.Text = wizardTitle +" (Page "+(pageIndex+1)+" of "+_wizardPages.Count.ToString()+")";
		}

		/// <summary>
		/// The help provider is pointed at the current page before the topic is looked up. The
		/// current page must therefore be a UserControl.
		/// </summary>
		private void helpButton_Click(object sender, System.EventArgs e)
		{
			UserControl wizardPage = (UserControl) currentPage;
			ExtendedHelpProvider exHelpProvider = (ExtendedHelpProvider)helpProvider1;

			exHelpProvider.Parent = wizardPage;

			exHelpProvider.Help = this.VSHelp;

			HelpHelper.GetHelpInfo (exHelpProvider);
			exHelpProvider.DisplayTopicFromURL();
		}


        /// <summary>
        /// This is the F1 path. It looks up help by keyword, while the Help button looks it up by
        /// URL.
        /// </summary>
        public void WizardLibrary_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            UserControl wizardPage = (UserControl) currentPage;
            ExtendedHelpProvider exHelpProvider = (ExtendedHelpProvider) helpProvider1;		
            
            exHelpProvider.Parent = wizardPage;

            exHelpProvider.Help = this.VSHelp;

            HelpHelper.GetHelpInfo (exHelpProvider);
            exHelpProvider.DisplayTopicFromF1Keyword();
        }

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			wizardResult = WizardResult.wizardResultCancel;

			this.Close();
		}


		/// <summary>
		/// With a null relativePage, offset is an absolute index. Otherwise it is relative to that
		/// page: a page at index 2 with offset -1 gives index 1. An index outside 0..Count-1
		/// throws.
		/// </summary>
		internal IWizardPage getPage (IWizardPage relativePage, int offset)
		{
			int newOffset = offset;

			if (relativePage != null)
			{
				int pageIndex = _wizardPages.IndexOf (relativePage);
				newOffset = pageIndex + offset;
			}

			if (newOffset < 0 || newOffset >= _wizardPages.Count)
			{
				throw new Exception ("Error! No page.");
			}
			
			return (IWizardPage) _wizardPages[newOffset];
		}

		/// <summary>
		/// Wraps the owner window handle passed to Execute so ShowDialog can use it as the parent.
		/// </summary>
		private class WinWrapper : IWin32Window
		{
			private int _handle;

			public WinWrapper (int handle)
			{
				_handle = handle;
			}

			public IntPtr Handle
			{
				get
				{
					return new IntPtr (_handle);
				}
			}
		}

	}
}
