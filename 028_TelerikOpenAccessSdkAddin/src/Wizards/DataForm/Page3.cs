/*
 * Wizard page where the user picks a persistent class and how its objects are obtained, either
 * from a query text or from a web-method request, and which then builds an ObjectProvider for the
 * designer of the item that page 1 added. The nested FormParameter keeps the choices between
 * visits. Page3_Load calls InitializeParam, which fills the controls from FormParameter and from
 * pages 1 and 2. PerformWork1 copies the control values back into FormParameter, and PerformWork2
 * turns them into the component exposed by AddedComponent. Initialize must run before the page
 * loads, because the handlers and InitializeParam read theWizard.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using EnvDTE;
using ProjectItem = EnvDTE.ProjectItem;
using System.Xml.Serialization;
using InsideVSNet.WizardLibrary;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
	/// <summary>
	/// Determine Result Method (Query or Request) and the Persistenttype
	/// </summary>
	[ComVisible(false)]
	internal class Page3 : System.Windows.Forms.UserControl, InsideVSNet.WizardLibrary.IWizardPage
	{
		/// <summary>
		/// Holds the page's settings so they survive between InitializeParam and the two
		/// PerformWork steps.
		/// </summary>
		internal class FormParameter
		{
			bool usePrivateScope;

			/// <summary>
			/// ArrayList of DictionaryEntry items; the SelectedClass setter matches each Key
			/// against Type.FullName, and the getter returns the Value.
			/// </summary>
			ArrayList persclasses;
			int selectedClassIndex;

			string resultType;
			string resultName="";
			string selectStatement;
			string whereCondition;
			string webMethod;

			public FormParameter()
			{
				InitObjectProvider();
			}

			/// <summary>
			/// Rebuilds the class list from page 1 (page index 0). Each value there is an object[]
			/// whose element 1 is a bool and element 0 is the stored value; only entries whose bool
			/// is false are kept, and they are sorted by key. Any exception swaps in the list from
			/// BuildKeyDataList(null). An empty result gets one "&lt;empty&gt;" placeholder so the
			/// combo box always has an item.
			/// </summary>
			public void InitLists(InsideVSNet.WizardLibrary.WizardLibrary theWizard)
			{
				InitObjectProvider();

				try
				{
					Page1 p1 = null;

					p1 = (Page1)theWizard.getPage(null,0);
					if (p1!=null)
					{
						persclasses = new ArrayList();
						foreach (DictionaryEntry entry in p1.ExistingPersistentClasses)
						{
							object[] values=entry.Value as object[];
							if (!(bool)values[1])
							{
								persclasses.Add(new DictionaryEntry(entry.Key, values[0]));
							}
						}
						persclasses.Sort(new PersistentTypeNameComparer());
					}
				}
				catch (Exception)
				{
					persclasses = Telerik.OpenAccess.Sdk.Addin.Design.DesignHelper.BuildKeyDataList(null);
				}

				if (persclasses.Count == 0)
					persclasses.Add(new Telerik.OpenAccess.Sdk.Addin.Design.KeyDataAsStringAndObject("<empty>", null));

				// The index always restarts at 0, so a class chosen on an earlier visit is not
				// kept.
				selectedClassIndex=0;
			}

			/// <summary>
			/// Resets UsePrivateScope to true and ResultType to "Query" on every call, but fills
			/// the two statements only while they are null. The SelectStatement and WhereCondition
			/// getters call this, so reading either one also resets those two values.
			/// </summary>
			public void InitObjectProvider()
			{
				usePrivateScope = true;

				resultType = ObjectProvider.ResultMethodType.Query.ToString();

				if (selectStatement==null)
				{
					selectStatement = "SELECT * FROM %AliasName%Extent AS x";
				}
				if (whereCondition==null)
				{
					whereCondition = "SELECT * FROM %AliasName%Extent AS x";
				}
			}

			public bool UsePrivateScope
			{
				get
				{
					return usePrivateScope;
				}
				set
				{
					usePrivateScope = value;
				}
			}

			public object Persclasses
			{
				get
				{
					return persclasses;
				}
			}

			public int SelectedClassIndex
			{
				get
				{
					return selectedClassIndex;
				}
				set
				{
					selectedClassIndex = value;
				}
			}

			/// <summary>
			/// Any failure, such as an index out of range or an item that is not a DictionaryEntry,
			/// makes the getter return null.
			/// </summary>
			public object SelectedClass
			{
				get
				{
					try
					{
						DictionaryEntry entry = (DictionaryEntry) 
							persclasses[selectedClassIndex];
						return entry.Value;

					}
					catch (Exception ex)
					{
						ex.ToString();
					}
					return null;
				}
				// Falls back to index 0 unless the value is a Type whose FullName equals a key.
				// For example, with sorted keys [Shop.Customer, Shop.Order], assigning
				// typeof(Shop.Order) selects index 1.
				set 
				{
					selectedClassIndex=0;
					if (value!=null)
					{
						if (persclasses!=null)
						{
							Type type = value as Type;
							if (type!=null)
							{
								int index=0;
								foreach (object obj in persclasses)
								{
									DictionaryEntry entry = (DictionaryEntry) obj;
									if (entry.Key.Equals(type.FullName))
									{
										selectedClassIndex=index;
										break;
									}
									index++;
								}
							}
						}
					}
				}
			}

			public string ResultType
			{
				get
				{
					return resultType;
				}
				set
				{
					resultType=value;
				}
			}

			public string ResultName 
			{
				get
				{
					return resultName;
				}
				set
				{
					resultName=value;
				}
			}

			public string WebMethod
			{
				get
				{
					return webMethod;
				}
				set
				{
					webMethod=value;
				}
			}

			public string SelectStatement 
			{
				get
				{
					InitObjectProvider();
					return selectStatement;
				}
				set
				{
					selectStatement=value;
				}
			}

			public string WhereCondition 
			{
				get
				{
					InitObjectProvider();
					return whereCondition;
				}
				set
				{
					whereCondition=value;
				}
			}

		}

		private System.Windows.Forms.ComboBox comboBoxResultType;
		private System.Windows.Forms.ComboBox comboPersClass;
		private System.Windows.Forms.CheckBox checkBoxUsePrivate;
		private Wizard theWizard;
		/// <summary>
		/// While false, the SelectedIndexChanged handlers do nothing, so binding data sources in
		/// InitializeParam does not fire their logic.
		/// </summary>
		private bool initialized;
		private FormParameter param;
		/// <summary>
		/// Query template that still holds the %AliasName% placeholder. It is rewritten with the
		/// chosen class name whenever the class changes.
		/// </summary>
		private string origQuery;
		/// <summary>
		/// The default select statement read from FormParameter; used to detect an unedited query.
		/// </summary>
		private string initialQuery;
		private ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		public Page3()
		{
			InitializeComponent();

			this.HelpRequested +=new HelpEventHandler(Page3_HelpRequested);

			this.SuspendLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Forwards F1 help to the wizard, which requires Initialize to have set theWizard.
		/// </summary>
		private void Page3_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			theWizard.WizardLibrary_HelpRequested(sender, hlpevent);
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
			this.components = new System.ComponentModel.Container();
			this.resMethodLabel = new System.Windows.Forms.Label();
			this.comboBoxResultType = new System.Windows.Forms.ComboBox();
			this.comboPersClass = new System.Windows.Forms.ComboBox();
			this.pClassLabel = new System.Windows.Forms.Label();
			this.checkBoxUsePrivate = new System.Windows.Forms.CheckBox();
			this.labelChoosePersistentClass = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.textBoxNamedSet = new System.Windows.Forms.TextBox();
			this.textBoxQuery = new System.Windows.Forms.TextBox();
			this.comboBoxWebMethod = new System.Windows.Forms.ComboBox();
			this.labelNamedSet = new System.Windows.Forms.Label();
			this.groupBoxQuery = new System.Windows.Forms.GroupBox();
			this.labelQueryCondition = new System.Windows.Forms.Label();
			this.groupBoxRequest = new System.Windows.Forms.GroupBox();
			this.labelWebMethod = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.groupBoxQuery.SuspendLayout();
			this.groupBoxRequest.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// resMethodLabel
			// 
			this.resMethodLabel.Location = new System.Drawing.Point(16, 80);
			this.resMethodLabel.Name = "resMethodLabel";
			this.resMethodLabel.Size = new System.Drawing.Size(88, 17);
			this.resMethodLabel.TabIndex = 33;
			this.resMethodLabel.Text = "Result Method";
			// 
			// comboBoxResultType
			// 
			this.comboBoxResultType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxResultType.Location = new System.Drawing.Point(128, 80);
			this.comboBoxResultType.Name = "comboBoxResultType";
			this.comboBoxResultType.Size = new System.Drawing.Size(352, 21);
			this.comboBoxResultType.TabIndex = 31;
			this.comboBoxResultType.Text = "Select result method";
			this.toolTip1.SetToolTip(this.comboBoxResultType, "How to build the set of objects.");
			this.comboBoxResultType.SelectedIndexChanged += new System.EventHandler(this.comboBoxResultType_SelectedIndexChanged);
			// 
			// comboPersClass
			// 
			this.comboPersClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboPersClass.Location = new System.Drawing.Point(128, 56);
			this.comboPersClass.Name = "comboPersClass";
			this.comboPersClass.Size = new System.Drawing.Size(352, 21);
			this.comboPersClass.TabIndex = 30;
			this.comboPersClass.Text = "Select a persistent class.";
			this.toolTip1.SetToolTip(this.comboPersClass, "Persistent class to be handled by the generated data form.");
			this.comboPersClass.SelectedIndexChanged += new System.EventHandler(this.comboPersClass_SelectedIndexChanged);
			// 
			// pClassLabel
			// 
			this.pClassLabel.Location = new System.Drawing.Point(16, 56);
			this.pClassLabel.Name = "pClassLabel";
			this.pClassLabel.Size = new System.Drawing.Size(112, 17);
			this.pClassLabel.TabIndex = 29;
			this.pClassLabel.Text = "Persistent Class";
			// 
			// checkBoxUsePrivate
			// 
			this.checkBoxUsePrivate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxUsePrivate.Checked = true;
			this.checkBoxUsePrivate.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxUsePrivate.Location = new System.Drawing.Point(128, 32);
			this.checkBoxUsePrivate.Name = "checkBoxUsePrivate";
			this.checkBoxUsePrivate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBoxUsePrivate.Size = new System.Drawing.Size(352, 24);
			this.checkBoxUsePrivate.TabIndex = 28;
			this.checkBoxUsePrivate.Text = "use a private transaction context";
			this.toolTip1.SetToolTip(this.checkBoxUsePrivate, "Check if the data form should use a local, private transaction context.");
			this.checkBoxUsePrivate.Visible = false;
			// 
			// labelChoosePersistentClass
			// 
			this.labelChoosePersistentClass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelChoosePersistentClass.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(32)), ((System.Byte)(5)));
			this.labelChoosePersistentClass.Location = new System.Drawing.Point(16, 16);
			this.labelChoosePersistentClass.Name = "labelChoosePersistentClass";
			this.labelChoosePersistentClass.Size = new System.Drawing.Size(456, 16);
			this.labelChoosePersistentClass.TabIndex = 35;
			this.labelChoosePersistentClass.Text = "Choose the persistent class and how to determine the resulting objects";
			// 
			// textBoxNamedSet
			// 
			this.textBoxNamedSet.AcceptsReturn = true;
			this.textBoxNamedSet.AcceptsTab = true;
			this.textBoxNamedSet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxNamedSet.Location = new System.Drawing.Point(128, 112);
			this.textBoxNamedSet.Name = "textBoxNamedSet";
			this.textBoxNamedSet.Size = new System.Drawing.Size(352, 20);
			this.textBoxNamedSet.TabIndex = 36;
			this.toolTip1.SetToolTip(this.textBoxNamedSet, "A name to identify different results in an ObjectContainer.");
			this.textBoxNamedSet.WordWrap = false;
			// 
			// textBoxQuery
			// 
			this.textBoxQuery.AcceptsReturn = true;
			this.textBoxQuery.AcceptsTab = true;
			this.textBoxQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxQuery.Location = new System.Drawing.Point(120, 16);
			this.textBoxQuery.Multiline = true;
			this.textBoxQuery.Name = "textBoxQuery";
			this.textBoxQuery.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxQuery.Size = new System.Drawing.Size(352, 88);
			this.textBoxQuery.TabIndex = 35;
			this.textBoxQuery.Text = "SELECT * FROM %AliasName%Extent AS x;";
			this.toolTip1.SetToolTip(this.textBoxQuery, "An OQL Query to specify the query result.");
			this.textBoxQuery.WordWrap = false;
			// 
			// comboBoxWebMethod
			// 
			this.comboBoxWebMethod.Location = new System.Drawing.Point(120, 24);
			this.comboBoxWebMethod.Name = "comboBoxWebMethod";
			this.comboBoxWebMethod.Size = new System.Drawing.Size(352, 21);
			this.comboBoxWebMethod.TabIndex = 38;
			this.toolTip1.SetToolTip(this.comboBoxWebMethod, "The method of an ASP.NET WebService");
			this.comboBoxWebMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxWebMethod_SelectedIndexChanged);
			this.comboBoxWebMethod.Validated += new System.EventHandler(this.groupBoxRequest_Validated);
			// 
			// labelNamedSet
			// 
			this.labelNamedSet.Location = new System.Drawing.Point(16, 112);
			this.labelNamedSet.Name = "labelNamedSet";
			this.labelNamedSet.Size = new System.Drawing.Size(84, 24);
			this.labelNamedSet.TabIndex = 37;
			this.labelNamedSet.Text = "Result Name";
			// 
			// groupBoxQuery
			// 
			this.groupBoxQuery.Controls.Add(this.labelQueryCondition);
			this.groupBoxQuery.Controls.Add(this.textBoxQuery);
			this.groupBoxQuery.Location = new System.Drawing.Point(8, 136);
			this.groupBoxQuery.Name = "groupBoxQuery";
			this.groupBoxQuery.Size = new System.Drawing.Size(480, 112);
			this.groupBoxQuery.TabIndex = 38;
			this.groupBoxQuery.TabStop = false;
			// 
			// labelQueryCondition
			// 
			this.labelQueryCondition.Location = new System.Drawing.Point(8, 16);
			this.labelQueryCondition.Name = "labelQueryCondition";
			this.labelQueryCondition.Size = new System.Drawing.Size(96, 24);
			this.labelQueryCondition.TabIndex = 36;
			this.labelQueryCondition.Text = "Query-Condition";
			// 
			// groupBoxRequest
			// 
			this.groupBoxRequest.Controls.Add(this.labelWebMethod);
			this.groupBoxRequest.Controls.Add(this.comboBoxWebMethod);
			this.groupBoxRequest.Location = new System.Drawing.Point(8, 136);
			this.groupBoxRequest.Name = "groupBoxRequest";
			this.groupBoxRequest.Size = new System.Drawing.Size(480, 112);
			this.groupBoxRequest.TabIndex = 39;
			this.groupBoxRequest.TabStop = false;
			// 
			// labelWebMethod
			// 
			this.labelWebMethod.Location = new System.Drawing.Point(8, 24);
			this.labelWebMethod.Name = "labelWebMethod";
			this.labelWebMethod.Size = new System.Drawing.Size(84, 24);
			this.labelWebMethod.TabIndex = 37;
			this.labelWebMethod.Text = "WebMethod";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// Page3
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.groupBoxRequest);
			this.Controls.Add(this.groupBoxQuery);
			this.Controls.Add(this.labelNamedSet);
			this.Controls.Add(this.textBoxNamedSet);
			this.Controls.Add(this.labelChoosePersistentClass);
			this.Controls.Add(this.resMethodLabel);
			this.Controls.Add(this.comboBoxResultType);
			this.Controls.Add(this.comboPersClass);
			this.Controls.Add(this.pClassLabel);
			this.Controls.Add(this.checkBoxUsePrivate);
			this.Name = "Page3";
			this.Size = new System.Drawing.Size(496, 256);
			this.Load += new System.EventHandler(this.Page3_Load);
			this.groupBoxQuery.ResumeLayout(false);
			this.groupBoxQuery.PerformLayout();
			this.groupBoxRequest.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region IWizardPage Member

		/// <summary>
		/// The cast throws if the wizard is not a Wizard.
		/// </summary>
		public void Initialize(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
			theWizard = (Wizard) baseWizard;
		}

		/// <summary>
		/// Disables the wizard and captures the mouse while the controls are repopulated, and
		/// releases both at the end.
		/// </summary>
		public void InitializeParam(Wizard baseWizard)
		{
			initialized=false;
			baseWizard.Enabled=false;
			baseWizard.Capture=true;

			if (param==null)
			{
                param = new FormParameter();
			}
			
			checkBoxUsePrivate.Checked=param.UsePrivateScope;

			// The query text is read before InitLists runs. Reading WhereCondition also resets
			// ResultType to "Query", so initResultType below matches "Query".
			textBoxQuery.Text=param.WhereCondition;
			initialQuery=param.SelectStatement;
			origQuery = param.WhereCondition;


			param.InitLists(baseWizard);

			comboPersClass.DisplayMember="Key";
			comboPersClass.ValueMember="Value";
			// Binds the ArrayList of DictionaryEntry items: the keys are shown and the values are
			// read back as the Type.
			comboPersClass.DataSource=param.Persclasses;
			comboPersClass.SelectedIndex= param.SelectedClassIndex;

			textBoxNamedSet.Text=param.ResultName;

			// webMethods
			if (theWizard.webMethods != null)
			{
				comboBoxWebMethod.DataSource = theWizard.webMethods;
				if (theWizard.webMethods.Length>0)
				{
					comboBoxWebMethod.SelectedIndex=0;
				}
			}


			initResultType();

			// Recovers a template from the current condition. With class Order, "SELECT * FROM
			// OrderExtent AS x WHERE x.Id>1" starts with the substituted default, so origQuery
			// becomes "SELECT * FROM %AliasName%Extent AS x WHERE x.Id>1". A condition that
			// matches neither case stays literal, and later class changes then keep its text
			// unchanged.
			try
			{
				Type type = (Type) ((DictionaryEntry)comboPersClass.SelectedItem).Value;
				string typeName = type.Name;
				string no_origQuery = initialQuery.Replace("%AliasName%",typeName);
				if (param.WhereCondition.Equals(no_origQuery))
				{
					origQuery = initialQuery;
				}
				else if (param.WhereCondition.IndexOf(no_origQuery)==0)
				{
					origQuery = initialQuery + param.WhereCondition.Substring(no_origQuery.Length);
				}
			}
			catch (Exception)
			{
			}

			// The handlers are enabled and then called by hand, so the query text and group-box
			// visibility follow the bound selections.
			initialized=true;

			comboPersClass_SelectedIndexChanged(null,null);

			comboBoxResultType_SelectedIndexChanged(null,null);

			baseWizard.Capture=false;
			baseWizard.Enabled=true;
		}

		/// <summary>
		/// Offers "Request" only when the wizard uses web services. The selection is reset to -1
		/// and then set to the entry equal to param.ResultType; if no entry matches, nothing is
		/// selected and the result-type handler changes nothing.
		/// </summary>
		private void initResultType()
		{
			string[] items;
			if (theWizard.usesWebservices)
			{
				items = new string[]{"Query","Request"};
			}
			else
			{
				items = new string[]{"Query"};
			}
			comboBoxResultType.DataSource=items;
			comboBoxResultType.SelectedIndex = -1;

			// set the ResultType
			if (param!=null)
			{
				if (param.ResultType!=null)
				{
					for (int loc=0; loc<items.Length; loc++)
					{
						if (items[loc]==param.ResultType)
						{
							comboBoxResultType.SelectedIndex=loc;
							break;
						}
					}
				}
			}
		}

		public void PageEntered()
		{
		}

		public void PageLeaved()
		{
		}

		/// <summary>
		/// Blocks Next only when the Request group is enabled and no web method is selected.
		/// </summary>
		public bool VerifyNext()
		{
			return groupBoxRequestValidate();
		}

		public void PerformWork1(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
			param.SelectedClassIndex = comboPersClass.SelectedIndex;
			param.UsePrivateScope=checkBoxUsePrivate.Checked;

			// Stores the combo's display text, which PerformWork2 compares against "Query" and
			// "Request".
			param.ResultType=comboBoxResultType.Text;
		
			// The query text is stored even when Request is chosen.
			param.WhereCondition=textBoxQuery.Text;

			param.ResultName = textBoxNamedSet.Text;

			if (comboBoxWebMethod.SelectedIndex>=0)
			{
				param.WebMethod=(string)comboBoxWebMethod.SelectedItem;
			}
			else
			{
				param.WebMethod=null;
			}
		}

		/// <summary>
		/// Opens page 1's added item in designer view and uses its window object as the
		/// IDesignerHost. If any step fails, the host stays null and no component is created.
		/// </summary>
		public void PerformWork2(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
			IDesignerHost idesignerHost=null;
			Window window	   = null;

			#region open designer
			try
			{
				Page1 p1=null;
				p1 = (Page1)baseWizard.getPage(null,0);
				if (p1!=null)
				{
					ProjectItem objectProviderItem;
					objectProviderItem = p1.AddedProjectItem;
					if (objectProviderItem!=null)
					{
						window			  = objectProviderItem.Open(EnvDTE.Constants.vsViewKindDesigner);
						object objectProviderDesigner  = window.Object;
						idesignerHost	  = (IDesignerHost)objectProviderDesigner;
					}
				}
			}
			catch (Exception)
			{
			}
			#endregion


			Page2 p2=null;
			try
			{
				// Page 2 is fetched relative to this page with offset -1.
				p2 = (Page2) baseWizard.getPage(this,-1);
			}
			catch (Exception)
			{
			}

			#region create ObjectProvider

			if (idesignerHost!=null)
			{
				try
				{
					ObjectProvider helper=null;
					// The provider is created on the designer host's container.
					helper = new ObjectProvider(idesignerHost.Container);
					if (p2!=null)
					{
						// A new helper type gets the project's default namespace as a prefix; an
						// existing one is used by the name as given.
						if (p2.CreateNewHelper)
						{
							Model.VAProject vap = theWizard.theActiveProject;
							string nsPrefix = vap.GetDefaultNamespace();
							helper.ObjectContextProviderTypeName = nsPrefix + "." + p2.HelperTypeName;
						}
						else
						{
							helper.ObjectContextProviderTypeName = p2.HelperTypeName;
						}
					}
					helper.UsePrivateObjectContext = param.UsePrivateScope;
					try
					{
						helper.BaseType = (Type) (param.SelectedClass);
					}
					catch (Exception)
					{
					}

					// A result type other than "Query" or "Request" leaves ResultMethod at the
					// provider's default.
					if (param.ResultType.Equals("Query"))
					{
						helper.ResultMethod = ObjectProvider.ResultMethodType.Query;
					}
					else if (param.ResultType.Equals("Request"))
					{
						helper.ResultMethod = ObjectProvider.ResultMethodType.Request;
					}
	
					helper.OQLStatement = param.WhereCondition;
					helper.ResultName = param.ResultName;
					helper.RequestName = param.WebMethod;

					// Assigned only after every property is set; any exception leaves the previous
					// value in place.
					addedComponent = helper;
				}
				catch (Exception exc)
				{
					exc.Message.ToString();
				}
			}
			#endregion

			if (window!=null)
				window.Activate();
		}

		public int SelectedClassIndex
		{
			get
			{
				return comboPersClass.SelectedIndex;
			}
		}


		/// <summary>
		/// Copies the combo's current index into param before reading, so the result follows the
		/// live selection.
		/// </summary>
		public Type SelectedClass
		{
			get
			{
				if (param!=null)
				{
					param.SelectedClassIndex=SelectedClassIndex;
					return (Type)param.SelectedClass;
				}
				return null;
			}
		}

        private ObjectProvider addedComponent;

        public ObjectProvider AddedComponent
        {
            get { return addedComponent; }
        }




		public void ShowHelp()
		{
		}


		#endregion

		#region Events

		/// <summary>
		/// Substitutes the short Type.Name for %AliasName% in origQuery, replacing whatever is in
		/// the text box. For example, class Order turns "SELECT * FROM %AliasName%Extent AS x" into
		/// "SELECT * FROM OrderExtent AS x". It then passes the index to the next page (offset 1)
		/// as a Page4.
		/// </summary>
		private void comboPersClass_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			if (initialized)
			{
				if (comboPersClass.SelectedIndex>=0)
				{
					if (comboPersClass.SelectedItem != null)
					{
						if (origQuery != null)
						{
							try
							{
								Type type = (Type) ((DictionaryEntry)comboPersClass.SelectedItem).Value;
								string typeName = type.Name;
								textBoxQuery.Text = origQuery.Replace("%AliasName%",typeName);
							}
							catch (Exception)
							{
							}
						}

						try
						{
							((Page4)theWizard.getPage(this,1)).SelectedClassIndex = comboPersClass.SelectedIndex;
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// Hides both groups and then shows exactly one. "Query" shows the query box; any other
		/// item shows the request box and runs its validation at once.
		/// </summary>
		private void comboBoxResultType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (initialized)
			{
				if (comboBoxResultType.SelectedIndex>=0)
				{
					if (comboBoxResultType.SelectedItem != null)
					{
						string s = (string) comboBoxResultType.SelectedItem;

						groupBoxQuery.Visible=false;
						groupBoxRequest.Visible=false;
						groupBoxRequest.Enabled=false;
						textBoxQuery.Enabled=false;

						if (s.Equals("Query"))
						{
							textBoxQuery.Enabled=true;
							groupBoxQuery.Visible=true;
						}
						else
						{
							groupBoxRequest.Visible=true;
							groupBoxRequest.Enabled=true;
							try
							{
								groupBoxRequestValidate();
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
		}

		private void groupBoxRequest_Validated(object sender, System.EventArgs e)
		{
			groupBoxRequestValidate();
		}
		/// <summary>
		/// Sets an error on the web-method combo when a request needs one; the empty string clears
		/// the error.
		/// </summary>
		bool groupBoxRequestValidate()
		{
			bool ok=true;
			if (groupBoxRequest.Enabled && comboBoxWebMethod.SelectedIndex<0)
			{
				errorProvider1.SetError(comboBoxWebMethod,"A webmethod is required.");
				ok = false;	
			}
			else
			{
				errorProvider1.SetError(comboBoxWebMethod,"");
			}
			return ok;		

		}
	
		private void Page3_Load(object sender, System.EventArgs e)
		{
			this.InitializeParam(theWizard);
		}


		#endregion

		/// <summary>
		/// Sorts DictionaryEntry items by their string keys with string.CompareTo, which depends on
		/// the current culture. Keys that are not strings count as null, and two null or empty keys
		/// compare equal.
		/// </summary>
		internal class PersistentTypeNameComparer : System.Collections.IComparer
		{
			#region IComparer Members

			public int Compare(object x, object y)
			{
				DictionaryEntry e1 = (DictionaryEntry) x;
				DictionaryEntry e2 = (DictionaryEntry) y;

				string s1 = e1.Key as string;
				string s2 = e2.Key as string;

				if (!(string.IsNullOrEmpty(s1) && string.IsNullOrEmpty(s2)))
					return s1.CompareTo(s2);

				return 0;
			}

			#endregion
		}

		private void comboBoxWebMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private System.Windows.Forms.Label labelNamedSet;
		private System.Windows.Forms.TextBox textBoxNamedSet;
		private System.Windows.Forms.GroupBox groupBoxQuery;
		private System.Windows.Forms.Label labelQueryCondition;
		private System.Windows.Forms.TextBox textBoxQuery;
		private System.Windows.Forms.GroupBox groupBoxRequest;
		private System.Windows.Forms.Label labelWebMethod;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.ComboBox comboBoxWebMethod;
		private System.Windows.Forms.Label resMethodLabel;
		private System.Windows.Forms.Label pClassLabel;
		private System.Windows.Forms.Label labelChoosePersistentClass;

		#region IWizardPage Member


		public string HeadingLabel
		{
			get
			{
				return "Generate an ObjectProvider";
			}
		}

		public string DescriptionLabel
		{
			get
			{
				return "The ObjectProvider specifies which objects are to be displayed.";
			}
		}

		/// <summary>
		/// Reuses page 1's icon and returns null if that lookup fails.
		/// </summary>
		public Image Icon
		{
			get 
			{ 
				try
				{
					Page1 p1 = null;
					p1 = (Page1)theWizard.getPage(null,0);
					return p1.Icon;
				}
				catch (Exception)
				{
				}
				
				return null;
			}
		}

		#endregion

	}
}
