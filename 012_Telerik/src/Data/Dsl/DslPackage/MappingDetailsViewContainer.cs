/*
 * A tool window control that switches between three mapping editor pages through a vertical
 * toolbar. RegisterDetailsPages creates one controller per page, links each one to its toolbar
 * button, and adds each view hidden to the contents panel. ActivatePageView hides every view and
 * then docks and shows the chosen one. A null-text label stands in when no page or no class data
 * is active. Two fields hold the shared state: editorControl, the active controller, and
 * tempClassDetails, the loaded class entry. LoadData stores the entry and activates the current
 * page. UpdateToolbarAndTitle enables the buttons, checks one and sets the window title only while
 * an entry is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Telerik.Data.Dsl;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// This is a host for MetaModel model mapping details editor controls
    /// </summary>
    internal class MappingDetailsViewContainer : UserControl, IDisposable
    {
        #region Private members

        /// <summary>
        /// The active page controller; it is set by LoadData or a toolbar click and cleared by
        /// ActivatePageView(null).
        /// </summary>
        private IDetailsPageController editorControl;
        /// <summary>
        /// The hosting tool window; its title is updated only when it is a
        /// ModelMappingDetailsToolWindow.
        /// </summary>
        private readonly ToolWindow hostWindow;
        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Panel contentsPanel;
        private System.Windows.Forms.ImageList imageList;
        internal System.Windows.Forms.ToolStripButton tableMappingsButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStrip detailsToolStrip;
        private System.Windows.Forms.ToolStripButton inheritanceMappingsButton;
        private System.Windows.Forms.ToolStripButton cudMappingsButton;
        private Label nullText;
        /// <summary>
        /// Controllers in toolbar order: index 0 is table, 1 is inheritance and 2 is CUD mappings,
        /// and the click handlers and ActivateDefaultClassPageView index into this list by
        /// position.
        /// </summary>
        private List<IDetailsPageController> pagesControllers;
        /// <summary>
        /// The class entry being shown; while it is non-null the toolbar buttons are enabled and a
        /// title naming the class is set.
        /// </summary>
        private MetaClassMappingDetailsEntry tempClassDetails;
		private IValidationResultView validationResultView;

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because the image list, buttons and contents panel
        /// used below are created there.
        /// </summary>
        public MappingDetailsViewContainer(ToolWindow toolWindow, UserControl mainControl)
        {
            this.hostWindow = toolWindow;
            this.InitializeComponent();

            #region Initialize the editor pages

            // load toolbar button images from the single strip image
            Image toolbarstrip = ImageHelper.GetImage(DslPackageResourceManager.Default.GetObject("MappingDetailsEditorToolbarImages"));
            // The images come from this strip in order, and SetupToolStripIcons later picks them
            // by index.
            this.imageList.Images.AddStrip(toolbarstrip);

            this.RegisterDetailsPages();

            #endregion

            // RegisterDetailsPages left the null text visible, and this call hides it again, so
            // after construction neither the text nor any page shows until LoadData, Clear or
            // ActivatePageView runs.
            this.SetContainerVisuals();

            // No class entry exists yet, so this only disables and unchecks the three buttons.
            this.UpdateToolbarAndTitle();
        }

        #region Dispose method

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();

                // Page views are disposed here only when disposing is true and the component
                // container exists.
                foreach (IDetailsPageController pageController in this.pagesControllers)
                {
                    pageController.View.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component initialization code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.detailsToolStrip = new System.Windows.Forms.ToolStrip();
            this.tableMappingsButton = new System.Windows.Forms.ToolStripButton();
            this.inheritanceMappingsButton = new System.Windows.Forms.ToolStripButton();
            this.cudMappingsButton = new System.Windows.Forms.ToolStripButton();
            this.contentsPanel = new System.Windows.Forms.Panel();
            this.nullText = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.detailsToolStrip.SuspendLayout();
            this.contentsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.detailsToolStrip, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.contentsPanel, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(485, 205);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // detailsToolStrip
            // 
            this.detailsToolStrip.AccessibleName = "Mapping Details Toolbar";
            this.detailsToolStrip.CanOverflow = false;
            this.detailsToolStrip.Dock = System.Windows.Forms.DockStyle.Left;
            this.detailsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.detailsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tableMappingsButton,
            this.inheritanceMappingsButton,
            this.cudMappingsButton});
            this.detailsToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.detailsToolStrip.Location = new System.Drawing.Point(0, 0);
            this.detailsToolStrip.Name = "detailsToolStrip";
            this.detailsToolStrip.Padding = new System.Windows.Forms.Padding(0);
            this.detailsToolStrip.Size = new System.Drawing.Size(31, 205);
            this.detailsToolStrip.TabIndex = 1;
            this.detailsToolStrip.TabStop = true;
            // 
            // tableMappingsButton
            // 
            this.tableMappingsButton.AutoSize = false;
            this.tableMappingsButton.CheckOnClick = true;
            this.tableMappingsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tableMappingsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tableMappingsButton.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tableMappingsButton.Name = "tableMappingsButton";
            this.tableMappingsButton.Size = new System.Drawing.Size(25, 25);
            this.tableMappingsButton.Text = "Table Mappings";
            this.tableMappingsButton.Click += new System.EventHandler(this.tableMappingsButton_Click);
            // 
            // inheritanceMappingsButton
            // 
            this.inheritanceMappingsButton.AutoSize = false;
            this.inheritanceMappingsButton.CheckOnClick = true;
            this.inheritanceMappingsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.inheritanceMappingsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.inheritanceMappingsButton.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.inheritanceMappingsButton.Name = "inheritanceMappingsButton";
            this.inheritanceMappingsButton.Size = new System.Drawing.Size(25, 25);
            this.inheritanceMappingsButton.Text = "Inheritance Mappings";
            this.inheritanceMappingsButton.Click += new System.EventHandler(this.inheritanceMappingsButton_Click);
            // 
            // cudMappingsButton
            // 
            this.cudMappingsButton.AutoSize = false;
            this.cudMappingsButton.CheckOnClick = true;
            this.cudMappingsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cudMappingsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cudMappingsButton.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.cudMappingsButton.Name = "cudMappingsButton";
            this.cudMappingsButton.Size = new System.Drawing.Size(25, 25);
            this.cudMappingsButton.Text = "CUD Mappings";
            this.cudMappingsButton.Click += new System.EventHandler(this.cudMappingsButton_Click);
            // 
            // contentsPanel
            // 
            this.contentsPanel.BackColor = System.Drawing.SystemColors.Window;
            this.contentsPanel.Controls.Add(this.nullText);
            this.contentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentsPanel.Location = new System.Drawing.Point(32, 1);
            this.contentsPanel.Margin = new System.Windows.Forms.Padding(1);
            this.contentsPanel.Name = "contentsPanel";
            this.contentsPanel.Padding = new System.Windows.Forms.Padding(5);
            this.contentsPanel.Size = new System.Drawing.Size(452, 203);
            this.contentsPanel.TabIndex = 0;
            // 
            // nullText
            // 
            this.nullText.BackColor = System.Drawing.Color.Transparent;
            this.nullText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nullText.ForeColor = System.Drawing.SystemColors.GrayText;
            this.nullText.Location = new System.Drawing.Point(5, 5);
            this.nullText.Name = "nullText";
            this.nullText.Size = new System.Drawing.Size(442, 193);
            this.nullText.TabIndex = 0;
            this.nullText.Text = "Select a MetaClass to view the mapping details";
            this.nullText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // MappingDetailsViewContainer
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MappingDetailsViewContainer";
            this.Size = new System.Drawing.Size(485, 205);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.detailsToolStrip.ResumeLayout(false);
            this.detailsToolStrip.PerformLayout();
            this.contentsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Class details initialization Methods

		/// <summary>
		/// Each controller receives this container and its own toolbar button; its view is added
		/// hidden so that only the page chosen later becomes visible.
		/// </summary>
		internal void RegisterDetailsPages() 
        {
            this.pagesControllers = new List<IDetailsPageController>();
            this.pagesControllers.Add(new TableMappingsPageController(this) { ToolStripButton = this.tableMappingsButton });
            this.pagesControllers.Add(new InheritanceMappingsPageController(this) { ToolStripButton = this.inheritanceMappingsButton });
            this.pagesControllers.Add(new CUDMappingsPageController(this) { ToolStripButton = this.cudMappingsButton });

            foreach (IDetailsPageController controller in this.pagesControllers)
            {
                DetailsPageBase editorControl = controller.View;
                editorControl.Visible = false;
                this.contentsPanel.Controls.Add(editorControl);
            }

            this.nullText.Visible = true;
        }

        internal void ActivateDefaultClassPageView()
        {
            // This always opens the table mappings page at index 0.
            this.ActivatePageView(this.pagesControllers[0]);
        }
        /// <summary>
        /// Activates a page (tab) on the mapping details window.
        /// </summary>
        internal void ActivatePageView(IDetailsPageController page)
        {
            // Passing null clears the active page and shows the null text.
            if (page == null)
            {
                this.editorControl = null;
                this.nullText.Visible = true;
                return;
            }

            // Hides the null text and every page view before the requested page is shown.
            this.nullText.Visible = false;
            foreach (IDetailsPageController controller in this.pagesControllers)
            {
                controller.View.Visible = false;
            }

            this.editorControl = page;
            this.SuspendLayout();
            // Fill docking takes over the view's layout inside contentsPanel; ResumeLayout(false)
            // then ends the suspension without forcing an immediate layout pass.
            this.editorControl.View.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
            this.editorControl.View.Dock = DockStyle.Fill;
            this.editorControl.View.Visible = true;
            this.ResumeLayout(false);

            // Activate runs only after the view is visible and every other view is hidden.
            this.editorControl.Activate();
        }

        /// <summary>
        /// Activates a given page with specified class mapping details
        /// </summary>
        internal void LoadData(MetaClassMappingDetailsEntry tempDetails)
        {
            // The entry is stored before ProccessData, so UpdateToolbarAndTitle finds it non-null
            // and enables the buttons.
            this.tempClassDetails = tempDetails;

            // A page chosen earlier stays active across loads; only the first load falls back to
            // the table mappings page.
            if (this.editorControl == null)
            {
                this.editorControl = this.pagesControllers[0];
            }

            this.ProccessData();
        }

        /// <summary>
        /// Loads the ToolStrip buttons state and sets the Window and Tool title.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        private void ProccessData()
        {
            this.ActivatePageView(this.editorControl);
            this.UpdateToolbarAndTitle();
        }

        #endregion

        #region Presentation logic methods

        #region Toolwindow appearance
        /// <summary>
        /// Sets all the container visual properties.
        /// </summary>
        protected virtual void SetContainerVisuals()
        {
            // On construction this hides the null text again after RegisterDetailsPages showed it.
            this.nullText.Visible = false;

            this.SetToolStripVisuals();
            this.SetupToolStripIcons();
        }

        /// <summary>
        /// Sets the visual styles for ToolStrip controls.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Warning will disappear after Dispose() method is implemented.")]
        protected virtual void SetToolStripVisuals()
        {
            // With UseSystemColors set, the renderer paints with system colors instead of its own
            // gradient palette.
            ProfessionalColorTable colorTable = new ProfessionalColorTable();
            colorTable.UseSystemColors = true;
            this.detailsToolStrip.Renderer = new ToolStripProfessionalRenderer(colorTable);
        }

        internal void SetupToolStripIcons()
        {
            this.detailsToolStrip.ImageList = imageList;
            // These indices select images sliced from the toolbar strip loaded in the constructor.
            this.tableMappingsButton.ImageIndex = 0;
            this.inheritanceMappingsButton.ImageIndex = 2;
            this.cudMappingsButton.ImageIndex = 3;
        }
        #endregion

        #region Control events

        /// <summary>
        /// This event is raised when the font is changed.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged (e);

            // The label's font is copied explicitly so the null text follows font changes.
            this.nullText.Font = this.Font;
        }

        /// <summary>
        /// This event is raised when focus is received by the control.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if (this.editorControl != null)
            {
                // Focus given to the container is passed on to the active page view when one
                // exists.
                this.editorControl.View.Focus();
            }

            base.OnGotFocus(e);
        }

        /// <summary>
        /// This event is raised when the control needs to be painted.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The border is drawn before base painting; for a 485x205 control BorderRect is (2, 1,
            // 482, 203).
            e.Graphics.DrawRectangle(SystemPens.ControlDark, this.BorderRect);
            base.OnPaint(e);
        }

        /// <summary>
        /// This event is raised when Tab or Shift + Tab has been pressed while the control has focus.
        /// </summary>
        protected override bool ProcessTabKey(bool forward)
        {
            // Both sides are cast to object, so this compares references between the active child
            // control and the controller.
            if ((object)this.ActiveControl == (object)this.editorControl)
            {
                this.detailsToolStrip.Select();

                if (this.tableMappingsButton.Checked)
                {
                    this.tableMappingsButton.Select();
                }
            }
            else if (this.editorControl != null)
            {
                // Selects the active page view, if a page is active.
                this.editorControl.View.Select();
            }

            // Returning true marks Tab as handled in every branch, so the default tab navigation
            // never runs from here.
            return true;
        }

        #endregion

        #region ToolStrip controls events

        /// <summary>
        /// Changes the "Null Text" (text shown when there is not details available)
        /// </summary>
        public void SetNullText(string text)
        {
            this.nullText.Text = text;
        }

        /// <summary>
        /// Switches the fields view when Column "View" toolStripButton clicked
        /// </summary>
        private void tableMappingsButton_Click(object sender, EventArgs e)
        {
            // With no class entry loaded, the table button keeps whatever page was already active.
            if (this.tempClassDetails != null)
            {
                this.editorControl = this.pagesControllers[0];
            }

            this.OnStripButtonClicked(sender, e);
        }

        private void inheritanceMappingsButton_Click(object sender, EventArgs e)
        {
            // Index 1 is the inheritance controller registered by RegisterDetailsPages.
            this.editorControl = this.pagesControllers[1];
            this.OnStripButtonClicked(sender, e);
        }

        private void cudMappingsButton_Click(object sender, EventArgs e)
        {
            this.editorControl = this.pagesControllers[2];
            this.OnStripButtonClicked(sender, e);
        }

        /// <summary>
        /// Switches the fields view when Any of the three "View" toolStripButtons clicked
        /// </summary>
        private void OnStripButtonClicked(object sender, EventArgs e)
        {
            // The page is shown before the toolbar is updated, and focus moves to the newly shown
            // view.
            this.ActivatePageView(this.editorControl);
            this.UpdateToolbarAndTitle();
            this.editorControl.View.Focus();
        }

        #endregion

        /// <summary>
        /// Clears the loaded entry and hides every child of contentsPanel, including the null-text
        /// label, before showing that label again; editorControl is kept, so the next LoadData
        /// reopens the same page.
        /// </summary>
        public void Clear()
        {
            this.tempClassDetails = null;

            foreach (Control control in this.contentsPanel.Controls)
            {
                control.Visible = false;
            }

            // enable nulltext
            nullText.Visible = true;
            UpdateToolbarAndTitle();
        }

        /// <summary>
        /// Updates the Tool window/pane title and buttons state.
        /// </summary>
        internal void UpdateToolbarAndTitle()
        {
            // disable buttons first and deselect the "Checked" button
            this.tableMappingsButton.Enabled = false;
            // All buttons are reset first, so at most one button, the active page's, ends up
            // checked.
            this.tableMappingsButton.Checked = false;
            this.inheritanceMappingsButton.Enabled = false;
            this.inheritanceMappingsButton.Checked = false;
            this.cudMappingsButton.Enabled = false;
            this.cudMappingsButton.Checked = false;

            if (tempClassDetails != null)
            {
                // enable all buttons
                this.tableMappingsButton.Enabled = true;
                this.inheritanceMappingsButton.Enabled = true;
                this.cudMappingsButton.Enabled = true;

                // select the "Checked" toolstripbutton
                ToolStripButton selectedbutton = this.editorControl.ToolStripButton;
                selectedbutton.Checked = true;

                // Set the title based on currently selected class mapping details
                UpdateTitle(selectedbutton.Text);
            }
        }

        #endregion

        #region Presentation data and properties

        /// <summary>
        /// Formats the tool window title
        /// </summary>
        protected virtual void UpdateTitle(string subTitle)
        {
            // format for classname and title
            const string fmt = "{0} {1} {2}";

            // Hosts of any other type keep their title unchanged.
            ModelMappingDetailsToolWindow details = this.hostWindow as ModelMappingDetailsToolWindow;
            
            if (details != null)
            {
                string inTitle = String.Empty;
                string className = String.Empty;

                if (this.tempClassDetails != null)
                {
                    inTitle = "for ";
                    className = this.tempClassDetails.DslMetaModelItem.Name;
                }

                // editing component Name and Title set here
                string title = String.Format(CultureInfo.CurrentCulture, fmt, subTitle, inTitle, className);

                details.UpdateTitleBar(title);
            }
        }

        internal void ResetDetailPagesDSLModels()
        {
            // Nothing has been registered yet, so there are no models to reset.
            if (this.pagesControllers == null)
            {
                return;
            }

            foreach (IDetailsPageController controller in this.pagesControllers)
            {
                // This clears every controller's model reference.
                controller.DslModel = null;
            }
        }


        /// <summary>
        /// Returns the visible editor control
        /// </summary>
        internal Control EditorControl
        {
            // It returns the active page's view and needs an active page; when editorControl is
            // null the access throws.
            get { return editorControl.View; }
        }

        protected Rectangle BorderRect
        {
            get
            {
                // The rectangle is inset 2 pixels on the left and 1 at the top, so its right and
                // bottom edges fall on the last pixel; for 485x205 it spans x 2..484 and y 1..204.
                return new Rectangle(2, 1, this.Width - 2 - 1, this.Height - 2);
            }
        }

        /// <summary>
        /// Gets or Sets the visibility for the Null test label
        /// </summary>
        public bool NullTextVisible
        {
            get { return this.nullText.Visible; }
            set
            {
                // The setter acts only on an actual change: it shows the null text and hides the
                // active view, or the reverse, and then refreshes the toolbar; it needs an active
                // page.
                if (this.nullText.Visible != value)
                {
                    this.nullText.Visible = value;
                    this.editorControl.View.Visible = !value;
                    this.UpdateToolbarAndTitle();
                }
            }
        }

        /// <summary>
        /// Gets the IWin32Window of the Mapping Details container (user control)
        /// </summary>
        public IWin32Window Window
        {
            // The control itself serves as the window, so its handle is the one exposed.
            get { return this; }
        }

        internal MetaClassMappingDetailsEntry ClassDetailsEntry
        {
            get { return tempClassDetails; }
            set { tempClassDetails = value; }
        }

		/// <summary>
        /// Gets or set the new IValidationResultView value.
        /// </summary>
		internal IValidationResultView ValidationResultView
        {
            get { return validationResultView; }
            set { validationResultView = value; }
        }

        /// <summary>
        /// Wrapper for WindowTarget to handle errors in WM_WINDOWPOSCHANGED messages
        /// </summary>
        internal class SafeWindowTarget : IWindowTarget
        {
            /// <summary>
            /// This is the target that was in place before wrapping; both interface methods forward
            /// to it unchanged.
            /// </summary>
            private IWindowTarget inner;
            private IServiceProvider serviceProvider;

            internal SafeWindowTarget(IServiceProvider serviceProvider, IWindowTarget inner)
            {
                this.serviceProvider = serviceProvider;
                this.inner = inner;
            }

            internal static void ReplaceWindowTargetRecursive(IServiceProvider serviceProvider, ICollection controls)
            {
                SafeWindowTarget.ReplaceWindowTargetRecursive(serviceProvider, controls, true);
            }

            /// <summary>
            /// This walks the control tree depth-first and wraps the target of each control and
            /// each nested child; calling it again wraps the existing wrappers once more.
            /// </summary>
            internal static void ReplaceWindowTargetRecursive(IServiceProvider serviceProvider, ICollection controls, bool checkControlAdded)
            {
                foreach (Control control in controls)
                {
                    // The current target is captured as the inner target before it is replaced.
                    control.WindowTarget = new SafeWindowTarget(serviceProvider, control.WindowTarget);
                    if (control.Controls.Count > 0)
                    {
                        SafeWindowTarget.ReplaceWindowTargetRecursive(serviceProvider, control.Controls, checkControlAdded);
                    }
                }
            }

            void IWindowTarget.OnHandleChange(IntPtr newHandle)
            {
                this.inner.OnHandleChange(newHandle);
            }

            void IWindowTarget.OnMessage(ref Message m)
            {
                this.inner.OnMessage(ref m);
            }
        }

        #endregion
    }
}
