/*
 * Lets the user edit a many-to-many collection field mapping in a Windows Forms panel.
 * ActivateUserControl stores the metadata, field and item type, and splits the field's mapping
 * into fieldMM and fieldMMinv through RelationshipHelper. It hands fieldMM to the
 * relation-properties child. When fieldMM exists, it also builds one link table that the foreign
 * key and join table children share, then rebuilds the inverse-field binding. Binding changes save
 * the project through ControlChangedEvent. changeToManyToMany picks an inverse field from the
 * candidates that getPossibleManyToManyInverseFields collects across the element class and its
 * persistent superclasses.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using static Telerik.OpenAccess.Sdk.Design.Core.AddinDefs;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using TeldaTor.DataObjects.tools.workbench.model;
using MdHelperForJOT;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// Summary description for NToMUserControl.
	/// </summary>
	internal partial class NToMUserControl : System.Windows.Forms.UserControl
	{
		// field categories as returned by IMdField.getCategory()
		private const int CategoryCollection = 5;
		/// <summary>
		/// CategoryCollection marks a one-to-many inverse in changeToManyToMany, and CategorySet
		/// filters the candidate inverse fields in getPossibleManyToManyInverseFields.
		/// </summary>
		private const int CategorySet = 7;

		private System.Windows.Forms.Label LabelCollectionFieldOfOtherSide;
		private System.Windows.Forms.ComboBox ComboBoxCollectionFieldOfOtherSide;
		// controls -> mdField
		private MdComboBox bindCollectionFieldOfOtherSide;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		// State
		private string fullItemType;
		private IMdField mdField;
		/// <summary>
		/// Filled by analyzeFieldMapping on each activation; either may be null afterwards, and
		/// only fieldMM is passed on to the child controls.
		/// </summary>
		private IMdField fieldMM, fieldMMinv;
		private RelationPropertiesUserControl relationPropertiesUserControl;
		private System.Windows.Forms.GroupBox groupBox1;
		private HelpProvider helpProvider1;

		private bool relationshipExists;

		/// <summary>
		/// Replaced on each activation that has a fieldMM, so the foreign key and join table
		/// controls edit the same link table object.
		/// </summary>
		private IMdLinkTable mdLinkTable;

		private ForeignKeyReferenceUserControl foreignKeyReferenceUserControl;

		private JoinTableUserControl joinTableUserControl;

		private VSMetadata metadata;
		
		private bool allowSave = true;

		public NToMUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			helpProvider1.HelpNamespace = "http://help.vendor.example/orm/mapping-properties-many-to-many-reference.html";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelCollectionFieldOfOtherSide = new System.Windows.Forms.Label();
			this.ComboBoxCollectionFieldOfOtherSide = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.joinTableUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.JoinTableUserControl();
			this.foreignKeyReferenceUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.ForeignKeyReferenceUserControl();
			this.relationPropertiesUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field.RelationPropertiesUserControl();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelCollectionFieldOfOtherSide
			// 
			this.LabelCollectionFieldOfOtherSide.Location = new System.Drawing.Point(8, 24);
			this.LabelCollectionFieldOfOtherSide.Name = "LabelCollectionFieldOfOtherSide";
			this.LabelCollectionFieldOfOtherSide.Size = new System.Drawing.Size(112, 16);
			this.LabelCollectionFieldOfOtherSide.TabIndex = 0;
			this.LabelCollectionFieldOfOtherSide.Text = "Inverse field:";
			// 
			// ComboBoxCollectionFieldOfOtherSide
			// 
			this.ComboBoxCollectionFieldOfOtherSide.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider1.SetHelpKeyword(this.ComboBoxCollectionFieldOfOtherSide, "InverseField");
			this.helpProvider1.SetHelpNavigator(this.ComboBoxCollectionFieldOfOtherSide, System.Windows.Forms.HelpNavigator.Topic);
			this.ComboBoxCollectionFieldOfOtherSide.Location = new System.Drawing.Point(128, 24);
			this.ComboBoxCollectionFieldOfOtherSide.Name = "ComboBoxCollectionFieldOfOtherSide";
			this.helpProvider1.SetShowHelp(this.ComboBoxCollectionFieldOfOtherSide, true);
			this.ComboBoxCollectionFieldOfOtherSide.Size = new System.Drawing.Size(160, 21);
			this.ComboBoxCollectionFieldOfOtherSide.TabIndex = 1;
			this.ComboBoxCollectionFieldOfOtherSide.Text = "comboBox1";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.joinTableUserControl);
			this.groupBox1.Controls.Add(this.foreignKeyReferenceUserControl);
			this.groupBox1.Controls.Add(this.relationPropertiesUserControl);
			this.groupBox1.Controls.Add(this.LabelCollectionFieldOfOtherSide);
			this.groupBox1.Controls.Add(this.ComboBoxCollectionFieldOfOtherSide);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(328, 639);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "m:n Collection";
			// 
			// joinTableUserControl
			// 
			this.joinTableUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.joinTableUserControl.Location = new System.Drawing.Point(6, 389);
			this.joinTableUserControl.Name = "joinTableUserControl";
			this.joinTableUserControl.Size = new System.Drawing.Size(316, 240);
			this.joinTableUserControl.TabIndex = 13;
			// 
			// foreignKeyReferenceUserControl
			// 
			this.foreignKeyReferenceUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.foreignKeyReferenceUserControl.Location = new System.Drawing.Point(6, 109);
			this.foreignKeyReferenceUserControl.Name = "foreignKeyReferenceUserControl";
			this.foreignKeyReferenceUserControl.Size = new System.Drawing.Size(316, 285);
			this.foreignKeyReferenceUserControl.TabIndex = 12;
			// 
			// relationPropertiesUserControl
			// 
			this.relationPropertiesUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.relationPropertiesUserControl.Location = new System.Drawing.Point(10, 55);
			this.relationPropertiesUserControl.Name = "relationPropertiesUserControl";
			this.relationPropertiesUserControl.Size = new System.Drawing.Size(296, 48);
			this.relationPropertiesUserControl.TabIndex = 11;
			
			// 
			// NToMUserControl
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "NToMUserControl";
			this.Size = new System.Drawing.Size(328, 645);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The child controls are activated before DisposeControls and CreateControls rebuild the
		/// inverse-field binding. When fieldMM is null, mdLinkTable and the two link table controls
		/// keep whatever an earlier activation gave them.
		/// </summary>
		public void ActivateUserControl(VSMetadata metadata, IMdField _mdField, String _fullItemType)
		{
			this.metadata = metadata;
			this.mdField = _mdField;
			this.fullItemType = _fullItemType;

			//analyze field mapping (both map fields are stored in internal state)
			RelationshipHelper.analyzeFieldMapping(mdField, ref fieldMM, ref fieldMMinv);
			String thisQName = mdField.getQName();

			if (fieldMM != null && fieldMMinv != null)
			{
				String qname = fieldMM.getQName();
				String qnameInv = fieldMMinv.getQName();
			}
			
			// Receives fieldMM even when it is null.
			relationPropertiesUserControl.ActivateUserControl(metadata, fieldMM,Relationship.ManyToMany);
			if (fieldMM != null)
			{
				mdLinkTable = new MdLinkTable();
				// The new link table is filled from fieldMM before either child control reads it.
				fieldMM._initMdLinkTable(mdLinkTable);
				foreignKeyReferenceUserControl.ActivateUserControl(metadata, fieldMM, mdLinkTable);				
				joinTableUserControl.ActivateUserControl(metadata, fieldMM, mdLinkTable);
			}

			DisposeControls();
			CreateControls();
		}
		private void DisposeControls()
		{			
			
			// The null check lets this run on the first activation before any binding exists, and
			// clearing the field makes a repeated call do nothing.
			if (bindCollectionFieldOfOtherSide != null)
			{
				bindCollectionFieldOfOtherSide.Dispose();
				bindCollectionFieldOfOtherSide.changedEventHandler -= new System.EventHandler(ControlChangedEvent);
				bindCollectionFieldOfOtherSide = null;
			}
		}

		/// <summary>
		/// Save failures go to ExceptionHelper instead of escaping into the Windows Forms event
		/// dispatch.
		/// </summary>
		public void ControlChangedEvent(object sender, System.EventArgs e)
		{
			try
			{
				if (allowSave)
				{
					MdProjectHelper.SaveMdProject(metadata);
				}
			}
			catch (Exception ex)
			{
				ExceptionHelper.HandleException(ex);
			}
		}

		/// <summary>
		/// Returns false when the element class cannot be resolved or no candidate fits; otherwise
		/// it sets the persistence modifier to 0 and returns true. The inverse search runs only
		/// when the field has no inverse name or its inverse is a collection-category field.
		/// </summary>
		private bool changeToManyToMany()
		{
			IMdClass detailMdClass = mdField._getColElementTypeMdClass();

			if (detailMdClass == null) return false;

			IMdField invField = mdField._getInverseField();

			bool invFieldIsOne2ManyToFake = (invField != null && invField.getCategory() == CategoryCollection);
			if (mdField.getInverseStr() == null || invFieldIsOne2ManyToFake)
			{
				ArrayList possibleInverseFields = getPossibleManyToManyInverseFields();
				bool isError = true;
				// The first candidate wins if it has no inverse, if its inverse is a fake
				// one-to-many field (which is then cleared), or if it already points back to
				// mdField; the element class's own fields come before superclass fields.
				foreach (IMdField candidateField in possibleInverseFields)
				{
					invField = candidateField._getInverseField();
					bool fakeInverseExists = (invField is IFakeOne2ManyField);
					if (invField == null || fakeInverseExists || invField._getFieldWeAreInverseFor() == mdField)
					{
						// delete fake if nessecary
						if (fakeInverseExists)
						{
							candidateField.setInverseStr(null);
						}

						mdField.setInverseStr(candidateField.getName());
						isError = false;
						break;
					}
				}

				// problem could not asign inverse
				if (isError)
				{
					return false;
				}
			}

			// convert to ManyToMany
			mdField.setPersistenceModifierInt(0);			
			return true;
		}

		
		#region Utility - getPossibleInverseFields
		/// <summary>
		/// Walks from the element class up through _getPcSuperclassMdClass until null. Example: for
		/// a field on A holding B elements, it collects every set-category field of B or B's
		/// superclasses whose elements are A. mdField itself is excluded, which matters when A and
		/// B are the same class.
		/// </summary>
		ArrayList getPossibleManyToManyInverseFields()
		{
			ArrayList possibleInverseFields = new ArrayList();
			IMdClass masterMdClass = mdField._getMdClass();
			IMdClass detailMdClass = mdField._getColElementTypeMdClass();			
			while (detailMdClass != null)
			{
				IList fieldList = detailMdClass.getFieldList();
				int numberOfFields = fieldList.Count;
				for (int i = 0; i < numberOfFields; i++)
				{
					IMdField field = (IMdField)fieldList[i];
					if (field.getCategory() == CategorySet
						&& field._getColElementTypeMdClass() == masterMdClass
						&& field != mdField)
					{
						possibleInverseFields.Add(field);
					}
				}
				detailMdClass = detailMdClass._getPcSuperclassMdClass();
			}
			return possibleInverseFields;
		}
		#endregion		

		/// <summary>
		/// A null result means no error; only relationshipExists is checked.
		/// </summary>
		public string GetErrorText()
		{
			if (!this.relationshipExists)
			{
				return "Please implement opposite side first!";
			}

			return null;
		}

		public HelpProvider GetHelpProvider()
		{
			return helpProvider1;
		}
	}
}
