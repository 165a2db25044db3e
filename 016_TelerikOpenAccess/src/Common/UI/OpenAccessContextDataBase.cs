/*
 * Shared base for context entries offered on the domain service page. It loads endpoints and the
 * context type name lazily from the subclass on first use, sorts the endpoints once, and caches
 * both results. The Get methods join the included endpoints into semicolon-separated strings for
 * use by later steps.
 */
using System.Collections.Generic;
using System.Reflection;
using Telerik.OpenAccess.Util;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public abstract class OpenAccessContextDataBase : IContextData
    {
        private string contextName;
        private string selectedContextTypeName;
        private string rlinqFilePath;
        private string connectionStringName;
        private List<EndpointData> endpoints;
        /// <summary>
        /// Client access starts enabled; the other flags start false.
        /// </summary>
        private bool enableClientAccess = true;
        private bool enableODataEndPoints;
        private bool generateMetadataClasses;
        private string contextNamespace;
        private string assemblyName;

        protected abstract List<EndpointData> GetEndpoints();
        protected abstract string GetContextName();

        public string AssemblyName
        {
            get { return assemblyName; }
            set { assemblyName = value; }
        }

        public string ContextNamespace
        {
            get { return contextNamespace; }
            set { contextNamespace = value; }
        }

        public string RootNamespace { get; protected set; }

        public bool GenerateMetadataClasses
        {
            get { return generateMetadataClasses; }
            set { generateMetadataClasses = value; }
        }

        public bool EnableODataEndPoints
        {
            get { return enableODataEndPoints; }
            set { enableODataEndPoints = value; }
        }

        /// <summary>
        /// Asks the subclass on first read and caches the result; an empty or null name is fetched
        /// again on the next read.
        /// </summary>
        public string SelectedContextTypeName
        {
            get
            {
                if (string.IsNullOrEmpty(this.selectedContextTypeName))
                {
                    this.selectedContextTypeName = GetContextName();
                }
                return this.selectedContextTypeName;
            }
        }

        public string RlinqFilePath
        {
            get
            {
                return this.rlinqFilePath;
            }
            set
            {
                this.rlinqFilePath = value;
            }
        }

        public string ConnectionStringName
        {
            get
            {
                return this.connectionStringName;
            }
            set
            {
                this.connectionStringName = value;
            }
        }

        /// <summary>
        /// Built and sorted only on first read, so the same list instance is returned afterwards
        /// and edits to its endpoints persist.
        /// </summary>
        public List<EndpointData> Endpoints
        {
            get
            {
                if (endpoints == null)
                {
                    this.endpoints = this.GetEndpoints();
                    endpoints.Sort(new EndpointDataComparer());
                }

                return this.endpoints;
            }
        }

        public virtual string DisplayName
        {
            get { return this.SelectedContextTypeName; }
        }

        public virtual string ClassComment
        {
            get { return string.Empty; }
        }

        public string ContextName
        {
            get
            {
                return contextName;
            }
            set
            {
                contextName = value;
            }
        }

        public bool IsClientAccessEnabled
        {
            get
            {
                return this.enableClientAccess;
            }
            set
            {
                this.enableClientAccess = value;
            }
        }

        /// <summary>
        /// For example, included types A and B give "A;B;", and no included endpoints give an empty
        /// string.
        /// </summary>
        public string GetQueryableTypes()
        {
            string queryableTypes = string.Empty;
            foreach (EndpointData endpoint in this.Endpoints)
            {
                if (!endpoint.IsIncluded)
                {
                    continue;
                }
                queryableTypes += endpoint.PersistentType.Name + ";";
            }
            return queryableTypes;
        }

        public string GetQueryableClassNames()
        {
            string queryableNames = string.Empty;
            foreach (EndpointData endpoint in this.Endpoints)
            {
                if (!endpoint.IsIncluded)
                {
                    continue;
                }

                queryableNames += endpoint.EndPointName + ";";
            }
            return queryableNames;
        }

        /// <summary>
        /// Needs both included and editable, and puts the separator before each name: editable A
        /// and B give ";A;B".
        /// </summary>
        public string GetEditableEndPoints()
        {
            string editableEndPoints = string.Empty;
            foreach (EndpointData endpoint in this.Endpoints)
            {
                if (!endpoint.IsIncluded || !endpoint.IsEditable)
                {
                    continue;
                }

                editableEndPoints = editableEndPoints + ";" + endpoint.PersistentType.Name;
            }
            return editableEndPoints;
        }

        /// <summary>
        /// The HashSet drops duplicate namespaces, so the context namespace followed by endpoints
        /// in that same namespace and in N gives two names, each followed by a semicolon; null or
        /// empty context namespaces are skipped.
        /// </summary>
        public string GetRequiredNamespaces()
        {
            string namespaces = string.Empty;
            HashSet<string> uniqueNamespaces = new HashSet<string>();

            // Domain context namespace.
            if (!string.IsNullOrEmpty(this.ContextNamespace))
            {
                uniqueNamespaces.Add(this.ContextNamespace);
            }

            // Entities' namespace.
            foreach (EndpointData endpoint in this.Endpoints)
            {
                if (!endpoint.IsIncluded)
                {
                    continue;
                }

                uniqueNamespaces.Add(endpoint.PersistentType.Namespace);
            }

            // Concatenating into one string.
            foreach (string nspace in uniqueNamespaces)
            {
                namespaces += nspace + ";";
            }

            return namespaces;
        }
    }
}
