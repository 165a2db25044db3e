/*
 * Composes the property editor for one mapped field. A column editor is always shown at the top,
 * and below it one of three overlapping sub-editors is chosen by the field's mapping category.
 * ActivateUserControl activates the column editor, then shows and activates the matching
 * sub-editor and hides the rest. It also copies the chosen help page into both its own help
 * provider and the column editor's. GetControlSize reports the bottom-right corner of whichever
 * sub-editor is visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.DO.Schema;
using EnvDTE;


namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	internal class BaseReferenceFieldUserControl : System.Windows.Forms.UserControl
	{
        #region Designer
        /// <summary>
        /// Column editor at the top, 250 pixels tall; the sub-editors all start at y = 250 directly
        /// beneath it.
        /// </summary>
        private DBColumnUserControl dbColumnUserControl;
        private BaseFieldUserControl baseFieldUserControl;
        private ReferenceFieldUserControl referenceFieldUserControl;
        private System.Windows.Forms.HelpProvider helpProvider1;
        
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        #endregion

        private VSMetadata metadata;
        /// <summary>
        /// Sub-editor for interface-typed fields. It shares the y = 250 slot with the base and
        /// reference sub-editors, and ActivateUserControl leaves at most one of the three visible.
        /// </summary>
        private InterfaceReferenceFieldUserControl interfaceReferenceFieldUserControl1;

		public BaseReferenceFieldUserControl()
		{
			// This call is required by the Windows.Forms Designer.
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
            this.dbColumnUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.DBColumnUserControl();
            this.baseFieldUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.BaseFieldUserControl();
            this.referenceFieldUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.ReferenceFieldUserControl();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.interfaceReferenceFieldUserControl1 = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.InterfaceReferenceFieldUserControl();
            this.SuspendLayout();

            this.dbColumnUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)
            );
            this.dbColumnUserControl.Location = new System.Drawing.Point(0, 0);
            this.dbColumnUserControl.Name = "dbColumnUserControl";
            this.dbColumnUserControl.Size = new System.Drawing.Size(360, 250);
            this.dbColumnUserControl.TabIndex = 0;

            this.baseFieldUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)
            );
            this.baseFieldUserControl.Location = new System.Drawing.Point(0, 250);
            this.baseFieldUserControl.Name = "baseFieldUserControl";
            this.baseFieldUserControl.Size = new System.Drawing.Size(360, 96);
            this.baseFieldUserControl.TabIndex = 1;

            this.referenceFieldUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)
            );
            this.referenceFieldUserControl.Location = new System.Drawing.Point(0, 250);
            this.referenceFieldUserControl.Name = "referenceFieldUserControl";
            this.referenceFieldUserControl.Size = new System.Drawing.Size(360, 272);
            this.referenceFieldUserControl.TabIndex = 2;

            // 
            // interfaceReferenceFieldUserControl1
            // 
            this.interfaceReferenceFieldUserControl1.Location = new System.Drawing.Point(0, 250);
            this.interfaceReferenceFieldUserControl1.Name = "interfaceReferenceFieldUserControl1";
            this.interfaceReferenceFieldUserControl1.Size = new System.Drawing.Size(360, 168);
            this.interfaceReferenceFieldUserControl1.TabIndex = 3;

            this.Controls.Add(this.referenceFieldUserControl);
            this.Controls.Add(this.interfaceReferenceFieldUserControl1);
            this.Controls.Add(this.baseFieldUserControl);
            this.Controls.Add(this.dbColumnUserControl);
            this.Name = "BaseReferenceFieldUserControl";
            this.Size = new System.Drawing.Size(360, 528);
            this.ResumeLayout(false);

        }

        

        #endregion

        
        public void ActivateUserControl(VSMetadata metadata, IMdField mdField)
        {
            this.metadata = metadata;
            
            // The column editor is activated and shown for every category, including the default
            // case, which passes false so it stays visible.
            dbColumnUserControl.ActivateUserControl(metadata, mdField);
            dbColumnUserControl.Visible = true;
            int cat = 0;
            cat = mdField.getCategory();
            switch (cat)
            {
                case (int)MapCategories.ValueType:
                case (int)MapCategories.BasicTypeArray:
                    {
                        referenceFieldUserControl.Visible = false;
                        baseFieldUserControl.ActivateUserControl(metadata, mdField);
                        baseFieldUserControl.Visible = true;
                        interfaceReferenceFieldUserControl1.Visible = false;
                        // The field counts as an enum only when its code element, read as a
                        // CodeVariable, has a type that is a code type whose kind is an enum.
                        bool isEnum = false;
                        // A NotImplementedException from the code model leaves isEnum false, so
                        // the field falls back to the base help page.
                        try
                        {
                            if (this.metadata.CodeElement != null)
                            {
                                CodeTypeRef fieldTypeRef = ((CodeVariable)this.metadata.CodeElement.DteCodeElement).Type;
                                isEnum = fieldTypeRef != null && fieldTypeRef.TypeKind == vsCMTypeRef.vsCMTypeRefCodeType && fieldTypeRef.CodeType != null && fieldTypeRef.CodeType.Kind == vsCMElement.vsCMElementEnum;
                            }
                        }
                        catch (NotImplementedException)
                        {
                        }
                        // Enums get their own help page; other value and array fields take the
                        // page that baseFieldUserControl.GetHelpProvider picks from the field
                        // category.
                        if (isEnum)
                        {
                            this.helpProvider1.HelpNamespace = "http://help.example/orm/mapping-properties-enum.html";
                        }
                        else
                        {
                            this.helpProvider1.HelpNamespace = this.baseFieldUserControl.GetHelpProvider().HelpNamespace;
                        }
                        // The column editor's help provider is pointed at the same page, so help
                        // shows one topic across the whole editor.
                        this.dbColumnUserControl.GetHelpProvider().HelpNamespace = this.helpProvider1.HelpNamespace;

                        break;
                    }
                case (int)MapCategories.RefType:
                    baseFieldUserControl.Visible = false;
                    // Reference fields are handled like the value-type branch: the reference
                    // sub-editor is activated and its help page is shared with the column editor.
                    referenceFieldUserControl.ActivateUserControl(metadata, mdField);
                    referenceFieldUserControl.Visible = true;
                    interfaceReferenceFieldUserControl1.Visible = false;
                    this.helpProvider1.HelpNamespace = this.referenceFieldUserControl.GetHelpProvider().HelpNamespace;
                    this.dbColumnUserControl.GetHelpProvider().HelpNamespace = this.helpProvider1.HelpNamespace;

                    break;
                case (int)MapCategories.InterfaceType:
                    referenceFieldUserControl.Visible = false;
                    baseFieldUserControl.Visible = false;
                    interfaceReferenceFieldUserControl1.Visible = true;
                    // Unlike the other branches, this sub-editor is made visible before it is
                    // activated.
                    interfaceReferenceFieldUserControl1.ActivateUserControl(metadata, mdField);
                    this.helpProvider1.HelpNamespace = this.interfaceReferenceFieldUserControl1.GetHelpProvider().HelpNamespace;
                    this.dbColumnUserControl.GetHelpProvider().HelpNamespace = this.helpProvider1.HelpNamespace;
                    break;
                default:
                    // Unknown categories hide all three sub-editors but keep the column editor,
                    // and leave the help namespace as set by any earlier activation.
                    DontShowAnyFieldUserControls(false);
                    break;
            }
        }

        /// <summary>
        /// Hides the three sub-editors; the column editor is hidden too only when dbColumn is true.
        /// </summary>
        private void DontShowAnyFieldUserControls(bool dbColumn)
        {
            referenceFieldUserControl.Visible = false;
            baseFieldUserControl.Visible = false;
            interfaceReferenceFieldUserControl1.Visible = false;
            if (dbColumn)
            {
                dbColumnUserControl.Visible = false;
            }


        }
		
		public Size GetControlSize()
		{
			// Falls back to referenceFieldUserControl when none of the three is visible.
			UserControl control = referenceFieldUserControl;
			if(baseFieldUserControl.Visible)
				control = baseFieldUserControl;
			else if(referenceFieldUserControl.Visible)
				control = referenceFieldUserControl;
			else if(this.interfaceReferenceFieldUserControl1.Visible)
				control = this.interfaceReferenceFieldUserControl1;

			// With the designer layout, the base sub-editor at (0,250) sized 360x96 gives Right
			// 360 and Bottom 346, so the result is 360x346.
			return new Size(control.Right, control.Bottom);
		}


        /// <summary>
        /// Returns the provider whose HelpNamespace was last set by ActivateUserControl; before any
        /// activation this class has set none.
        /// </summary>
        public HelpProvider GetHelpProvider()
        {
            return this.helpProvider1;
        }


    }
}
