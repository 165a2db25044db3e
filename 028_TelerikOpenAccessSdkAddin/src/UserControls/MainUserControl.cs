/*
 * Acts as the panel for the selected code element. Depending on the element's kind it shows a
 * class, struct or variable sub control, or otherwise a help text label. ActivateUserControl
 * chooses which one: the requested kind can be overridden to help text when there is no app
 * config, no DTE code element, or an error occurs. The sub controls share the spot (0,32) under
 * the caption label, and each case leaves at most one of them visible. The class and variable
 * controls report persistence changes, which are re-raised as PersistentStatusChanged with the
 * selected element's full name as sender.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Addin.Model;

#pragma warning disable 1591

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
    internal class MainUserControl : UserControl
    {
        #region Members

        //Sub controls
        private ClassUserControl classUserControl;
        private VariableUserControl variableUserControl;
        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, so it is readonly and is
        /// added to Controls after the designer-built children.
        /// </summary>
        private readonly StructUserControl structUserControl;

        //Attribute
        private Size minSize;
        /// <summary>
        /// Starts as a placeholder UserControl from InitializeComponent that is never added to
        /// Controls. ActivateUserControl replaces it with the shown sub control and then resizes
        /// it. The HelpText case leaves it unchanged.
        /// </summary>
        private UserControl activeControl = null;
        private System.Windows.Forms.Label LabelCodeElementCaption;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Label labelClassNotPersistent;
        private System.Windows.Forms.Label helpTextLabel;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Reset to "" on each activation and filled from the DTE code element's FullName when that
        /// can be read. It is used both in captions and as the event sender.
        /// </summary>
        string actualItemName;

        #endregion

        #region Events

        /// <summary>
        /// Raised with the element name string as sender, not this control.
        /// </summary>
        public event EventHandler PersistentStatusChanged;
        #endregion

        #region Constructors

        public MainUserControl()
        {
            InitializeComponent();

            //Set the name space
            this.helpProvider1.HelpNamespace = "http://docs.example/help/openaccess-orm/mapping-properties-class.html";

            //Connect with the sub controls
            classUserControl.PersistentStatusChanged += new EventHandler(this.PersistentStatusChanged_event);
            // Only the class and variable controls are subscribed; the struct control is created
            // later and is not connected here.
            variableUserControl.PersistentStatusChanged += new EventHandler(this.PersistentStatusChanged_event);

            // Layout stays suspended while DPI autoscaling is set against a 96 dpi baseline and
            // the struct control is added, and ResumeLayout(false) ends the batch.
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);

            //Set the initial visibility
            variableUserControl.Visible = false;
            classUserControl.Visible = false;

            //Create the struct usercontrol
            structUserControl = new StructUserControl();
            structUserControl.Visible = false;
            // Uses the same location as the class and variable controls, directly below the
            // caption label, which sits at y=8 with a height of 24.
            structUserControl.Location = new System.Drawing.Point(0, 32);
            structUserControl.Name = "structUserControl";
            structUserControl.Size = new System.Drawing.Size(344, 95);
            structUserControl.TabIndex = 5;
            this.Controls.Add(structUserControl);

            //Additional things to set up
            this.minSize.Width = 389;
            this.minSize.Height = 452;
            this.ResumeLayout(false);
        }

        #endregion

        #region Private methods

        #region Disposing

        //Release the resources
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            // Passes null to UserControlManager.SetMainUserControl after base disposal, whether or
            // not disposing is true.
            UserControlManager.SetMainUserControl(null);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The caption and not-persistent labels are anchored left and right so they stretch with
        /// the panel. The help text label overlaps the caption at (8,8) and starts hidden. Child
        /// z-order follows the order of the Controls.Add calls.
        /// </summary>
        private void InitializeComponent()
        {
            //Create the components
            classUserControl = new ClassUserControl();
            variableUserControl = new VariableUserControl();
            this.LabelCodeElementCaption = new System.Windows.Forms.Label();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.labelClassNotPersistent = new System.Windows.Forms.Label();
            this.helpTextLabel = new System.Windows.Forms.Label();
            this.activeControl = new System.Windows.Forms.UserControl();
            this.SuspendLayout();

            //classUserControl
            this.classUserControl.Location = new System.Drawing.Point(0, 32);
            this.classUserControl.Name = "classUserControl";
            this.classUserControl.Size = new System.Drawing.Size(370, 488);
            this.classUserControl.TabIndex = 3;

            //variableUserControl
            this.variableUserControl.Location = new System.Drawing.Point(0, 32);
            this.variableUserControl.Name = "variableUserControl";
            this.variableUserControl.Size = new System.Drawing.Size(562, 825);
            this.variableUserControl.TabIndex = 4;

            //LabelCodeElementCaption
            this.LabelCodeElementCaption.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)); 
            this.LabelCodeElementCaption.Location = new System.Drawing.Point(8, 8);
            this.LabelCodeElementCaption.Name = "LabelCodeElementCaption";
            this.LabelCodeElementCaption.Size = new System.Drawing.Size(2002, 24);
            this.LabelCodeElementCaption.TabIndex = 0;

            //labelClassNotPersistent
            this.labelClassNotPersistent.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)); 
            this.labelClassNotPersistent.Location = new System.Drawing.Point(8, 40);
            this.labelClassNotPersistent.Name = "labelClassNotPersistent";
            this.labelClassNotPersistent.Size = new System.Drawing.Size(2010, 30);
            this.labelClassNotPersistent.TabIndex = 1;

            //helpTextLabel
            this.helpTextLabel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)| System.Windows.Forms.AnchorStyles.Right)); 
            this.helpTextLabel.Location = new System.Drawing.Point(8, 8);
            this.helpTextLabel.Name = "helpTextLabel";
            this.helpTextLabel.Size = new System.Drawing.Size(1953, 440);
            this.helpTextLabel.TabIndex = 2;
            this.helpTextLabel.Visible = false;

            //activeControl
            this.activeControl.Location = new System.Drawing.Point(0, 0);
            this.activeControl.Name = "activeControl";
            this.activeControl.Size = new System.Drawing.Size(150, 150);
            this.activeControl.TabIndex = 0;

            //Add the components
            this.AutoScroll = true;
            this.Controls.Add(variableUserControl);
            this.Controls.Add(labelClassNotPersistent);
            this.Controls.Add(LabelCodeElementCaption);
            this.Controls.Add(helpTextLabel);
            this.Controls.Add(classUserControl);
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Name = "MainUserControl";
            this.helpProvider1.SetShowHelp(this, true);
            this.Size = new System.Drawing.Size(551, 754);
            this.Resize += new EventHandler(this.Control_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

        #region Private methods
        //Shows the apropriate UserControl for the current code element
        public void ActivateUserControl(UserControlDefs.VisibleUserControl userControl, VSMetadata metadata, string helpText)
        {
            // Any exception thrown while checking the app config or the code element is caught
            // below and switches the view to help text.
            try
            {
                this.actualItemName = "";

                //Check if app config is defined.
                if (!metadata.Project.IsAppConfigDefined())
                {
                    userControl = UserControlDefs.VisibleUserControl.HelpText;
                }

                if (metadata.DteCodeElement == null)
                {
                    userControl = UserControlDefs.VisibleUserControl.HelpText;
                }
                else
                {
                    // If reading ProjectItem throws, the catch below also falls back to help text.
                    ProjectItem item = metadata.DteCodeElement.ProjectItem;
                }
            }
            catch (Exception)
            {
                userControl = UserControlDefs.VisibleUserControl.HelpText;
            }

            // Both labels are hidden before the switch; only the Variable case can show the
            // not-persistent label again, and only the HelpText case shows the help label.
            this.labelClassNotPersistent.Visible = false;
            this.helpTextLabel.Visible = false;

            //No matter which element was selected, if its a code element
            //we can get its name for later reenabling after enable persitent/non-persistent 
            try
            {
                // Kept in a separate try so that failing to read FullName only leaves the name
                // empty and still shows the chosen control.
                if (metadata.DteCodeElement != null)
                {
                    this.actualItemName = metadata.DteCodeElement.FullName;
                }
            }
            catch (Exception)
            {
            }

            //Check which usercontrol to show
            switch (userControl)
            {
                // Each visible case copies the shown control's HelpNamespace into helpProvider1,
                // so F1 help follows the active sub control.
                case UserControlDefs.VisibleUserControl.Class:
                    
                    //Change the caption
                    this.LabelCodeElementCaption.Visible = true;
                    this.variableUserControl.Visible = false;
                    this.structUserControl.Visible = false;
                    this.LabelCodeElementCaption.Text = "Class: " + this.actualItemName;

                    //Prepare it for showing
                    this.classUserControl.ActivateUserControl(metadata);

                    //Show it
                    this.activeControl = this.classUserControl;
                    this.classUserControl.Visible = true;
                    this.helpProvider1.HelpNamespace = this.classUserControl.GetHelpProvider().HelpNamespace;
                    break;
                // Interfaces reuse the struct control.
                case UserControlDefs.VisibleUserControl.Interface:
                    
                    //Hide the other visible user controls
                    this.variableUserControl.Visible = false;

                    //Change the caption
                    this.LabelCodeElementCaption.Visible = true;
                    // The caption reads the name from metadata.CodeElement rather than
                    // actualItemName.
                    this.LabelCodeElementCaption.Text = "Interface: " + metadata.CodeElement.FullName;

                    //Hide the class usercontrol
                    this.classUserControl.Visible = false;

                    //Prepare the normal struct usercontrol for showing
                    this.structUserControl.ActivateUserControl(metadata);

                    //Show the normal struct usercontrol
                    this.structUserControl.Visible = true;
                    this.activeControl = this.structUserControl;
                    this.helpProvider1.HelpNamespace = this.structUserControl.GetHelpProvider().HelpNamespace;
                    break;
                case UserControlDefs.VisibleUserControl.Struct:
                    
                    //Hide the other visible user controls
                    this.variableUserControl.Visible = false;

                    //Change the caption
                    this.LabelCodeElementCaption.Visible = true;
                    
                    this.LabelCodeElementCaption.Text = "Struct: " + this.actualItemName;

                    //Hide the class usercontrol
                    this.classUserControl.Visible = false;

                    //Prepare the normal struct usercontrol for showing
                    this.structUserControl.ActivateUserControl(metadata);

                    //Show the normal struct usercontrol
                    this.structUserControl.Visible = true;
                    this.activeControl = this.structUserControl;
                    this.helpProvider1.HelpNamespace = this.structUserControl.GetHelpProvider().HelpNamespace;
                    break;
                // When the parent is not persistent, activeControl and helpProvider1 keep whatever
                // values they had from the previous activation.
                case UserControlDefs.VisibleUserControl.Variable:
                    
                    //Change the caption
                    this.LabelCodeElementCaption.Visible = true;

                    //Hide the other visible user controls
                    this.classUserControl.Visible = false;
                    this.structUserControl.Visible = false;
                    
                    this.LabelCodeElementCaption.Text = "Field: " + this.actualItemName;

                    //If the parent class is persistent
                    if (metadata.ParentPersistentClass)
                    {
                        //Prepare it for showing
                        this.variableUserControl.ActivateUserControl(metadata);
                        labelClassNotPersistent.Visible = false;

                        //Show it
                        this.activeControl = this.variableUserControl;
                        this.variableUserControl.Visible = true;
                        this.helpProvider1.HelpNamespace = this.variableUserControl.GetHelpProvider().HelpNamespace;

                    }
                    else
                    {
                        //Tell it the user
                        string parentKindString;
                        // Any parent kind other than a class is called "Struct". For a class
                        // parent the label reads "Class not persistent, please mark Class as
                        // persistent."
                        if (EnvDTE.vsCMElement.vsCMElementClass == metadata.Parent.Kind)
                        {
                            parentKindString = "Class";
                        }
                        else
                        {
                            parentKindString = "Struct";
                        }
                        this.labelClassNotPersistent.Visible = true;
                        this.labelClassNotPersistent.Text = parentKindString + " not persistent, please mark " + parentKindString + " as persistent.";

                        //Hide this usercontrol
                        this.variableUserControl.Visible = false;
                    }
                    break;
                // This case does not assign activeControl, so the width step below acts on the
                // previously active control, or on the placeholder.
                case UserControlDefs.VisibleUserControl.HelpText:
                    
                    //Show the help text
                    this.helpTextLabel.Visible = true;
                    labelClassNotPersistent.Visible = false;
                    this.LabelCodeElementCaption.Visible = false;
                    this.helpTextLabel.Text = helpText;

                    //Hide the other visible user controls
                    this.classUserControl.Visible = false;
                    this.variableUserControl.Visible = false;
                    this.structUserControl.Visible = false;
                    break;
            }

            //Adjust the UserControl to its parents size
            activeControl.Width = this.Width - 20;
            activeControl.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));

            //Set the focus
            this.LabelCodeElementCaption.Select();

            //Adjust the ScrollBar position
            this.SetDisplayRectLocation(0, 0);
            this.AdjustFormScrollbars(true);
        }

        //Administrate scrollbars
        private void Control_Resize(object sender, EventArgs e)
        {
            //Set the size
            if (this.Width < minSize.Width)
                this.Width = minSize.Width;

            //Check for scrollbars
            if (this.Height < minSize.Height)
                this.AdjustFormScrollbars(true);
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// The original sender is dropped, and actualItemName is passed so subscribers learn which
        /// element changed.
        /// </summary>
        private void PersistentStatusChanged_event(object sender, EventArgs e)
        {
            //Begin
            if (PersistentStatusChanged != null)
            {
                PersistentStatusChanged(actualItemName, e);
            }
        }
        #endregion

        /// <summary>
        /// Its HelpNamespace is the one copied from the sub control shown by the last
        /// ActivateUserControl call.
        /// </summary>
        public HelpProvider GetHelpProvider()
        {
            return helpProvider1;
        }
    }
}
