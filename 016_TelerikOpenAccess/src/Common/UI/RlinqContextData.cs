/*
 * Describes an .rlinq model file and builds its endpoint list by reading that file as XML. The
 * constructor requires a path to an existing file. GetEndpoints loads the file on every call,
 * reads the metadata container, the endpoint name map and the connection string name, and records
 * the model name and namespaces. GetContextName returns the model name, which stays empty until
 * GetEndpoints has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Represents data about an RLinq file.
    /// </summary>
    public partial class RlinqContextData : OpenAccessContextDataBase
    {
        private string modelName = string.Empty;
        /// <summary>
        /// Initializes a new instance of the RlinqContextData class with the specified remote rlinq path.
        /// </summary>
        /// <param name="rlinqPath">The remote rlinq path.</param>
        public RlinqContextData(string assemblyName, string rlinqPath)
        {
            // An empty path is also rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(rlinqPath))
            {
                throw new ArgumentNullException("rlinqPath");
            }

            if (!File.Exists(rlinqPath))
            {
                throw new FileNotFoundException("Rlinq file cannot be loaded.", rlinqPath);
            }

            this.AssemblyName = assemblyName;
            this.RlinqFilePath = rlinqPath;
        }

        protected override List<EndpointData> GetEndpoints()
        {
            var doc = new XmlDocument();
            // With no resolver set, the XmlDocument does not fetch external DTDs or entities that
            // the file references.
            doc.XmlResolver = null;
            doc.Load(this.RlinqFilePath);

            var metaModel = RlinqReaderHelper.GetContainerFromXmlDocument(doc);
            var endpointNamesMap = RlinqReaderHelper.GetEndpointNames(doc);
            this.ConnectionStringName = RlinqReaderHelper.GetConnectionNameFromXml(doc);

            var result = new List<EndpointData>();
            this.modelName = metaModel.Name;
            this.ContextNamespace = metaModel.DefaultNamespace;
            this.RootNamespace = metaModel.RootNamespace;

            foreach (var persistentType in metaModel.PersistentTypes)
            {
                string endpointName = string.Empty;
                endpointNamesMap.TryGetValue(persistentType.FullName, out endpointName);

                // Fallback lookup by the name without the default namespace. With DefaultNamespace
                // "Shop.Model" and type "Shop.Model.Order", the prefix "Shop.Model." is removed,
                // leaving "Order". Replace removes every occurrence of the prefix, not only a
                // leading one. Types whose names do not contain the prefix get no second lookup.
                if (string.IsNullOrEmpty(endpointName))
                {
                    string typeName = string.Empty;
                    string nmspcName = string.Empty;
                    if (!string.IsNullOrEmpty(metaModel.DefaultNamespace))
                    {
                        nmspcName = metaModel.DefaultNamespace + ".";
                    }

                    if (!string.IsNullOrEmpty(nmspcName) && persistentType.FullName.Contains(nmspcName))
                    {
                        typeName = persistentType.FullName.Replace(nmspcName, "");
                    }
                    
                    if (!string.IsNullOrEmpty(typeName))
                    {
                        endpointNamesMap.TryGetValue(typeName, out endpointName);
                    }
                }

                if (!string.IsNullOrEmpty(endpointName))
                {
                    var pt = new EndpointData(persistentType, endpointName);
                    result.Add(pt);
                }
            }

            return result;
        }

        protected override string GetContextName()
        {
            return this.modelName;
        }

        public override string DisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(this.RlinqFilePath))
	            {
                    return string.Empty;
	            }
                // Shows only the file name, without its directory.
                return Path.GetFileName(this.RlinqFilePath);
            }
        }
    }
}
