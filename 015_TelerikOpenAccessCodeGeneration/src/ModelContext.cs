/*
 * Combines a model's metadata and settings with three translators, and builds the generated code's
 * context class, entity namespaces and fluent mapping class the first time each is requested. Both
 * constructors lead into CreateInstance, which validates the inputs and gives the other two
 * translators the language, the shared attributes translator and the model data. For
 * attribute-based mapping it also tags the metadata before anything is translated. The properties
 * cache their results in fields. Reading ContextClass can in turn trigger FluentMappingClass,
 * AllUsings and Namespaces, and DefaultNamespace can trigger ContextClass, so the first read of
 * one property may run several translations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Represents a wrapper around the received model's metadata and its language-specific translators.
    /// </summary>
    public class ModelContext
    {
        /// <summary>
        /// Null means not yet computed; DefaultNamespace fills it on first read and never
        /// recomputes it afterwards.
        /// </summary>
        private string defaultNamespace = default(string);

        /// <summary>
        /// Stays null when the instance is built from metadata alone through the second
        /// constructor.
        /// </summary>
        protected DomainContainer domainContainer = default(DomainContainer);
        protected MetadataContainer metadataContainer = default(MetadataContainer);

        protected ModelSettings modelSettings = default(ModelSettings);
        /// <summary>
        /// Never null after construction, because a null argument is replaced by an empty sequence.
        /// </summary>
        protected IEnumerable<DomainMethod> domainMethods = default(IEnumerable<DomainMethod>);
        protected IEnumerable<DomainMethodReturnShape> domainMethodReturnShapes = default(IEnumerable<DomainMethodReturnShape>);

        /// <summary>
        /// contextClass, fluentMappingClass and entityClasses are caches filled on first use; null
        /// means not yet built.
        /// </summary>
        protected ContextClass contextClass = default(ContextClass);
        protected CodeClass fluentMappingClass = default(CodeClass);
        protected IEnumerable<CodeNamespace> entityClasses = default(IEnumerable<CodeNamespace>);

        protected ProjectLanguage projectLanguage = default(ProjectLanguage);
        
        /// <summary>
        /// Context class translator instance
        /// </summary>
        protected IContextClassTranslator contextClassTranslator = default(IContextClassTranslator);
        
        /// <summary>
        /// Entities translators instance
        /// </summary>
        protected IEntityClassesTranslator entitiesTranslator = default(IEntityClassesTranslator);
        
        /// <summary>
        /// Attributes translator instance
        /// </summary>
        protected IAttributesTranslator attributesTranslator = default(IAttributesTranslator);

        /// <summary>
        /// Domain model based constructor for the <see cref="ModelContext" /> class.
        /// </summary>
        public ModelContext(DomainModel domainModel, ProjectLanguage projectLanguage, IContextClassTranslator contextClassTranslator, IEntityClassesTranslator entitiesTranslator, IAttributesTranslator attributesTranslator)
        {
            // The domain model is checked here because its members are read before CreateInstance
            // can validate anything.
            if (domainModel == null)
            {
                throw new ArgumentNullException("domainModel");
            }

            this.CreateInstance(
                                    domainModel.OpenAccessMetadata,
                                    domainModel.DomainContext,
                                    domainModel.Bridge.ModelSettings,
                                    projectLanguage, 
                                    contextClassTranslator,
                                    entitiesTranslator, 
                                    attributesTranslator, 
                                    domainModel.DomainMethods,
                                    domainModel.DomainMethodReturnShapes);
        }

        /// <summary>
        /// General constructor for the <see cref="ModelContext" /> class.
        /// </summary>
        public ModelContext(MetadataContainer metadataContainer, ModelSettings modelSettings, ProjectLanguage projectLanguage, IContextClassTranslator contextClassTranslator, IEntityClassesTranslator entitiesTranslator, IAttributesTranslator attributesTranslator)
        {
            // This path has no domain container, methods or return shapes; CreateInstance turns
            // the null sequences into empty ones, while the null domain container is passed on to
            // the context translator as it is.
            this.CreateInstance(metadataContainer, null, modelSettings, projectLanguage, contextClassTranslator, entitiesTranslator, attributesTranslator, null, null);
        }

        private void CreateInstance(MetadataContainer metadataContainer, DomainContainer domainContainer, ModelSettings modelSettings, ProjectLanguage projectLanguage, IContextClassTranslator contextClassTranslator, IEntityClassesTranslator entitiesTranslator, IAttributesTranslator attributesTranslator, IEnumerable<DomainMethod> domainMethods, IEnumerable<DomainMethodReturnShape> domainMethodReturnShapes)
        {
            // domainContainer, domainMethods and domainMethodReturnShapes are the only reference
            // arguments allowed to be null.
            if (metadataContainer == null)
            {
                throw new ArgumentNullException("metadataContainer");
            }

            if (modelSettings == null)
            {
                throw new ArgumentNullException("modelSettings");
            }

            if (contextClassTranslator == null)
            {
                throw new ArgumentNullException("contextClassTranslator");
            }

            if (entitiesTranslator == null)
            {
                throw new ArgumentNullException("entitiesTranslator");
            }

            if (attributesTranslator == null)
            {
                throw new ArgumentNullException("attributesTranslator");
            }

            this.domainMethods = domainMethods != null ? domainMethods : Enumerable.Empty<DomainMethod>();
            this.domainMethodReturnShapes = domainMethodReturnShapes != null ? domainMethodReturnShapes : Enumerable.Empty<DomainMethodReturnShape>();

            this.metadataContainer = metadataContainer;
            this.domainContainer = domainContainer;
            this.modelSettings = modelSettings;
            this.projectLanguage = projectLanguage;

            // The attributes translator is given its language first and is then shared with both
            // other translators, so all three render in the same language.
            this.attributesTranslator = attributesTranslator;
            this.attributesTranslator.ProjectLanguage = this.projectLanguage;

            this.contextClassTranslator = contextClassTranslator;
            this.contextClassTranslator.ProjectLanguage = this.projectLanguage;
            this.contextClassTranslator.AttributesTranslator = this.attributesTranslator;
            this.contextClassTranslator.MetadataContainer = this.metadataContainer;
            this.contextClassTranslator.DomainContainer = this.domainContainer;
            this.contextClassTranslator.ModelSettings = this.modelSettings;

            this.entitiesTranslator = entitiesTranslator;
            this.entitiesTranslator.ProjectLanguage = this.projectLanguage;
            // The entities translator gets only the code generation settings here; the metadata is
            // passed later as an argument to its Translate call in Namespaces.
            this.entitiesTranslator.CodeGenerationSettings = modelSettings.CodeGenerationSettings;
            this.entitiesTranslator.AttributesTranslator = this.attributesTranslator;

            // HasFlag is true whenever the AttributeBased bit is set, even alongside other mapping
            // types; the processor runs against the shared metadata container at construction, so
            // it comes before every translation, all of which happen later in the property
            // getters.
            if (this.modelSettings.CodeGenerationSettings.MappingDefinitionType.HasFlag(MappingDefinitionType.AttributeBased))
            {
                var processor = new AttributesTaggingProcessor();
                processor.ApplyAttributes(this.metadataContainer);
            }
        }

        #region properties

        /// <summary>
        /// Gets the value of the <see cref="Telerik.Data.Dsl.ModelSettings" />.
        /// </summary>
        public virtual ModelSettings ModelSettings
        {
            get
            {
                return this.modelSettings;
            }
        }

        /// <summary>
        /// Gets the context class.
        /// </summary>
        public virtual ContextClass ContextClass
        {
            get
            {
                // Built once: the domain methods are translated, and then the fluent metadata
                // source name and, for single-file output, the imports are filled in on the cached
                // object.
                if (contextClass == null)
                {
                    this.contextClass = this.contextClassTranslator.Translate(this.domainMethods);
                    // The bitwise test runs this branch whenever the Fluent bit is set, even with
                    // other mapping bits; if there is no fluent mapping class, an exception is
                    // thrown instead of leaving the source name unset.
                    if ((this.contextClass.MappingType & MappingType.Fluent) == MappingType.Fluent)
                    {
                        if (FluentMappingClass == null)
                        {
                            throw new Exception("The name of the fluent mapping source is not defined."); 
                        }

                        this.contextClass.FluentMetadataSourceName = this.FluentMappingClass.Name;
                    }

                    // With single-file output, the context class imports every namespace that any
                    // entity class or interface imports; reading AllUsings translates the entities
                    // if that has not happened yet.
                    if (!ModelSettings.CodeGenerationSettings.GenerateMultipleFiles)
                    {
                        foreach (var ns in AllUsings)
                        {
                            this.contextClass.ImportNamespaces.AddNamespace(ns);
                        }
                    }
                }

                return this.contextClass;
            }
        }

        /// <summary>
        /// Returns the name of the default namespace.
        /// </summary>
        /// <remarks>
        /// If default namespace is not specified, uses the name of the context followed by suffix "NS"
        /// </remarks>
        public string DefaultNamespace
        {
            get
            {
                // Blank or whitespace metadata namespaces count as missing; e.g. with none set and
                // a context class named EntitiesModel, the result is EntitiesModelNS. Reading
                // ContextClass here translates the context class if needed.
                if (this.defaultNamespace == null)
                {
                    var dns = this.metadataContainer.DefaultNamespace;
                    if (!string.IsNullOrWhiteSpace(dns))
                    {
                        this.defaultNamespace = dns;
                    }
                    else if (this.ContextClass != null)
                    {
                        this.defaultNamespace = ContextClass.Name + "NS";
                    }
                    else
                    {
                        this.defaultNamespace = "MyContextNS";
                    }
                }
                return this.defaultNamespace;
            }
        }

        /// <summary>
        /// Gets the namespaces for the generated entities.
        /// </summary>
        public virtual IEnumerable<CodeNamespace> Namespaces
        {
            get
            {
                // Runs the entities translator once with the metadata and the domain method return
                // shapes; later reads return the cached sequence.
                if (entityClasses == null)
                {
                    entityClasses = this.entitiesTranslator.Translate(this.metadataContainer, this.domainMethodReturnShapes);
                }

                return this.entityClasses;
            }
        }

        /// <summary>
        /// Determines whether standalone usings should be generated.
        /// </summary>
        public bool ShouldGenerateStandaloneUsings
        {
            get
            {
                // True only when no context class is generated and all output goes into a single
                // file; any other combination returns false.
                if (!this.ModelSettings.CodeGenerationSettings.ShouldGenerateContext && !this.ModelSettings.CodeGenerationSettings.GenerateMultipleFiles)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets all usings that exist within the model.
        /// </summary>
        public IEnumerable<string> AllUsings
        {
            get 
            {
                // A new set is built on each read and is never cached, so duplicate namespaces
                // across classes collapse into one entry, and the order follows the HashSet and is
                // not guaranteed.
                var set = new HashSet<string>();
                foreach (var ns in this.Namespaces)
                {
                    foreach (var c in ns.Classes)
                    {
                        set.UnionWith(c.ImportNamespaces.Namespaces);
                    }

                    foreach(var i in ns.Interfaces)
                    {
                        // Entries in Interfaces contribute their imports only when IsInterface is
                        // set.
                        if (i.IsInterface)
                        {
                            set.UnionWith(i.ImportNamespaces.Namespaces);
                        }
                    }
                }
                return set;
            }
        }

        /// <summary>
        /// Gets the fluent mapping class.
        /// </summary>
        public virtual CodeClass FluentMappingClass
        {
            get 
            {
                // Cached once it is non-null; if the translator returns null, it is asked again on
                // the next read.
                if (this.fluentMappingClass == null)
                {
                    this.fluentMappingClass = this.contextClassTranslator.GetFluentMappingCodeClass();
                }

                return this.fluentMappingClass;
            }
        }

        #endregion

        /// <summary>
        /// Gets the value of the <see cref="BackendType" />.
        /// </summary>
        public virtual Backend BackendType 
        {
            get 
            {
                // Read from the metadata container on every access rather than cached.
                return this.metadataContainer.BackendType;
            }
        }
    }
}
