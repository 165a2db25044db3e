/*
 * Shows and edits how the selected persistent class takes part in inheritance: the base class, the
 * mapping strategy, the discriminator column and the discriminator value. Activate reads the class
 * currently held by the container and fills every control on the page. While code fills a control,
 * the guard flags keep that control's event handler from writing back to the model. User edits
 * reach the handlers, which write to the model through ChangeModel. A strategy change also copies
 * base-class members into derived classes, or removes them, inside a store transaction, recomputes
 * the hierarchy's tables and then refreshes the dependent controls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;

using System.Windows.Forms;

using Microsoft.VisualStudio.Modeling;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using System.Data.Common;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Atlas;

namespace Telerik.Data.Dsl.DslPackage
{
	/// <summary>
	/// Represents the controller responsible for the inheritance mapping page in the mapping details viewer.
	/// </summary>
	internal class InheritanceMappingsPageController : DetailsPageBaseController<InheritanceMappingsPage>
	{
		/// <summary>
		/// Always the first item in the discriminator column combo. Index 0 stands for it in
		/// BindDiscriminatorComboBox, and choosing it clears the discriminator column.
		/// </summary>
		const string NoneLiteral = "< None >";
		/// <summary>
		/// Always the second item in the discriminator column combo. Index 1 stands for it, and
		/// choosing it clears both the discriminator column and the discriminator value.
		/// </summary>
		const string DefaultLiteral = "< Default >";

		/// <summary>
		/// True while code sets DiscriminatorValueTextBox.Text, so the TextChanged handler does not
		/// copy that text into the model.
		/// </summary>
		bool falseFire = false;
		/// <summary>
		/// False while BindDiscriminatorComboBox rebuilds the items. Clearing and selecting items
		/// there raises SelectedIndexChanged, and that must not change the discriminator column.
		/// </summary>
		bool processDiscriminatorChanged = true;
		/// <summary>
		/// False while FillInheritanceComboBox repopulates the strategy combo, so its
		/// SelectedIndexChanged does not change the strategy or move members.
		/// </summary>
		bool processInheritanceStrategyChanged = true;
		/// <summary>
		/// False while DetermineDiscriminatorValueType sets the radio options. Otherwise checking
		/// the full-name option would overwrite the stored value with the full name.
		/// </summary>
		bool processDiscriminatorValueChanged = true;

		public InheritanceMappingsPageController(MappingDetailsViewContainer container)
			: base(container)
		{
		}

		/// <summary>
		/// Activate the view.
		/// </summary>
		public override void Activate()
		{
			base.Activate();

			this.View.InheritanceStrategyComboBox.Enabled = true;

			// The item may be null when no class is selected; DetermineInitialState then only
			// disables the controls.
			this.DetermineInitialState(this.Container.ClassDetailsEntry.OrmMetaModelItem);
		}

		/// <summary>
		/// Creates the inheritance mapping page.
		/// </summary>
		/// <returns>Newly created page control.</returns>
		protected override InheritanceMappingsPage CreateView()
		{
			InheritanceMappingsPage page = new InheritanceMappingsPage();

			// Handlers are wired once per view. Each one reads Container.ClassDetailsEntry when it
			// fires, so it acts on whichever class is selected at that moment.
			page.DiscriminatorValueTextBox.TextChanged += new EventHandler(this.discriminatorValueTextBox_TextChanged);
			page.DiscriminatorOptionFullName.CheckedChanged += new EventHandler(this.discriminatorOptionFullName_CheckedChanged);
			page.DiscriminatorColumnComboBox.SelectedIndexChanged += new EventHandler(this.discriminatorColumnComboBox_SelectedIndexChanged);
			page.InheritanceStrategyComboBox.SelectedIndexChanged += new EventHandler(this.inheritanceStrategyComboBox_SelectedIndexChanged);

			return page;
		}

		/// <summary>
		/// Determines the initial state of the controls on the page responsible for inheritance mapping.
		/// </summary>
		/// <param name="type">The type to use to determine initial state.</param>
		private void DetermineInitialState(MetaPersistentType type)
		{
			// With no type, the strategy and discriminator combos are not refilled.
			if (type == null)
			{
				this.View.EnableControls(false);
				this.View.EnableDiscriminatorValueControls(false);
				return;
			}

			// Controls are enabled only for a derived class whose base uses Horizontal. For
			// example, a class whose base is Vertical gets its controls disabled, and a root class
			// gets them disabled too.
			if (type.BaseType == null)
			{
				this.View.EnableControls(false);
				this.View.ChangeBaseTypeComboboxValue("No base class available");
			}
			else
			{
				this.View.ChangeBaseTypeComboboxValue(type.BaseType.FullName);
				if (type.BaseType.InheritanceStrategy == OpenAccess.InheritanceStrategy.Horizontal)
				{
					this.View.EnableControls(true);
				}
				else
				{
					this.View.EnableControls(false);
				}
			}

            this.ChangeStrategyImageAndDescription(type.InheritanceStrategy);

			this.BindDiscriminatorComboBox();

			// Clearing the box under falseFire keeps an empty string out of the model.
			// DetermineDiscriminatorValueType may refill it afterwards.
			this.falseFire = true; // Don't change.
			this.View.DiscriminatorValueTextBox.Text = String.Empty;
			this.falseFire = false;

            this.FillInheritanceComboBox(type);

			this.DetermineDiscriminatorValueType(type);
		}

		/// <summary>
		/// Determines the discriminator value type.
		/// </summary>
		/// <param name="type">The type.</param>
		private void DetermineDiscriminatorValueType(MetaPersistentType type)
		{			
			// Every radio change below would otherwise reach
			// discriminatorOptionFullName_CheckedChanged and call ChangeModel.
			this.processDiscriminatorValueChanged = false;
		
			// Value controls are enabled only when the class's own strategy is not Horizontal.
			this.View.EnableDiscriminatorValueControls(type.InheritanceStrategy != Telerik.OpenAccess.InheritanceStrategy.Horizontal);

			// The full-name option is shown when the value equals the full name or is the "{no}"
			// marker. For a type Ns.Car whose value is "Ns.Car", the full-name option is checked.
			if (type.FullName.Equals(type.DiscriminatorValue) || "{no}".Equals(type.DiscriminatorValue))
			{
				this.View.DiscriminatorOptionFullName.Checked = true;
			}
			else if (type.DiscriminatorValue != null)
			{
				// A custom value is shown in the text box under falseFire, so TextChanged does not
				// write the same value back.
				this.falseFire = true; // Don't change.
				this.View.DiscriminatorOptionCustom.Checked = true;
				this.View.DiscriminatorValueTextBox.Text = type.DiscriminatorValue.ToString();
				this.View.DiscriminatorValueTextBox.Enabled = true;
				this.falseFire = false;
			}
			else
			{
				// A null value is replaced with the full name directly in the model, and the
				// full-name option is checked.
				this.View.DiscriminatorOptionFullName.Checked = true;
                type.DiscriminatorValue = type.FullName;
			}

			this.processDiscriminatorValueChanged = true;
		}

		/// <summary>
		/// Occurs when the text in the Discriminator value text box changes.
		/// </summary>
		/// <param name="sender">Specifies the object from which this event has been triggered.</param>
		/// <param name="e">Contains more specific data about the event.</param>
		private void discriminatorValueTextBox_TextChanged(object sender, EventArgs e)
		{
			if (this.View.DiscriminatorValueTextBox.Text != null && !this.falseFire)
			{
				// Each text change stores the whole current text as the discriminator value.
				this.ChangeModel(() => this.Container.ClassDetailsEntry.OrmMetaModelItem.DiscriminatorValue = this.View.DiscriminatorValueTextBox.Text);
			}
		}

		/// <summary>
		/// Occurs when the selection in the inheritance strategy combobox changes.
		/// </summary>
		/// <param name="sender">Specifies the object from which this event has been triggered.</param>
		/// <param name="e">Contains more specific data about the event.</param>
		private void inheritanceStrategyComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Selection changes raised by FillInheritanceComboBox are ignored here.
			if (!this.processInheritanceStrategyChanged)
			{
				return;
			}

			if (this.Container.ClassDetailsEntry == null || this.Container.ClassDetailsEntry.OrmMetaModelItem == null)
			{
				return;
			}

			var selectedClass = this.Container.ClassDetailsEntry.OrmMetaModelItem;
			// The items are InheritanceStrategy values added by FillInheritanceComboBox, so the
			// cast matches them.
			var selectedStrategy = (OpenAccess.InheritanceStrategy)this.View.InheritanceStrategyComboBox.SelectedItem;

			// The model is written only when the strategy differs. The member copy or removal and
			// the refresh below run on every selection.
			if (selectedClass.InheritanceStrategy != selectedStrategy)
			{
				this.ChangeModel(() =>
				{
					selectedClass.InheritanceStrategy = selectedStrategy;

					// The discriminator is already invalid.
					if (selectedStrategy == InheritanceStrategy.Horizontal)
					{
						selectedClass.DiscriminatorColumn = null;
					}
				});
			}

			// Horizontal implements the base-class members in the inheritors; any other strategy
			// removes those implemented members again.
			if (selectedStrategy == Telerik.OpenAccess.InheritanceStrategy.Horizontal)
			{
				this.CopyAbstractClassMembersToInheritors(selectedClass);
			}
			else
			{
				this.RemoveAbstractClassMembersFromInheritors(selectedClass);
			}

			// Tables are recomputed after the members change. The picture, the discriminator combo
			// and the value options are then rebuilt for the new strategy.
			MetadataWorker.SetTablesForClassHierarcy(selectedClass);
			this.ChangeStrategyImageAndDescription(selectedStrategy);
			this.BindDiscriminatorComboBox();
			this.DetermineDiscriminatorValueType(selectedClass);
		}

		/// <summary>
		/// Does nothing without a DSL model or bridge. The three steps share one transaction, and
		/// one commit applies them together. First the class properties are implemented in the
		/// inheritors, then GUIDs are synchronized for the new members, then the metadata members
		/// are implemented in the derived types.
		/// </summary>
		private void CopyAbstractClassMembersToInheritors(MetaPersistentType selectedClass)
		{
			if (this.DslModel != null)
			{
				var bridge = this.DslModel.Bridge;
				if (bridge == null)
				{
					return;
				}

				var cls = bridge.GetClassForPersistentType(selectedClass);

				using (Transaction t = this.DslModel.Store.TransactionManager.BeginTransaction())
				{

					bridge.ImplementPropertiesFromMetaClass(cls, cls.Inheritors);
					bridge.SynchronizeGuidsForNewImplementedMembers(cls, cls.Inheritors);
					InheritanceWorker.ImplementHorizontalBaseClassMembersInDerivations(selectedClass, selectedClass.DerivedTypes);
					t.Commit();
				}
			}
		}

		/// <summary>
		/// Mirror of CopyAbstractClassMembersToInheritors: it removes the implemented properties
		/// and the metadata members from the derived types in one committed transaction.
		/// </summary>
		private void RemoveAbstractClassMembersFromInheritors(MetaPersistentType selectedClass)
		{
			if (this.DslModel != null)
			{
				var bridge = this.DslModel.Bridge;
				if (bridge == null)
				{
					return;
				}

				var cls = bridge.GetClassForPersistentType(selectedClass);
				using (Transaction t = this.DslModel.Store.TransactionManager.BeginTransaction())
				{
					bridge.RemoveImplementedPropertiesFromBaseClass(cls, cls.Inheritors);
					InheritanceWorker.RemoveHorizontalBaseClassMembersFromDerivations(selectedClass, selectedClass.DerivedTypes, bridge.Worker);
					t.Commit();
				}
			}
		}

		/// <summary>
		/// Changes the image and the description on the right of the inheritance strategy combobox..
		/// </summary>
		/// <param name="strategy">The strategy to use to determine the image and the description.</param>
		private void ChangeStrategyImageAndDescription(InheritanceStrategy strategy)
		{
			// Each known strategy loads its own diagram image and description text from resources;
			// any other value clears the picture and shows the default text.
			switch (strategy)
			{
				case InheritanceStrategy.Flat:
					this.View.InheritanceStrategyPicture.Image = DslPackageResourceManager.Default.GetObject("inheritanceDiagram03") as Image;
					this.View.InfoTextBox.Text = DslPackageResourceManager.Default.GetString("FlatMappingInfo");
					break;
				case InheritanceStrategy.Horizontal:
					this.View.InheritanceStrategyPicture.Image = DslPackageResourceManager.Default.GetObject("inheritanceDiagram02") as Image;
					this.View.InfoTextBox.Text = DslPackageResourceManager.Default.GetString("HorizontalMappingInfo");
					break;
				case InheritanceStrategy.Vertical:
					this.View.InheritanceStrategyPicture.Image = DslPackageResourceManager.Default.GetObject("inheritanceDiagram01") as Image;
					this.View.InfoTextBox.Text = DslPackageResourceManager.Default.GetString("VerticalMappingInfo");
					break;
				default:
					this.View.InheritanceStrategyPicture.Image = null;
					this.View.InfoTextBox.Text = DslPackageResourceManager.Default.GetString("DefaultMappingInfo");
					break;
			}
		}

		/// <summary>
		/// Populates the Discriminator column combobox.
		/// </summary>
		private void BindDiscriminatorComboBox()
		{
            // Suppresses discriminatorColumnComboBox_SelectedIndexChanged during the rebuild.
            this.processDiscriminatorChanged = false;

			var metaPersitentType = this.Container.ClassDetailsEntry.OrmMetaModelItem;

			var combobox = this.View.DiscriminatorColumnComboBox;
			// Re-adding the two literals first keeps None at index 0 and Default at index 1, with
			// the table columns after them.
			combobox.Items.Clear();
			combobox.Items.Add(NoneLiteral);
			combobox.Items.Add(DefaultLiteral);

			if (metaPersitentType == null)
			{
				return;
			}

            // Default mapping selects Default and locks the combo. Otherwise columns are listed
            // only for a class with a table and a strategy other than Horizontal, and the column
            // matching DiscriminatorColumn is selected.
            if (metaPersitentType.UseDefaultMapping)
            {
                combobox.SelectedItem = DefaultLiteral;
                combobox.Enabled = false;
            }
            else if (metaPersitentType.Table != null && metaPersitentType.InheritanceStrategy != InheritanceStrategy.Horizontal)
            {
                foreach (MetaColumn column in metaPersitentType.Table.Columns)
                {
                    var columnString = DetailsEditorHelper.PrepareColumnNameForUI(column);
                    var item = new ComboBoxMetaItem<MetaColumn>(column, columnString);
                    combobox.Items.Add(item);
                    if (metaPersitentType.DiscriminatorColumn == column)
                    {
                        combobox.SelectedItem = item;
                    }
                }
                combobox.Enabled = true;
            }

			// Nothing is selected when there is no column list or when the current discriminator
			// column is not in the table. The combo then falls back to None if the value is
			// "{no}", and to Default otherwise.
			if (combobox.SelectedItem == null)
			{
				if ("{no}".Equals(metaPersitentType.DiscriminatorValue))
				{
					combobox.SelectedIndex = 0;
				}
				else
				{
					combobox.SelectedIndex = 1;
				}
			}

			this.processDiscriminatorChanged = true;
		}

		/// <summary>
		/// Occurs when the full name option has been clicked.
		/// </summary>
		/// <param name="sender">Specifies the object from which this event has been triggered.</param>
		/// <param name="e">Contains more specific data about the event.</param>
		private void discriminatorOptionFullName_CheckedChanged(object sender, EventArgs e)
		{
			// Ignores checks set by DetermineDiscriminatorValueType.
			if (!this.processDiscriminatorValueChanged)
			{
				return;
			}

			// Only checking this option writes the model. A custom value arrives through the text
			// box handler instead.
			if (this.View.DiscriminatorOptionFullName.Checked)
			{
				this.ChangeModel(() => this.Container.ClassDetailsEntry.OrmMetaModelItem.DiscriminatorValue = this.Container.ClassDetailsEntry.OrmMetaModelItem.FullName);
			}
		}

		/// <summary>
		/// Determines what to show in the inheritance strategy combobox.
		/// </summary>
		/// <param name="type">The type to use.</param>
		private void FillInheritanceComboBox(MetaPersistentType type)
		{
			// Suppresses inheritanceStrategyComboBox_SelectedIndexChanged while the items are
			// replaced.
			this.processInheritanceStrategyChanged = false;

			this.View.InheritanceStrategyComboBox.Enabled = true;
			this.View.InheritanceStrategyComboBox.Items.Clear();

			// Default is always offered. A root class, or a class whose base is Horizontal, also
			// gets Horizontal; any other derived class gets Flat and Vertical. For example, a
			// class with a Vertical base gets Default, Flat and Vertical.
			this.View.InheritanceStrategyComboBox.Items.Add(Telerik.OpenAccess.InheritanceStrategy.Default);

			if (type.BaseType == null || type.BaseType.InheritanceStrategy == InheritanceStrategy.Horizontal)
			{
				this.View.InheritanceStrategyComboBox.Items.Add(Telerik.OpenAccess.InheritanceStrategy.Horizontal);
			}
			else
			{
				this.View.InheritanceStrategyComboBox.Items.Add(Telerik.OpenAccess.InheritanceStrategy.Flat);
				this.View.InheritanceStrategyComboBox.Items.Add(Telerik.OpenAccess.InheritanceStrategy.Vertical);
			}

			this.View.InheritanceStrategyComboBox.SelectedItem = type.InheritanceStrategy;
			this.processInheritanceStrategyChanged = true;
		}

		/// <summary>
		/// Occurs when the selection in the discriminator column combobox changes.
		/// </summary>
		/// <param name="sender">Specifies the object from which this event has been triggered.</param>
		/// <param name="e">Contains more specific data about the event.</param>
		private void discriminatorColumnComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignores changes raised by BindDiscriminatorComboBox.
			if (!this.processDiscriminatorChanged)
			{
				return;
			}

			var combobox = this.View.DiscriminatorColumnComboBox;
			// The None and Default entries are strings, so the cast yields null for them, and the
			// literal checks below handle them.
			var comboItem = combobox.SelectedItem as ComboBoxMetaItem<MetaColumn>;

			var selectedClass = this.Container.ClassDetailsEntry.OrmMetaModelItem;
			if (selectedClass == null)
			{
				return;
			}

			if (comboItem != null)
			{
				// A column is stored only when it differs. A "{no}" value is reset to empty
				// because a column now exists.
				if (selectedClass.DiscriminatorColumn != comboItem.Item)
				{
					this.ChangeModel(() =>
					{
						selectedClass.DiscriminatorColumn = comboItem.Item;
						if ("{no}".Equals(selectedClass.DiscriminatorValue))
						{
							selectedClass.DiscriminatorValue = String.Empty;
						}
					});
				}
			}
			else if (NoneLiteral.Equals(combobox.SelectedItem))
			{
				// None clears the column. For a root class, or a class with a Horizontal base, it
				// also stores "{no}", which later selects None in the combo and the full-name
				// option.
				this.ChangeModel(() =>
				{
					selectedClass.DiscriminatorColumn = null;
					if (selectedClass.BaseType == null || selectedClass.BaseType.InheritanceStrategy == InheritanceStrategy.Horizontal)
					{
						selectedClass.DiscriminatorValue = "{no}";
					}
				});
			}
			else if (DefaultLiteral.Equals(combobox.SelectedItem))
			{
				// Default clears both the column and the value, even when they were already clear.
				this.ChangeModel(() =>
				{
					selectedClass.DiscriminatorColumn = null;
					selectedClass.DiscriminatorValue = String.Empty;
				});
			}
		}
	}
}
