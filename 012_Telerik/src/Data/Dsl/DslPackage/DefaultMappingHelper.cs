#region Using Directives

using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.SPI;

#endregion

namespace Telerik.Data.Dsl.DslPackage
{
	internal static class DefaultMappingHelper
	{
		/// <summary>
		/// Forwards the model metadata, backend configuration and bridge worker to the shared
		/// default-mapping routine.
		/// </summary>
		internal static void ProccessDefaultMapModel(EntityDiagramsDocData docData)
		{
			Telerik.OpenAccess.Common.UI.DefaultMappingHelper.ProccessDefaultMapModel(docData.Model.OpenAccessMetadata, docData.Model.Settings.BackendConfigurationSettings.BackendConfiguration, docData.DslBridge.Worker);
		}

		internal static MetadataContainer GetDefaultMappedContainer(DefaultMappingSettings options)
		{
			return Telerik.OpenAccess.Common.UI.DefaultMappingHelper.GetDefaultMappedContainer(options);
		}

		internal static IDefaultMappedSchema GetDefaultMappedSchema(DefaultMappingSettings options)
		{
			return Telerik.OpenAccess.Common.UI.DefaultMappingHelper.GetDefaultMappedSchema(options);
		}

		internal static void FilLPersistentTypeWithDefaultValues(MetaPersistentType originalType, MetadataContainer defaultMappedContainer)
		{
			Telerik.OpenAccess.Common.UI.DefaultMappingHelper.FilLPersistentTypeWithDefaultValues(originalType, defaultMappedContainer);
		}

		internal static void FilLPersistentTypeWithDefaultValues(MetaPersistentType originalType, MetaPersistentType defaultMappedType)
		{
			Telerik.OpenAccess.Common.UI.DefaultMappingHelper.FilLPersistentTypeWithDefaultValues(originalType, defaultMappedType);
		}
	}
}
