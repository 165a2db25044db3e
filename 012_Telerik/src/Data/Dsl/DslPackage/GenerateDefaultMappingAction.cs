namespace Telerik.Data.Dsl.DslPackage
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using Telerik.OpenAccess.Metadata;
    using Telerik.OpenAccess.SPI;
    using TeldaTor.Relational;

    /// <summary>
    /// Gives the model's bridge the default schema mapper and the ADO.NET provider of a backend.
    /// </summary>
    internal class GenerateDefaultMappingAction : IGenerateDefaultMappingAction
    {
        /// <summary>
        /// The invariant name of the first registered ADO.NET provider whose name contains the
        /// backend's name, or null when none is registered.
        /// </summary>
        public string GetProviderNameFor(Backend backend)
        {
            string name = backend.ToString();
            return DbProviderFactories.GetFactoryClasses().Rows.Cast<DataRow>()
                .Select(row => row["InvariantName"] as string)
                .FirstOrDefault(invariant => invariant != null && invariant.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public IDefaultSchemaMapper GetDefaultSchemaMapperFor(Backend backend)
        {
            return MappingHandler.GetDefaultSchemaMapper(backend);
        }
    }
}
