/*
 * Lets the user edit the namespace and name of one generated class and shows that class's
 * generated source in a read-only rich text box. Each setter writes into clazz and then calls
 * SetClassCode, which regenerates the whole text through Helper.GetClassCode and, when the tree
 * node reports errors, colours the error block red. clazz, properties and treeLevel2 are
 * dereferenced without null checks, so they must be set before any setter or SetClassCode runs.
 * Generation failures are caught and shown as red text in place of the code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using Helper = Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.Helper;


namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
    /// <summary>
    /// Summary description for TableClassCtrl.
    /// </summary>
    internal partial class TableClassCtrl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.TextBox textBoxClassName;
        private System.Windows.Forms.TextBox textBoxNamespace;
        private System.Windows.Forms.Label labelNamespace;
        private MdTextBox textBoxNamespaceWrapper;
        private MdTextBox textBoxClassNameWrapper;
        private System.Windows.Forms.Button buttonCreateRef;
        private System.Windows.Forms.Label labelClassname;
        private System.Windows.Forms.RichTextBox richTextBoxCode;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Supplies the target language ("vb" switches namespace handling and the comment marker)
        /// and the default namespace.
        /// </summary>
        private ReverseProperties properties;

        /// <summary>
        /// Class whose namespace, name and code this control edits and displays.
        /// </summary>
        private GenClass clazz;
        /// <summary>
        /// Tree node of the class; asked for errors when the code is redrawn.
        /// </summary>
        private TreeLevel2 treeLevel2;

        #region Constructors

        public TableClassCtrl()
        {
            InitializeComponent();
        }


        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designersupport


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBoxClassName = new System.Windows.Forms.TextBox();
            this.labelClassname = new System.Windows.Forms.Label();
            this.textBoxNamespace = new System.Windows.Forms.TextBox();
            this.labelNamespace = new System.Windows.Forms.Label();
            this.buttonCreateRef = new System.Windows.Forms.Button();
            this.richTextBoxCode = new System.Windows.Forms.RichTextBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxClassName
            // 
            this.textBoxClassName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.textBoxClassName, "Classname");
            this.helpProvider1.SetHelpNavigator(this.textBoxClassName, System.Windows.Forms.HelpNavigator.Topic);
            this.textBoxClassName.Location = new System.Drawing.Point(112, 32);
            this.textBoxClassName.Name = "textBoxClassName";
            this.helpProvider1.SetShowHelp(this.textBoxClassName, true);
            this.textBoxClassName.Size = new System.Drawing.Size(208, 20);
            this.textBoxClassName.TabIndex = 11;
            this.textBoxClassName.Text = "textBoxClassName";
            this.toolTip1.SetToolTip(this.textBoxClassName, "Define classname of generated class.");
            // 
            // labelClassname
            // 
            this.labelClassname.Location = new System.Drawing.Point(8, 32);
            this.labelClassname.Name = "labelClassname";
            this.labelClassname.Size = new System.Drawing.Size(100, 23);
            this.labelClassname.TabIndex = 10;
            this.labelClassname.Text = "Classname:";
            // 
            // textBoxNamespace
            // 
            this.textBoxNamespace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.textBoxNamespace, "Namespace");
            this.helpProvider1.SetHelpNavigator(this.textBoxNamespace, System.Windows.Forms.HelpNavigator.Topic);
            this.textBoxNamespace.Location = new System.Drawing.Point(112, 8);
            this.textBoxNamespace.Name = "textBoxNamespace";
            this.helpProvider1.SetShowHelp(this.textBoxNamespace, true);
            this.textBoxNamespace.Size = new System.Drawing.Size(208, 20);
            this.textBoxNamespace.TabIndex = 9;
            this.textBoxNamespace.Text = "textBoxNamespace";
            this.toolTip1.SetToolTip(this.textBoxNamespace, "Overwrite default namespace for this class.");
            // 
            // labelNamespace
            // 
            this.labelNamespace.Location = new System.Drawing.Point(8, 8);
            this.labelNamespace.Name = "labelNamespace";
            this.labelNamespace.Size = new System.Drawing.Size(100, 23);
            this.labelNamespace.TabIndex = 8;
            this.labelNamespace.Text = "Namespace:";
            // 
            // buttonCreateRef
            // 
            this.helpProvider1.SetHelpKeyword(this.buttonCreateRef, "CreateRef");
            this.helpProvider1.SetHelpNavigator(this.buttonCreateRef, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonCreateRef.Location = new System.Drawing.Point(16, 64);
            this.buttonCreateRef.Name = "buttonCreateRef";
            this.helpProvider1.SetShowHelp(this.buttonCreateRef, true);
            this.buttonCreateRef.Size = new System.Drawing.Size(80, 23);
            this.buttonCreateRef.TabIndex = 13;
            this.buttonCreateRef.Text = "Create Ref";
            this.toolTip1.SetToolTip(this.buttonCreateRef, "Create an additional reference field for the selected class.");
            this.buttonCreateRef.Click += new System.EventHandler(this.buttonCreateRef_Click);
            // 
            // richTextBoxCode
            // 
            this.richTextBoxCode.AcceptsTab = true;
            this.richTextBoxCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpNavigator(this.richTextBoxCode, System.Windows.Forms.HelpNavigator.Topic);
            this.richTextBoxCode.Location = new System.Drawing.Point(3, 16);
            this.richTextBoxCode.Name = "richTextBoxCode";
            this.richTextBoxCode.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.richTextBoxCode, true);
            this.richTextBoxCode.Size = new System.Drawing.Size(322, 381);
            this.richTextBoxCode.TabIndex = 4;
            this.richTextBoxCode.Text = "richTextBoxCode";
            this.richTextBoxCode.WordWrap = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.richTextBoxCode);
            this.groupBox1.Location = new System.Drawing.Point(0, 96);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(328, 400);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Source Code and Mapping for the complete class:";
            // 
            // TableClassCtrl
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCreateRef);
            this.Controls.Add(this.textBoxClassName);
            this.Controls.Add(this.labelClassname);
            this.Controls.Add(this.textBoxNamespace);
            this.Controls.Add(this.labelNamespace);
            this.Name = "TableClassCtrl";
            this.Size = new System.Drawing.Size(328, 496);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Write-only; passes the help file on to helpProvider1, whose F1 keywords are assigned in
        /// InitializeComponent.
        /// </summary>
        public string HelpNamespace
        {
            set
            {
                helpProvider1.HelpNamespace = value;
            }
        }

        #endregion



        /// <summary>
        /// Releases the two MdTextBox wrappers; a wrapper that was never created is skipped.
        /// </summary>
        private void DisposeControls()
        {
            if (textBoxNamespaceWrapper != null)
            {
                textBoxNamespaceWrapper.Dispose();
            }


            if (textBoxClassNameWrapper != null)
            {
                textBoxClassNameWrapper.Dispose();
            }

        }


        /// <summary>
        /// Adds a new reference field to clazz and hands it to the main reverse control to be
        /// selected.
        /// </summary>
        private void buttonCreateRef_Click(object sender, System.EventArgs e)
        {
            GenField genField = Helper.CreateRefField(clazz);

            ReverseMainCtrl.Get().Select(genField);
        }


        /// <summary>
        /// For VB with a default namespace, the stored package includes that namespace, and it is
        /// cut off before display; e.g. default "App" and package "App.Model" give Substring(4) =
        /// "Model". The cut is by length only.
        /// </summary>
        public string getNameSpace()
        {
            IMdValue mdValue = clazz._getPackageValue();
            string text = mdValue.getText();
            if (properties.Lang == "vb" && text != null && !String.IsNullOrEmpty(text) && properties.Namespace != null && !String.IsNullOrEmpty(properties.Namespace))
            {
                // A package no longer than the default namespace, e.g. "App", is returned
                // unchanged.
                if (text.Length > properties.Namespace.Length)
                {
                    text = text.Substring(properties.Namespace.Length + 1);
                }
            }

            return text;
        }

        /// <summary>
        /// Inverse of getNameSpace: for VB with a default namespace, "Model" is stored as
        /// "App.Model"; otherwise the value, even null or empty, is stored as given. The code is
        /// then regenerated.
        /// </summary>
        public void setNameSpace(string value)
        {
            IMdValue mdValue = clazz._getPackageValue();
            if (properties.Lang == "vb" && value != null && !String.IsNullOrEmpty(value) && properties.Namespace != null && !String.IsNullOrEmpty(properties.Namespace))
            {
                mdValue.setText(properties.Namespace + "." + value);
            }
            else
            {
                mdValue.setText(value);    
            }
            clazz._setPackageValue(mdValue);

            SetClassCode();

        }

        /// <summary>
        /// A null, empty or whitespace-only name is rejected: the wrapper is updated and the class
        /// name stays as it was.
        /// </summary>
        public void setClassName(string value)
        {
            if ((value == null) || (value.Trim().Length == 0))
            {
                textBoxClassNameWrapper.Update();
                return;
            }

            clazz.setName(value);

            SetClassCode();
        }


        /// <summary>
        /// Rebuilds the code view from scratch; the text is cleared and the colour reset first so
        /// no red from an earlier run remains.
        /// </summary>
        private void SetClassCode()
        {
            richTextBoxCode.Clear();
            richTextBoxCode.SelectionColor = Color.Black;

            try
            {
                richTextBoxCode.Text = Helper.GetClassCode(clazz, ReverseMainCtrl.PrintMeta, properties);

                //if we have errors show in the generated code where they can be found.
                if (treeLevel2.HasErrors())
                {
                    // The error block starts with a comment marker in the target language's
                    // syntax: a single quote for VB, "//" otherwise.
                    string markerString = (properties.Lang == "vb") ? "'" : "//";
                    markerString += "***Telerik.OpenAccess - Reverse";

                    int errorStartIndex = richTextBoxCode.Text.IndexOf(markerString);

                    // If the marker is not found, highlighting starts at the top of the text.
                    if (errorStartIndex < 0)
                    {
                        errorStartIndex = 0;
                    }

                    int errorMarkerLine = richTextBoxCode.GetLineFromCharIndex(errorStartIndex);

                    string[] lines = richTextBoxCode.Lines;
                    int length = 0;

                    // The result is cast to IList, so GetErrors must return one; its Count sets
                    // how many lines are marked.
                    System.Collections.IList errors = (System.Collections.IList)treeLevel2.GetErrors();
                    for (int line = errorMarkerLine; line < errorMarkerLine + errors.Count + 1 && line < lines.Length; line++)
                    {
                        length += lines[line].Length + 1;
                    }

                    //mark our errors
                    richTextBoxCode.Select(errorStartIndex, length);
                    richTextBoxCode.SelectionColor = Color.Red;
                }
            }
            catch(Exception ex)
            {
                // Shows the failure as red text in place of the code; for AddinException, its
                // SuggestedFix follows on a new line.
                string errorText = ex.Message;
                if (ex is AddinException)
                {
                    errorText = ex.Message + "\n" + ((AddinException)ex).SuggestedFix;
                }

                richTextBoxCode.SelectionColor = Color.Red;

                richTextBoxCode.SelectedText = errorText;
            }

            // Drops the selection and resets the colour so text inserted later is not red.
            richTextBoxCode.SelectionLength = 0;
            richTextBoxCode.SelectionColor = Color.Black;
        }
    }
}
