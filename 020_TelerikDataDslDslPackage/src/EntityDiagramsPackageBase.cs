/*
 * Registers the .rlinq entity designer with Visual Studio through attributes: the editor factory,
 * the toolbox tab and items, the related .diagram file and the binding path. On package
 * initialization it also wires up the editor factory, the toolbox helper and the command set.
 * Initialize runs the base modeling setup first and then creates the shared toolboxHelper. Both
 * toolbox overrides delegate to that helper, so they depend on Initialize having run. The class is
 * abstract, and EntityDiagramsPackage derives from it and calls this Initialize through
 * base.Initialize.
 */
namespace Telerik.Data.Dsl.DslPackage
{
	using System.Collections.Generic;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Shell;

	/// <summary>
	/// Base package that registers the editor factory, the toolbox and the command set of the designer.
	/// </summary>
	[global::Microsoft.VisualStudio.Shell.ProvideEditorFactory(typeof(EntityDiagramsEditorFactory), 103, TrustLevel = global::Microsoft.VisualStudio.Shell.Interop.__VSEDITORTRUSTLEVEL.ETL_AlwaysTrusted)]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@InheritanceToolToolboxItem;Telerik.OpenAccess.Dsl.10.dll", "Telerik.Data.Dsl.DslPackage.InheritanceToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "ConnectInheritanceF1Keyword", "@InheritanceToolToolboxBitmap;Telerik.OpenAccess.Dsl.10.dll", 16711935)]
	[global::Microsoft.VisualStudio.Modeling.Shell.ProvideXmlEditorChooserBlockSxSWithXmlEditor("EntityDiagrams", typeof(EntityDiagramsEditorFactory))]
	[global::Microsoft.VisualStudio.Shell.PackageRegistration(RegisterUsing = global::Microsoft.VisualStudio.Shell.RegistrationMethod.CodeBase, UseManagedResourcesOnly = true)]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxGroup("@Designer ToolboxToolboxTab;Telerik.OpenAccess.Dsl.10.dll", "Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab")]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@DomainClassToolToolboxItem;Telerik.OpenAccess.Dsl.10.dll", "Telerik.Data.Dsl.DslPackage.DomainClassToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "MetaClassF1Keyword", "@DomainClassToolToolboxBitmap;Telerik.OpenAccess.Dsl.10.dll", 16711935)]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@InterfaceToolToolboxItem;Telerik.OpenAccess.Dsl.10.dll", "Telerik.Data.Dsl.DslPackage.InterfaceToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "InterfaceTool", "@InterfaceToolToolboxBitmap;Telerik.OpenAccess.Dsl.10.dll", 16711935)]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@CommentToolToolboxItem;Telerik.OpenAccess.Dsl.10.dll", "Telerik.Data.Dsl.DslPackage.CommentToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "CommentF1Keyword", "@CommentToolToolboxBitmap;Telerik.OpenAccess.Dsl.10.dll", 16711935)]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@AssociationToolToolboxItem;Telerik.OpenAccess.Dsl.10.dll", "Telerik.Data.Dsl.DslPackage.AssociationToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "ConnectAssociationF1Keyword", "@AssociationToolToolboxBitmap;Telerik.OpenAccess.Dsl.10.dll", 16711935)]
	[global::Microsoft.VisualStudio.Shell.DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\10.0")]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@CommentsReferenceToolToolboxItem;Telerik.OpenAccess.Dsl.10.dll", "Telerik.Data.Dsl.DslPackage.CommentsReferenceToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "CommentsReferenceTypesF1Keyword", "@CommentsReferenceToolToolboxBitmap;Telerik.OpenAccess.Dsl.10.dll", 16711935)]
	[global::Microsoft.VisualStudio.Shell.ProvideEditorExtension(typeof(EntityDiagramsEditorFactory), ".rlinq", 50)]
	[global::Microsoft.VisualStudio.Modeling.Shell.ProvideRelatedFile(".rlinq", ".diagram", ProjectSystem = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", FileOptions = global::Microsoft.VisualStudio.Modeling.Shell.RelatedFileType.FileName)]
	[global::Microsoft.VisualStudio.Modeling.Shell.ProvideRelatedFile(".rlinq", ".diagram", ProjectSystem = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", FileOptions = global::Microsoft.VisualStudio.Modeling.Shell.RelatedFileType.FileName)]
	[global::Microsoft.VisualStudio.Modeling.Shell.RegisterAsDslToolsEditor]
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::Microsoft.VisualStudio.Modeling.Shell.ProvideBindingPath]
	internal abstract class EntityDiagramsPackageBase : ModelingPackage
	{
		// Assigned only in Initialize. Both toolbox overrides dereference it without a null check,
		// so it must be set before the shell asks for toolbox items.
		protected global::Telerik.Data.Dsl.EntityDiagramsToolboxHelper toolboxHelper;

		// The order of steps matters: base setup comes first, and toolboxHelper is assigned before
		// SetupDynamicToolbox, so the helper exists when toolbox work begins.
		protected override void Initialize()
		{
			// ModelingPackage setup must run first so the package's services are available to the
			// factory, helper and command set built below.
			base.Initialize();
			// Registers one factory instance that holds this package. The shell uses it to open
			// .rlinq documents, matching the ProvideEditorExtension registration above.
			this.RegisterEditorFactory(new EntityDiagramsEditorFactory(this));
			// The helper receives this package as its owner. CreateToolboxItems and
			// GetToolboxItemData forward to it.
			toolboxHelper = new global::Telerik.Data.Dsl.EntityDiagramsToolboxHelper(this);
			// The command set is kept only in a local variable, so the package holds no reference
			// to it after Initialize returns.
			EntityDiagramsCommandSet commandSet = new EntityDiagramsCommandSet(this);
			// Construction alone is not enough; Initialize must be called to set up the command
			// set.
			commandSet.Initialize();
			// Runs last, after toolboxHelper has been assigned.
			SetupDynamicToolbox();
		}

		protected override IList<ModelingToolboxItem> CreateToolboxItems()
		{
			// Item construction is delegated entirely to the helper, and its list is returned
			// unchanged.
			return toolboxHelper.CreateToolboxItems();
		}

		protected override object GetToolboxItemData(string itemId, global::System.Windows.Forms.DataFormats.Format format)
		{
			// Looks up the data for one toolbox item, by its id and the requested clipboard
			// format, again through the helper.
			return toolboxHelper.GetToolboxItemData(itemId, format);
		}
	}
}
