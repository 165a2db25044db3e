#pragma warning disable 1591

namespace Telerik.Data.Dsl.DslPackage
{
	/// <summary>DslPackage package attributes</summary>
	[global::Microsoft.VisualStudio.Shell.PackageRegistrationAttribute(UseManagedResourcesOnly = true, RegisterUsing = global::Microsoft.VisualStudio.Shell.RegistrationMethod.CodeBase)]
	[global::Microsoft.VisualStudio.Shell.DefaultRegistryRootAttribute("Software\\Microsoft\\VisualStudio\\12.0")]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxGroup("@Designer ToolboxToolboxTab;Telerik.OpenAccess.Dsl.12.dll", "Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab")]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@InterfaceToolToolboxItem;Telerik.OpenAccess.Dsl.12.dll", "Telerik.Data.Dsl.DslPackage.InterfaceToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "InterfaceTool", "@InterfaceToolToolboxBitmap;Telerik.OpenAccess.Dsl.12.dll", 16711935, Index=1)]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@CommentToolToolboxItem;Telerik.OpenAccess.Dsl.12.dll", "Telerik.Data.Dsl.DslPackage.CommentToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "CommentF1Keyword", "@CommentToolToolboxBitmap;Telerik.OpenAccess.Dsl.12.dll", 16711935, Index=2)]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@AssociationToolToolboxItem;Telerik.OpenAccess.Dsl.12.dll", "Telerik.Data.Dsl.DslPackage.AssociationToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "ConnectAssociationF1Keyword", "@AssociationToolToolboxBitmap;Telerik.OpenAccess.Dsl.12.dll", 16711935, Index=3)]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@InheritanceToolToolboxItem;Telerik.OpenAccess.Dsl.12.dll", "Telerik.Data.Dsl.DslPackage.InheritanceToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "ConnectInheritanceF1Keyword", "@InheritanceToolToolboxBitmap;Telerik.OpenAccess.Dsl.12.dll", 16711935, Index=4)]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@CommentsReferenceToolToolboxItem;Telerik.OpenAccess.Dsl.12.dll", "Telerik.Data.Dsl.DslPackage.CommentsReferenceToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "CommentsReferenceTypesF1Keyword", "@CommentsReferenceToolToolboxBitmap;Telerik.OpenAccess.Dsl.12.dll", 16711935, Index=5)]
	[global::Microsoft.VisualStudio.Shell.ProvideStaticToolboxItem("Telerik.Data.Dsl.DslPackage.Designer ToolboxToolboxTab", "@DomainClassToolToolboxItem;Telerik.OpenAccess.Dsl.12.dll", "Telerik.Data.Dsl.DslPackage.DomainClassToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "MetaClassF1Keyword", "@DomainClassToolToolboxBitmap;Telerik.OpenAccess.Dsl.12.dll", 16711935, Index=0)]
	[global::Microsoft.VisualStudio.Shell.ProvideEditorFactory(typeof(global::Telerik.Data.Dsl.DslPackage.EntityDiagramsEditorFactory), 103, TrustLevel=global::Microsoft.VisualStudio.Shell.Interop.__VSEDITORTRUSTLEVEL.ETL_AlwaysTrusted)]
	[global::Microsoft.VisualStudio.Shell.ProvideEditorExtension(typeof(global::Telerik.Data.Dsl.DslPackage.EntityDiagramsEditorFactory), ".rlinq", 50)]
	[global::Microsoft.VisualStudio.Shell.ProvideEditorLogicalView(typeof(global::Telerik.Data.Dsl.DslPackage.EntityDiagramsEditorFactory), "{7651A702-06E5-11D1-8EBD-00A0C90F26EA}")]
	[global::Microsoft.VisualStudio.Modeling.Shell.ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute("EntityDiagrams", typeof(global::Telerik.Data.Dsl.DslPackage.EntityDiagramsEditorFactory))]
	[global::Microsoft.VisualStudio.Modeling.Shell.ProvideBindingPath()]
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::Microsoft.VisualStudio.Modeling.Shell.ProvideRelatedFile(".rlinq", ".diagram", ProjectSystem="{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", FileOptions=global::Microsoft.VisualStudio.Modeling.Shell.RelatedFileType.FileName)]
	[global::Microsoft.VisualStudio.Modeling.Shell.ProvideRelatedFile(".rlinq", ".diagram", ProjectSystem="{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", FileOptions=global::Microsoft.VisualStudio.Modeling.Shell.RelatedFileType.FileName)]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="This is a generated file.")]
	[global::Microsoft.VisualStudio.Modeling.Shell.RegisterAsDslToolsEditor()]
	internal abstract class EntityDiagramsPackageBase : Microsoft.VisualStudio.Modeling.Shell.ModelingPackage
	{
		
		/// <summary>
		/// The toolbox helper used to work with toolbox items.
		/// </summary>
		protected global::Telerik.Data.Dsl.EntityDiagramsToolboxHelper toolboxHelper;
		
		/// <summary>
		/// This function is called when the package is sited, in order for the subclass to perform custom initialization.
		/// </summary>
		protected override void Initialize()
		{
			// The base package must be initialized before registering the editor factory and
			// creating the toolbox helper, which take this package as a service provider.
			base.Initialize();
			this.RegisterEditorFactory(new global::Telerik.Data.Dsl.DslPackage.EntityDiagramsEditorFactory(this));
			// CreateToolboxItems and GetToolboxItemData use this helper, so it must exist before
			// the toolbox is set up below.
			this.toolboxHelper = new global::Telerik.Data.Dsl.EntityDiagramsToolboxHelper(this);
			global::Telerik.Data.Dsl.DslPackage.EntityDiagramsCommandSet commandSet = new global::Telerik.Data.Dsl.DslPackage.EntityDiagramsCommandSet(this);
			commandSet.Initialize();
			// Runs last because it asks the base class for toolbox items, which depends on the
			// helper created above.
			this.SetupDynamicToolbox();
		}
		
		/// <summary>
		/// Called by the DslPackageModelingPackage base class to get a list of ModelingToolboxItem objects to be
		/// displayed in the toolbox when the DSL Diagram Document is active.
		/// </summary>
		protected override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem> CreateToolboxItems()
		{
			// This function may be called several times since it depends on which editor(s) are open. 
			// There is no need to cache the list since DslPackageModelingPackage.CreateToolBoxItems does this.
			try
			{
				// The base class may call this several times depending on which editors are open;
				// the list is not cached here.
				return this.toolboxHelper.CreateToolboxItems();
			}
			catch (global::System.Exception)
			{
				// Exceptions are rethrown unchanged with their stack trace preserved.
				throw;
			}
		}
		
		/// <summary>
		/// Called by the DslPackageModelingPackage base class when an in-place toolbox item is dragged over a diagram. 
		/// This function may be called several times, each time with a format to specify how to return the data. 
		/// For each call, return null if your package can't create the data in the specified format.
		/// </summary>
		protected override object GetToolboxItemData(string itemId, global::System.Windows.Forms.DataFormats.Format format)
		{
			// This function may be called several times, each time with a format to specify how to return the data. 
			// For each call, return null if your package can't create the data in the specified format.
			return this.toolboxHelper.GetToolboxItemData(itemId, format);
		}
	}
}
