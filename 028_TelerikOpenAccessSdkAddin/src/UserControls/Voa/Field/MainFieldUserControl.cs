/*
 * Shows at most one of three field-mapping editors, which share one position in the Mapping group
 * box, chosen by the field's category code. ActivateUserControl hides the other two, activates the
 * chosen editor with the metadata and field, and copies that editor's HelpNamespace into this
 * control's own help provider. GetHelpProvider hands that provider to the host. When no editor
 * matches or the field is null, all three are hidden.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Field
{
	/// <summary>
	/// Summary description for MainFieldUserControl.
	/// </summary>
	internal class MainFieldUserControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox GroupBoxMapping;
		
		/// <summary>
		/// These three editors sit at the same location (8, 16), so visibility alone decides which
		/// one the user sees.
		/// </summary>
		private BaseReferenceFieldUserControl	baseReferenceFieldUserControl;
		private ReferencesUserControl			referencesUserControl;
		private MapUserControl					mapUserControl;

		System.Windows.Forms.HelpProvider		helpProvider1;
		VSMetadata metadata;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public MainFieldUserControl()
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
			this.GroupBoxMapping = new System.Windows.Forms.GroupBox();
			this.referencesUserControl = new ReferencesUserControl();
			this.baseReferenceFieldUserControl = new BaseReferenceFieldUserControl();
			this.mapUserControl = new MapUserControl();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.GroupBoxMapping.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupBoxMapping
			// 
			this.GroupBoxMapping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GroupBoxMapping.Controls.Add(this.referencesUserControl);
			this.GroupBoxMapping.Controls.Add(this.mapUserControl);
			this.GroupBoxMapping.Controls.Add(this.baseReferenceFieldUserControl);
			this.GroupBoxMapping.Location = new System.Drawing.Point(3, 0);
			this.GroupBoxMapping.Name = "GroupBoxMapping";
			this.GroupBoxMapping.Size = new System.Drawing.Size(365, 711);
			this.GroupBoxMapping.TabIndex = 0;
			this.GroupBoxMapping.TabStop = false;
			this.GroupBoxMapping.Text = "Mapping";
			// 
			// referencesUserControl
			// 
			this.referencesUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.referencesUserControl.Location = new System.Drawing.Point(8, 16);
			this.referencesUserControl.Name = "referencesUserControl";
			this.referencesUserControl.Size = new System.Drawing.Size(349, 695);
			this.referencesUserControl.TabIndex = 1;
			// 
			// baseReferenceFieldUserControl
			// 
			this.baseReferenceFieldUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.baseReferenceFieldUserControl.Location = new System.Drawing.Point(8, 16);
			this.baseReferenceFieldUserControl.Name = "baseReferenceFieldUserControl";
			this.baseReferenceFieldUserControl.Size = new System.Drawing.Size(349, 529);
			this.baseReferenceFieldUserControl.TabIndex = 0;
			// 
			// mapUserControl
			// 
			this.mapUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.mapUserControl.Location = new System.Drawing.Point(8, 16);
			this.mapUserControl.Name = "mapUserControl";
			this.mapUserControl.Size = new System.Drawing.Size(349, 593);
			this.mapUserControl.TabIndex = 2;
			// 
			// MainFieldUserControl
			// 
			this.Controls.Add(this.GroupBoxMapping);
			this.Name = "MainFieldUserControl";
			this.Size = new System.Drawing.Size(368, 727);
			this.GroupBoxMapping.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// fullTypeItem is passed only to referencesUserControl; the other editors receive just the
		/// metadata and field.
		/// </summary>
		public void ActivateUserControl(VSMetadata metadata, IMdField mdField, string fullTypeItem)
		{
			this.metadata = metadata;

			if (mdField != null)
			{
				int category = 0;
				category = mdField.getCategory();

				// Routing: categories 4 to 6 go to the base reference editor, 7 to the references
				// editor, 8 depends on the component type code, and 9 to the map editor.
				switch (category)
				{
					case 4:
					case 5:
					case 6:
						referencesUserControl.Visible = false;
						mapUserControl.Visible = false;
						baseReferenceFieldUserControl.ActivateUserControl(metadata, mdField);
						baseReferenceFieldUserControl.Visible = true;
						helpProvider1.HelpNamespace = baseReferenceFieldUserControl.GetHelpProvider().HelpNamespace;
						break;
					case 7:
						baseReferenceFieldUserControl.Visible = false;
						mapUserControl.Visible = false;
						referencesUserControl.ActivateUserControl(metadata, mdField, fullTypeItem);
						referencesUserControl.Visible = true;
						helpProvider1.HelpNamespace = referencesUserControl.GetHelpProvider().HelpNamespace;
						break;
					case 8:
						int type = mdField._getFieldComponentTypeCode();
						// For category 8, component codes -1, 17, 43 and 48 use the references
						// editor; for example, code 43 shows referencesUserControl and takes its
						// help namespace.
						if ((type == -1) || 
							(type == 17) ||
							(type == 43) ||
							(type == 48))
						{
							baseReferenceFieldUserControl.Visible = false;
							mapUserControl.Visible = false;
							referencesUserControl.ActivateUserControl(metadata, mdField, fullTypeItem);
							referencesUserControl.Visible = true;
							helpProvider1.HelpNamespace = referencesUserControl.GetHelpProvider().HelpNamespace;
						}
						else 
							if (type == 0)
						{
							// Component code 0 shows no editor at all.
							DontShowAnyFieldUserControls();
						}
						else
						{
							// Any other component code in category 8 falls back to the base
							// reference editor, as categories 4 to 6 do.
							referencesUserControl.Visible = false;
							mapUserControl.Visible = false;
							baseReferenceFieldUserControl.ActivateUserControl(metadata, mdField);
							baseReferenceFieldUserControl.Visible = true;
							helpProvider1.HelpNamespace = baseReferenceFieldUserControl.GetHelpProvider().HelpNamespace;
						}
						break;
					case 9:
						referencesUserControl.Visible = false;
						baseReferenceFieldUserControl.Visible = false;
						mapUserControl.ActivateUserControl(metadata, mdField);
						mapUserControl.Visible = true;
						helpProvider1.HelpNamespace = mapUserControl.GetHelpProvider().HelpNamespace;
						break;
					// Categories outside 4 to 9 show no editor.
					default:
						DontShowAnyFieldUserControls();
						break;
				}
			}
			else
			{
				// A null field hides every editor.
				DontShowAnyFieldUserControls();
			}
		}

		/// <summary>
		/// Only hides the editors; helpProvider1 keeps the HelpNamespace of whichever editor was
		/// last activated.
		/// </summary>
		private void DontShowAnyFieldUserControls()
		{
			baseReferenceFieldUserControl.Visible = false;
			referencesUserControl.Visible = false;
			mapUserControl.Visible = false;
		}

		/// <summary>
		/// Returns the same provider instance each time; its HelpNamespace changes with every
		/// activation that selects an editor.
		/// </summary>
		public HelpProvider GetHelpProvider()
		{
			return helpProvider1;
		}
	}
}
