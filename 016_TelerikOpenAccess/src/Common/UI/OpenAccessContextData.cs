/*
 * Describes a context type found by reflection and builds its endpoint list from the context's
 * metadata container. The container is loaded on the first read of MetaModel and then cached.
 * GetEndpoints reads the namespaces from the container and keeps only those persistent types that
 * the context maps to a non-empty entity set name. GetContextName returns the type's simple name.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Represents data about an OpenAccessContext.
    /// </summary>
    public class OpenAccessContextData : OpenAccessContextDataBase
    {
        private Type contextType;
        private MetadataContainer metaModel;
        /// <summary>
        /// Initializes a new instance of the OpenAccessContextData class with the specified remote OpenAccessContextName.
        /// </summary>
        /// <param name="openAccessContextType">The remote OpenAccessContext name.</param>
        public OpenAccessContextData(Type openAccessContextType)
        {
            if (openAccessContextType == null)
            {
                throw new ArgumentNullException("openAccessContextType");
            }

            this.contextType = openAccessContextType;
        }

        /// <summary>
        /// Gets or sets the OpenAccessContext type.
        /// </summary>
        public Type ContextType
        {
            get
            {
                return this.contextType;
            }

            set
            {
                this.contextType = value;
            }
        }

        protected override List<EndpointData> GetEndpoints()
        {
            var persistentTypes = this.MetaModel.PersistentTypes;
            // Reading MetaModel here may trigger the lazy load and its error handling. Setting the
            // namespaces is a side effect of building the endpoint list.
            this.ContextNamespace = this.MetaModel.DefaultNamespace;
            this.RootNamespace = this.MetaModel.RootNamespace;

            var result = new List<EndpointData>();
            var endpointNamesMap = Utils.PersistentTypeToEntitySetName(this.ContextType, this.MetaModel);

            foreach (var persistentType in persistentTypes)
            {
                if (persistentType != null)
                {
                    string endpointName = string.Empty;
                    // On a miss, TryGetValue sets endpointName to null, so the empty check below
                    // drops types that have no entity set.
                    endpointNamesMap.TryGetValue(persistentType, out endpointName);

                    if (!string.IsNullOrEmpty(endpointName))
                    {
                        var pt = new EndpointData(persistentType, endpointName);
                        result.Add(pt);
                    }
                }
            }

            return result;
        }

        protected override string GetContextName()
        {
            return this.ContextType.Name;
        }

        private MetadataContainer MetaModel
        {
            get
            {
                if (metaModel == null)
                {
                    try
                    {
                        this.metaModel = ContextUtils.GetMetadataContainer(this.ContextType);
                    }
                    catch (System.Reflection.TargetInvocationException ex)
                    {
                        // If the inner exception is an ArgumentNullException, its message is shown
                        // to the user and the original TargetInvocationException is then rethrown.
                        // Any other inner exception is thrown in place of the wrapper. With no
                        // inner exception, the wrapper is rethrown. Nothing is cached on failure,
                        // so a later read tries the load again.
                        var innerEx = ex.InnerException;
                        if (innerEx != null)
                        {
                            var argEx = innerEx as ArgumentNullException;
                            if (argEx != null)
                            {
                                ErrorHelper.ShowErrorMessage(innerEx.Message);
                            }
                            else
                            {
                                throw ex.InnerException;
                            }
                        }

                        throw;
                    }
                }

                return this.metaModel;
            }
        }
    }
}
