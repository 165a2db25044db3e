/*
 * Modal dialog that asks for a new fetch plan name and, optionally, an existing plan to copy from,
 * then builds the new FetchPlan for its caller to collect. The constructor fills a sorted combo
 * with the given plans plus a "-Don't Copy-" entry. KeyDown and KeyPress filter keystrokes so the
 * name box stays shaped like an identifier. OK rejects a name already used by a listed plan or
 * matching a keyword of the active project's language; otherwise it creates the plan and closes.
 * Callers read NewAddedFetchPlan afterwards, and it stays null on Cancel or rejection.
 */
namespace Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.OpenAccess.Core;
	using Telerik.OpenAccess.Exceptions;
	using Telerik.OpenAccess.QA;
	using Telerik.OpenAccess.Util;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.Core.Framework;
    using Telerik.OpenAccess.Core.Helpers;
    using VSLangProj;
    using EnvDTE ;
    using Telerik.OpenAccess.Sdk.Addin.Exceptions;
    using Telerik.OpenAccess.Sdk.Addin.Core;
    using Telerik.OpenAccess.Sdk.Addin.VSAddin;
    using Telerik.OpenAccess.Sdk.Addin.Model;

    internal class NewFetchPlanForm : Form
    {
        /// <summary>
        /// Every plan created here starts with fetch group "Default", max depth 3 and limit 0,
        /// passed to the FetchPlan constructor in btnOk_Click before any copy from the selected
        /// plan.
        /// </summary>
        private const string DefaultFG = "Default";
        private const int Default_MaxDepth = 3;
        private const int Default_Limit = 0;
        private Label labelFpName;
        private TextBox textBoxFpName;
        private Label LabelCopyFp;
        private ComboBox comboBoxFpsList;
        private Button buttonOk;
        private Button bittonCancel;
        private Container components = null;
        /// <summary>
        /// Existing plans, used both to fill the combo and for the duplicate-name check; the
        /// constructor replaces this list only when its argument is not null.
        /// </summary>
        private ArrayList fetchPlansList = new ArrayList();
        /// <summary>
        /// Set in KeyDown and read in the KeyPress that follows; true means the key is swallowed.
        /// </summary>
        private bool nonNumPressed =  false;
        /// <summary>
        /// Exposed by NewAddedFetchPlan and set only when OK succeeds; a rejected name resets it to
        /// null.
        /// </summary>
        private FetchPlan newAddedFetchPlan = null;
        /// <summary>
        /// Name of the placeholder combo entry meaning no source plan. btnOk_Click skips copying
        /// whenever the selection has this name.
        /// </summary>
        private string emptyCopiedFetchPlan = "-Don't Copy-";

        public NewFetchPlanForm(ArrayList _fetchPlanList)
        {
            InitializeComponent();
            this.Icon = Sdk.Design.Images.ProductImages.Icon;
            ActivateNewFetchPlanForm(_fetchPlanList);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelFpName = new System.Windows.Forms.Label();
            this.textBoxFpName = new System.Windows.Forms.TextBox();
            this.LabelCopyFp = new System.Windows.Forms.Label();
            this.comboBoxFpsList = new System.Windows.Forms.ComboBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.bittonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelFpName
            // 
            this.labelFpName.Location = new System.Drawing.Point(8, 16);
            this.labelFpName.Name = "labelFpName";
            this.labelFpName.Size = new System.Drawing.Size(136, 24);
            this.labelFpName.TabIndex = 0;
            this.labelFpName.Text = "FetchPlan Name:";
            // 
            // textBoxFpName
            // 
            this.textBoxFpName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFpName.Location = new System.Drawing.Point(168, 16);
            this.textBoxFpName.Name = "textBoxFpName";
            this.textBoxFpName.Size = new System.Drawing.Size(120, 20);
            this.textBoxFpName.TabIndex = 1;
            this.textBoxFpName.TextChanged += new System.EventHandler(this.txtFpName_TextChanged);
            this.textBoxFpName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFpName_KeyDown);
            this.textBoxFpName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFpName_KeyPress);
            // 
            // LabelCopyFp
            // 
            this.LabelCopyFp.Location = new System.Drawing.Point(8, 56);
            this.LabelCopyFp.Name = "LabelCopyFp";
            this.LabelCopyFp.Size = new System.Drawing.Size(136, 24);
            this.LabelCopyFp.TabIndex = 2;
            this.LabelCopyFp.Text = "Copy Existing FetchPlan:";
            // 
            // comboBoxFpsList
            // 
            this.comboBoxFpsList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFpsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFpsList.Location = new System.Drawing.Point(168, 56);
            this.comboBoxFpsList.Name = "comboBoxFpsList";
            this.comboBoxFpsList.Size = new System.Drawing.Size(121, 21);
            this.comboBoxFpsList.Sorted = true;
            this.comboBoxFpsList.TabIndex = 3;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(64, 88);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 4;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // bittonCancel
            // 
            this.bittonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bittonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bittonCancel.Location = new System.Drawing.Point(168, 88);
            this.bittonCancel.Name = "bittonCancel";
            this.bittonCancel.Size = new System.Drawing.Size(75, 23);
            this.bittonCancel.TabIndex = 5;
            this.bittonCancel.Text = "Cancel";
            // 
            // NewFetchPlanForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.bittonCancel;
            this.ClientSize = new System.Drawing.Size(304, 118);
            this.Controls.Add(this.bittonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.comboBoxFpsList);
            this.Controls.Add(this.LabelCopyFp);
            this.Controls.Add(this.textBoxFpName);
            this.Controls.Add(this.labelFpName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new System.Drawing.Size(350, 180);
            this.MinimumSize = new System.Drawing.Size(312, 144);
            this.Name = "NewFetchPlanForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NewFetchPlanForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void ActivateNewFetchPlanForm(ArrayList _fetchPlanList)
        {
            try
            {
                this.textBoxFpName.Text = "";
                if (_fetchPlanList != null)
                    fetchPlansList = _fetchPlanList;

                FillComboWithAllFetchPlans();
            }
            catch (Exception e)
            {
                Exceptions.ExceptionHelper.HandleException(e);
            }
        }

        private void FillComboWithAllFetchPlans()
        {
            if (fetchPlansList != null && fetchPlansList.Count > 0)
            {
                this.comboBoxFpsList.Items.AddRange(fetchPlansList.ToArray());
            }
            // The placeholder is always added, so the combo is never empty and index 0 always
            // exists.
            this.comboBoxFpsList.Items.Add(new FetchPlan(emptyCopiedFetchPlan));
            // The combo is sorted, so index 0 is the first item in sort order, not necessarily the
            // placeholder.
            comboBoxFpsList.SelectedIndex = 0;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                FetchPlan selectedFetchPlan = null;
                if (comboBoxFpsList.SelectedItem != null)
                {
                    selectedFetchPlan = (FetchPlan)comboBoxFpsList.SelectedItem;
                }
                FetchPlan copiedFetchPlan = null;
                // An empty name does nothing here; txtFpName_TextChanged normally keeps OK
                // disabled in that case.
                if (this.textBoxFpName.Text != "")
                {
                    foreach (FetchPlan fp in fetchPlansList)
                    {
                        // This duplicate check is case-sensitive, so "Orders" and "orders" can
                        // coexist, unlike the keyword check below, which ignores case.
                        if (fp.Name.Equals(this.textBoxFpName.Text))
                        {
                            MessageBox.Show("FetchPlan name " + '"' + this.textBoxFpName.Text + '"' + " already exists. Please add FetchPlan with differnt name.", "Duplicate Name");
                            this.textBoxFpName.Text = "";
                            this.textBoxFpName.Focus();
                            newAddedFetchPlan = null;
                            return;
                        }
                    }
                    VASolution solution = OpenAccessAddin80.TheAddin.Solution;
                    VAProject currentProject = solution.GetActiveProject();
                    ArrayList kwList = null;
                    // The keyword list depends on whether the active project is C# or VB.
                    if (currentProject.IsCSharp())
                    {
                        kwList = Statics.GetKeyWordArrayListForCSharp();
                    }
                    else if (currentProject.IsVB())
                    {
                        kwList = Statics.GetKeyWordArrayListForVB();
                    }
                    foreach (string kw in kwList)
                    {
                        if (kw.ToLower().Equals(this.textBoxFpName.Text.ToLower()))
                        {
                            MessageBox.Show("FetchPlan name " + '"' + this.textBoxFpName.Text + '"' + " is a Keyword. Please add FetchPlan with differnt name.", " Keyword Not Allowed");
                            this.textBoxFpName.Text = "";
                            this.textBoxFpName.Focus();
                            newAddedFetchPlan = null;
                            return;
                        }
                    }
                    string[] groups = new string[] { DefaultFG };
                    copiedFetchPlan = new FetchPlan(this.textBoxFpName.Text, groups, Default_MaxDepth, Default_Limit);
                    // If a real plan is selected, its settings are copied onto the new plan, which
                    // keeps the typed name.
                    if (selectedFetchPlan != null && !selectedFetchPlan.Name.Equals(emptyCopiedFetchPlan))
                    {
                        copiedFetchPlan.CopyFetchPlan(selectedFetchPlan);
                    }
                    newAddedFetchPlan = copiedFetchPlan;
                    copiedFetchPlan.IsDirty = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                Exceptions.ExceptionHelper.HandleException(ex);
            }
        }

        public FetchPlan NewAddedFetchPlan
        {
            get
            {
                return this.newAddedFetchPlan;
            }
        }

        private void txtFpName_TextChanged(object sender, System.EventArgs e)
        {
            // Keeps OK, which is also the AcceptButton, disabled while the name is empty.
            this.buttonOk.Enabled = (this.textBoxFpName.Text != "");
        }

        private void txtFpName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Starts by assuming the key must be blocked, then clears the flag for keys that are
            // allowed.
            nonNumPressed = true;
            char inputChar;
            String strText = textBoxFpName.Text;
            // KeyValue is a virtual key code, so letters arrive upper-case and top-row digits as
            // '0' to '9'; the regex accepts both cases.
            inputChar = (char)e.KeyValue; // get character
            // Backspace and the minus key always pass.
            if ((e.KeyCode == Keys.Back) || (e.KeyValue == (int)Keys.OemMinus))
            {
                nonNumPressed = false; // allow backspace for error correction
            }
            // Tests the text as if the key were appended at the end, whatever the caret position.
            // With "ab", pressing 5 gives "ab5", which passes; in an empty box 5 gives "5", which
            // is blocked because the name must start with a letter.
            if (System.Text.RegularExpressions.Regex.IsMatch(strText + inputChar.ToString(), @"^[a-zA-Z]+[A-Za-z0-9_]*$"))
            {
                nonNumPressed = false;
            }
        }

        private void txtFpName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Setting Handled drops the character, so blocking affects only keys that raise
            // KeyPress.
            if (nonNumPressed)
            {
                e.Handled = true;
            }
        }
    }
}
