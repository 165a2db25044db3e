/*
 * Turns a fluent metadata source type into a context entry by creating the source, asking it for
 * its model and building one endpoint per persistent type mapped to a named table. Building the
 * endpoints also records the model's namespaces and name, so GetContextName can return the model
 * name once the endpoints have been built.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public class FluentContextData : OpenAccessContextDataBase
    {
        private Type fluentMetadataSourceType;
        private string modelName;
        private string projectLanguage = String.Empty;

        /// <summary>
        /// The type is required because endpoints, display name and placeholder name are all
        /// derived from it.
        /// </summary>
        public FluentContextData(Type fluentMetadataSourceType, string projectLanguage)
        {
            if(fluentMetadataSourceType == null)
            {
                throw new ArgumentNullException("fluentMetadataSourceType");
            }

            this.fluentMetadataSourceType = fluentMetadataSourceType;
            this.projectLanguage = projectLanguage;
        }

        protected override List<EndpointData> GetEndpoints()
        {
            List<EndpointData> endpoints = new List<EndpointData>();
            // Looked up by name through reflection; a type without a public GetModel method yields
            // an empty endpoint list.
            MethodInfo getMetadataModelMethod = fluentMetadataSourceType.GetMethod("GetModel");

            if (getMetadataModelMethod == null)
            {
                return endpoints;
            }

            // Needs a public parameterless constructor, since the source is created by Activator.
            MetadataSource source = (MetadataSource)Activator.CreateInstance(fluentMetadataSourceType);
            MetadataContainer model = getMetadataModelMethod.Invoke(source, new object[] { }) as MetadataContainer;

            this.ContextNamespace = model.DefaultNamespace;
            this.RootNamespace = model.RootNamespace;

            // Assign the model name from the fluent metadata source i.e.
            // the context name will be same as the metadata source name,
            // in case of a fluent metadata source.
            modelName = model.Name;


            // Types without a table, or with an unnamed table, get no endpoint.
            foreach (MetaPersistentType type in model.PersistentTypes)
            {
                if (type.Table == null || string.IsNullOrEmpty(type.Table.Name))
                {
                    continue;
                }

                // The endpoint property name is derived from the table name, made into a valid
                // identifier for the project language.
                var  entityPropertyName = NamingStrategyUtilities.CreateValidIdentifier(type.Table.Name, this.projectLanguage);
                EndpointData endpointData = new EndpointData(type, entityPropertyName);

                endpoints.Add(endpointData);
            }

            return endpoints;
        }

        /// <summary>
        /// Returns the model name once GetEndpoints has recorded it; before that, or for an empty
        /// name, it returns a comment-style placeholder naming the source type.
        /// </summary>
        protected override string GetContextName()
        {
            if (!String.IsNullOrEmpty(modelName))
            {
                return modelName;
            }

            return String.Format("/*Place your Context implementation for the {0} metadata source.*/", this.fluentMetadataSourceType.Name);
        }

        public override string DisplayName
        {
            get { return this.fluentMetadataSourceType.Name; }
        }
    }
}
