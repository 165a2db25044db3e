/*
 * Builds an in-memory code model for a generated data-access context class, its unit-of-work
 * interface and a fluent mapping class, all from model metadata and settings. Translate takes one
 * of two paths. When no named DomainContainer is set, it builds the class from MetadataContainer's
 * persistent types. Otherwise it builds it from the domain container's entity sets and domain
 * methods, plus stored procedures for the older API. Both paths then share the same tail: the
 * interface is derived from the finished class, and the backend settings that differ from defaults
 * and the context attributes are added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.Data.Common;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.API.Data.Common;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// The four public properties must be assigned before any Translate call or
    /// GetFluentMappingCodeClass. Their shared state is read by every helper below.
    /// </summary>
    public class ContextClassTranslator : TranslatorBase, IContextClassTranslator
    {
        #region Properties

        /// <summary>
        /// Supplies the attributes for the context, for stored procedures and for their parameters.
        /// Translate and both procedure paths dereference it without a null check.
        /// </summary>
        public IAttributesTranslator AttributesTranslator { get; set; }

        /// <summary>
        /// Selects the translation path. When it is null or has an empty Name, the metadata-only
        /// path is used and domain methods are ignored.
        /// </summary>
        public DomainContainer DomainContainer { get; set; }

        /// <summary>
        /// Source of persistent types, stored procedures, interfaces, default schema and backend
        /// type. Both translation paths read it.
        /// </summary>
        public MetadataContainer MetadataContainer { get; set; }

        /// <summary>
        /// Translate reads the mapping type, connection name and backend configuration from these
        /// settings, so it must not be null there. GetContextClassFromDomainContext does tolerate
        /// null.
        /// </summary>
        public ModelSettings ModelSettings { get; set; }

        #endregion Properties

        /// <summary>
        /// Convenience overload that passes an empty sequence. On the domain-container path this
        /// produces no new-API functions, though old-API procedure functions are still attached.
        /// </summary>
        public ContextClass Translate()
        {
            return this.Translate(Enumerable.Empty<DomainMethod>());
        }

        /// <summary>
        /// The order of steps matters here. The interface is built only after the class's
        /// properties and functions exist, because GetContextInterface copies them. Backend
        /// settings are computed after a configuration is guaranteed to exist.
        /// </summary>
        public ContextClass Translate(IEnumerable<DomainMethod> domainMethods)
        {
            ContextClass translatedContext = null;

            if (this.DomainContainer == null || string.IsNullOrEmpty(this.DomainContainer.Name))
            {
                translatedContext = this.GetContextClassFromMetadata();
            }
            else
            {
                translatedContext = this.GetContextClassFromDomainContext(domainMethods);
            }

            // Must follow class creation; an interface built earlier would list no properties or
            // functions.
            translatedContext.IUnitOfWorkInterface = this.GetContextInterface(translatedContext);

            translatedContext.MappingType = this.ModelSettings.CodeGenerationSettings.MappingDefinitionType;

            // A missing connection name becomes an empty string, so the generated code never sees
            // null here.
            translatedContext.ConnectionStringId = this.ModelSettings.AppConfigConnectionPropertyName ?? string.Empty;
            translatedContext.BackendConfiguration = this.ModelSettings.BackendConfigurationSettings.BackendConfiguration;

            if (translatedContext.BackendConfiguration == null)
            {
                // Fallback so the reflection walk below always has an instance to compare. A fresh
                // default configuration yields no settings, because every property equals its
                // default.
                translatedContext.BackendConfiguration = new BackendConfiguration();
            }

            // A new dictionary on each call. Keys are dotted paths rooted at "backend", e.g.
            // "backend.X" for a top-level property X that differs from its default.
            translatedContext.BackendConfigurationSettings = new Dictionary<string, string>();
            // The fresh BackendConfiguration serves as the baseline. Only values differing from a
            // newly constructed instance are emitted.
            this.SetBackendConfigurationSettings(translatedContext, "backend", translatedContext.BackendConfiguration, new BackendConfiguration());

            translatedContext.Attributes.AddRange(this.AttributesTranslator.GetContextAttributes(this.MetadataContainer, this.ModelSettings));

            return translatedContext;
        }

        #region Endpoint Property

        /// <summary>
        /// Builds the read-only queryable property for a persistent type on the metadata path. The
        /// property name is the pluralized type name, and the backing field name is set to that
        /// same value.
        /// </summary>
        protected virtual CodeProperty GetEndpointProperty(MetaPersistentType persistentType)
        {
            var endpointFieldName = Inflector.Pluralize(persistentType.Name);
            var typeName = persistentType.Name;

            // When the namespace text equals the type name, the type is written fully qualified.
            // For example, namespace "Order" with type "Order" gives "Order.Order", so the
            // generated reference cannot bind to the namespace instead of the type.
            if (string.Equals(persistentType.Namespace, persistentType.Name))
            {
                typeName = persistentType.Namespace + "." + persistentType.Name;
            }

            var endpointProperty = this.InstantiateCodeProperty(endpointFieldName, 
                persistentType.Description, 
                typeName);

            endpointProperty.FieldName = endpointFieldName;

            return endpointProperty;
        }

        #endregion Endpoint Property

        #region Domain Methods

        #region Old API
        /// <summary>
        /// Translates one stored procedure for the old-API function list. It returns null for a
        /// missing procedure or a nameless one, and GetContextCodeDomainMethods drops those
        /// results.
        /// </summary>
        protected virtual CodeDomainMethod GetDomainMethod(MetaStoredProcedure procedure, Backend backend)
        {
            if (procedure == null || string.IsNullOrEmpty(procedure.Name))
            {
                return null;
            }

            // The method name comes from the naming strategy for the project language.
            // SqlObjectName keeps the raw full name unless the schema fix below applies.
            var definedFunctionName = NamingStrategyUtilities.GetStoredProcedureName(procedure.FullName, this.ProjectLanguageStr);
            var parameters = this.GetCodeDomainMethodParametersFromStoredProcedureParameters(procedure, backend);
            var function = new CodeDomainMethod(parameters);
            function.Name = definedFunctionName;
            function.SqlObjectName = procedure.FullName;
            function.IsFunction = procedure.IsFunction;
            if (procedure.IsFunction)
            {
                // A database function without a schema gets a full name built from its package,
                // the container's default schema and its name, so the generated call is
                // schema-qualified.
                if (string.IsNullOrEmpty(procedure.SchemaName))
                {
                    function.SqlObjectName = MetaItemFullName.GetFullNameForRelationalItem(MetadataWorker.GetPackageName(procedure), MetadataWorker.GetContainerDefaultSchema(this.MetadataContainer), procedure.Name);
                }

                function.IsDeterministic = procedure.IsDeterministic;
            }

            return function;
        }
        #endregion Old API

        #region Unit of work Code

        /// <summary>
        /// Builds the unit-of-work interface, named "I" + class name + "UnitOfWork", in the
        /// context's namespace. It declares every context property and every function except
        /// database scalar functions. Procedures that request it also get a second overload with
        /// the return-value parameter appended.
        /// </summary>
        protected virtual CodeInterface GetContextInterface(ContextClass contextClass)
        {
            var interfaceName = this.GetContextInterfaceName(contextClass);
            var newInterface = new CodeInterface()
            {
                Name = interfaceName,
                Namespace = contextClass.Namespace
            };
            newInterface.Implements.Add(new CodeInterface()
            {
                Name = "IUnitOfWork",
                Namespace = "Telerik.OpenAccess.35.Extensions"
            });

            foreach (var prop in contextClass.Properties)
            {
                newInterface.AddProperty(prop);
            }

            foreach (var function in contextClass.Functions)
            {
                // A function is skipped only when it is both Scalar and a database function.
                // Scalar stored procedures, and database functions of other shapes, are still
                // included.
                if (function.FunctionType != DomainFunctionType.Scalar ||
                    !function.IsFunction)
                {
                    newInterface.Functions.Add(this.CreateInterfaceCopy(function));
                    // The overload is a separate copy; without this, both interface members would
                    // share one parameter list. For example, a procedure with parameters (id)
                    // yields Foo(id) and Foo(id, returnValue).
                    if (function.GenerateReturnValueOverload)
                    {
                        var interfaceCopy = this.CreateInterfaceCopy(function);
                        interfaceCopy.Parameters.Add(function.ReturnParameter);
                        newInterface.Functions.Add(interfaceCopy);
                    }
                }
            }

            return newInterface;
        }

        /// <summary>
        /// Creates a copy of the provided function, which can be used in the creation of the interface.
        /// </summary>
        /// <returns>The copy of the function.</returns>
        /// <param name="orig">Original function.</param>
        private CodeDomainMethod CreateInterfaceCopy(CodeDomainMethod orig)
        {
            // Cursor parameters are dropped from the copy, so interface signatures never expose
            // them, while the original function keeps its full parameter list.
            var functionCopy = new CodeDomainMethod(orig.DomainMethodParameters.Where(p => !p.IsCursor))
            {
                Attributes = orig.Attributes,
                Comments = orig.Comments,
                FunctionAccessModifier = orig.FunctionAccessModifier,
                FunctionInheritanceModifier = orig.FunctionInheritanceModifier,
                FunctionType = orig.FunctionType,
                GenerateReturnValueOverload = orig.GenerateReturnValueOverload,
                HasMultipleResultSet = orig.HasMultipleResultSet,
                IsDeterministic = orig.IsDeterministic,
                IsFunction = orig.IsFunction,
                Name = orig.Name,
                Partial = orig.Partial,
                ResultSetSequence = orig.ResultSetSequence,
                ReturnParameter = orig.ReturnParameter,
                ReturnType = orig.ReturnType,
                SqlObjectName = orig.SqlObjectName,
                Summary = orig.Summary,
                ValidSqlObjectName = orig.ValidSqlObjectName
            };

            // UserData entries are added to the copy's own UserData one key at a time. The copy is
            // therefore given the original's UserData entries without the two sharing one UserData
            // object.
            foreach (var key in orig.UserData.Keys)
            {
                functionCopy.UserData.Add(key, orig.UserData[key]);
            }

            return functionCopy;
        }

        #endregion Unit of work Code

        #endregion Domain Methods

        #region Context Class Creation

        /// <summary>
        /// Metadata path. It adds one endpoint property per persistent type and imports each type's
        /// namespace. No functions are added on this path.
        /// </summary>
        private ContextClass GetContextClassFromMetadata()
        {
            var codeContextClass = this.GetContextClassSignature(this.MetadataContainer.Name,
                this.MetadataContainer.DefaultNamespace,
                this.MetadataContainer.Description);

            foreach (var persistentType in this.MetadataContainer.PersistentTypes)
            {
                var endpointProperty = this.GetEndpointProperty(persistentType);
                var namespaceName = this.GetNamespaceName(this.MetadataContainer, persistentType);
                codeContextClass.ImportNamespaces.AddNamespace(namespaceName);

                codeContextClass.AddProperty(endpointProperty);
            }

            return codeContextClass;
        }

        /// <summary>
        /// Domain-container path, in this order: entity-set properties with their namespaces,
        /// interface namespaces for single-file output, required namespaces, new-API functions, and
        /// then the lazily built old-API function list.
        /// </summary>
        private ContextClass GetContextClassFromDomainContext(IEnumerable<DomainMethod> domainMethods)
        {
            var codeContextClass = this.GetContextClassSignature(this.DomainContainer.Name,
                this.DomainContainer.Namespace,
                this.DomainContainer.Description);

            foreach (EntitySetProperty contextProperty in this.DomainContainer.EntitySets)
            {
                var endpointProperty = this.CreateEndpointProperty(codeContextClass, contextProperty);

                codeContextClass.AddProperty(endpointProperty);
            }

            // Interface namespaces are imported only for single-file generation. When
            // ModelSettings is null, this step is skipped rather than failing.
            if (this.ModelSettings != null && !this.ModelSettings.CodeGenerationSettings.GenerateMultipleFiles)
            {
                foreach (var @interface in this.MetadataContainer.Interfaces)
                {
                    var namespaceName = this.GetNamespaceName(this.MetadataContainer, @interface);
                    codeContextClass.ImportNamespaces.AddNamespace(namespaceName);
                }
            }

            var requiredNamespaces = MetadataWorker.GetRequiredNamespaces(this.MetadataContainer);
            foreach (var requiredNamespace in requiredNamespaces)
            {
                codeContextClass.ImportNamespaces.AddNamespace(requiredNamespace);
            }

            if (domainMethods != null && domainMethods.Any())
            {
                var functions = this.GetCodeDomainMethodFromDomainMethod(domainMethods, codeContextClass);
                codeContextClass.Functions.AddRange(functions);
            }

            // GetContextCodeDomainMethods is an iterator, so nothing runs here. Procedures are
            // translated, and attributes fetched, each time OldApiFunctions is enumerated.
            codeContextClass.OldApiFunctions = this.GetContextCodeDomainMethods(this.MetadataContainer);

            return codeContextClass;
        }

        /// <summary>
        /// Every generated context derives from OpenAccessContext, is public and carries no
        /// inheritance modifier. An empty name falls back to "MyOpenAccessContext".
        /// </summary>
        private ContextClass GetContextClassSignature(string name, string nameSpace, string description)
        {
            var baseClass = new CodeClass()
            {
                Name = "OpenAccessContext",
            };

            var contextClass = new ContextClass()
            {
                BaseClass = baseClass,
                Summary = description,
                Namespace = nameSpace,
                TypeInheritanceModifier = TypeInheritanceModifier.None,
                TypeAccessModifier = TypeAccessModifier.Public
            };

            if (string.IsNullOrEmpty(name))
            {
                contextClass.Name = "My" + baseClass.Name;
            }
            else
            {
                contextClass.Name = name;
            }

            return contextClass;
        }

        /// <summary>
        /// Qualifies the type only when the entity-set namespace equals its type name and that name
        /// is not also the container's namespace. The entity set's namespace is imported into the
        /// context either way.
        /// </summary>
        private CodeProperty CreateEndpointProperty(ContextClass contextClass, EntitySetProperty contextProperty)
        {
            var useFullName = String.Equals(contextProperty.Namespace, contextProperty.Type) && 
                !string.Equals(contextProperty.Type, this.DomainContainer.Namespace);
            var endpointProperty = this.GetEndpointProperty(contextProperty, useFullName);
            var namespaceName = this.GetNamespaceName(this.MetadataContainer, contextProperty.Namespace);
            contextClass.ImportNamespaces.AddNamespace(namespaceName);

            return endpointProperty;
        }

        #endregion Context Class Creation

        #region Domain Method Util

        /// <summary>
        /// Translates domain methods into new-API functions backed by stored procedures. A method
        /// is skipped when it is null, nameless or shapeless. It is also skipped when its
        /// StoredProcedureName matches no procedure FullName exactly, in an ordinal, case-sensitive
        /// comparison.
        /// </summary>
        private IEnumerable<CodeDomainMethod> GetCodeDomainMethodFromDomainMethod(IEnumerable<DomainMethod> domainMethodsToTranslate, 
            ContextClass contextClass)
        {
            IList<CodeDomainMethod> domainMethodsTranslated = new List<CodeDomainMethod>();
            var backend = ReseloveBackend(this.MetadataContainer);
            // One delimiter helper per call. It is created for the container's backend and is used
            // to quote every procedure name below.
            var nameHelper = new NameDelimiterHelper(backend);
            
            foreach (DomainMethod method in domainMethodsToTranslate)
            {
                if (method != null && !string.IsNullOrEmpty(method.Name) && method.DomainMethodReturnShape != null)
                {
                    // The shape's namespace is imported before the procedure lookup. A method
                    // whose procedure is not found still leaves its import behind.
                    this.AddShapeNamespaceToContextClass(contextClass, method);
                    var procedureName = method.StoredProcedureName;
                    var procedure = this.MetadataContainer.StoredProcedures.FirstOrDefault(x => string.Equals(x.FullName, procedureName));
                    if (procedure != null)
                    {
                        // Two forms of the name are kept. SqlObjectName is the delimited,
                        // language-escaped backend name, and ValidSqlObjectName is the full name
                        // turned into a valid identifier.
                        var detailedSPName = this.GetBackendObjectName(nameHelper, procedure);
                        var escapedSPName = Inflector.CreateValidIdentifier(procedure.FullName, this.ProjectLanguageStr);
                        var generateReturnValueOverload = this.ShouldGenerateReturnValueOverload(method, procedure, backend);
                        var parameters = this.GetCodeDomainMethodParametersFromStoredProcedureParameters(procedure, backend);

                        var domainFunction = new CodeDomainMethod(parameters);
                        domainFunction.Name = this.GetDomainMethodName(method);
                        domainFunction.FunctionType = method.DomainMethodReturnShape.DomainMethodType;
                        domainFunction.SqlObjectName = detailedSPName;
                        domainFunction.ValidSqlObjectName = escapedSPName;
                        domainFunction.ResultSetSequence = method.ResultSetSequence;
                        domainFunction.HasMultipleResultSet = procedure.HasMultipleResultSet;
                        domainFunction.ResultType = this.GetFunctionResultType(method.DomainMethodReturnShape);
                        // The return type is derived from the result type just computed, so that
                        // one must be assigned first. For example, a PersistentType shape named
                        // "Customer" gives result type "Customer" and an IEnumerable of Customer
                        // as the return type.
                        domainFunction.ReturnType = this.GetReturnType(method.DomainMethodReturnShape, domainFunction.ResultType);
                        domainFunction.IsFunction = procedure.IsFunction;
                        if (procedure.IsFunction)
                        {
                            domainFunction.IsDeterministic = procedure.IsDeterministic;
                        }
                        else
                        {
                            // Database functions never get the return-value flag. Because
                            // ShouldGenerateReturnValueOverload is false for them, the
                            // ReturnParameter below is also set only for stored procedures.
                            domainFunction.GenerateReturnValueOverload = generateReturnValueOverload;
                        }

                        if (generateReturnValueOverload)
                        {
                            domainFunction.ReturnParameter = this.GetReturnValueParameter(parameters);
                        }

                        domainMethodsTranslated.Add(domainFunction);
                    }
                }
            }

            return domainMethodsTranslated;
        }

        /// <summary>
        /// Imports the namespace of a method's return shape. In Visual Basic projects, namespaces
        /// are relative to the root namespace, so a shape namespace "Model" under root "App"
        /// becomes "App.Model". A namespace already equal to the root, or a blank one, is not
        /// prefixed.
        /// </summary>
        private void AddShapeNamespaceToContextClass(ContextClass contextClass, DomainMethod method)
        {
            var shapeNamespace = method.DomainMethodReturnShape.Namespace;
            if (this.ProjectLanguage == Telerik.OpenAccess.CodeGeneration.ProjectLanguage.VisualBasic &&
                    this.MetadataContainer != null &&
                    !string.IsNullOrWhiteSpace(MetadataContainer.RootNamespace) &&
                    !string.IsNullOrWhiteSpace(shapeNamespace) &&
                    shapeNamespace != this.MetadataContainer.RootNamespace)
            {
                shapeNamespace = this.MetadataContainer.RootNamespace + "." + shapeNamespace;
            }

            contextClass.ImportNamespaces.AddNamespace(shapeNamespace);
        }

        #endregion Domain Method Util

        #region Old API Domain Metods Util
        /// <summary>
        /// Returns the container's backend type, or MsSql when no container is given.
        /// </summary>
        private static Backend ReseloveBackend(MetadataContainer modelClass)
        {
            var backend = Backend.MsSql;
            if (modelClass != null)
            {
                backend = modelClass.BackendType;
            }

            return backend;
        }

        /// <summary>
        /// Lazily yields one old-API function per stored procedure. Procedures that GetDomainMethod
        /// rejects are skipped, and each yielded function receives the procedure's custom
        /// attributes.
        /// </summary>
        private IEnumerable<CodeDomainMethod> GetContextCodeDomainMethods(MetadataContainer container)
        {
            var backend = ReseloveBackend(container);

            foreach (MetaStoredProcedure procedure in container.StoredProcedures)
            {
                var function = this.GetDomainMethod(procedure, backend);
                if (function != null)
                {
                    var attributes = this.AttributesTranslator.GetCustomAttributes(procedure);
                    function.Attributes.AddRange(attributes);
                    yield return function;
                }
            }
        }

        /// <summary>
        /// A new name map is created per procedure, so the fallback names "p1", "p2"… restart for
        /// each procedure. Within one procedure, duplicates are suffixed in the order the
        /// parameters appear.
        /// </summary>
        private IList<CodeDomainMethodParameter> GetCodeDomainMethodParametersFromStoredProcedureParameters(MetaStoredProcedure procedure, Backend backend)
        {
            var uniqueParamNames = new Dictionary<object, string>();

            var parameters = new List<CodeDomainMethodParameter>();
            foreach (MetaStoredProcedureParameter procedureParameter in procedure.Parameters)
            {
                var parameter = this.CreateCodeDomainMethodParameter(procedureParameter, backend, uniqueParamNames);
                if (parameter != null)
                {
                    var attributes = this.AttributesTranslator.GetCustomAttributes(procedureParameter);
                    parameter.Attributes.AddRange(attributes);
                    // Both the variable name and the display name are made unique against the
                    // parameters already accepted. For example, "id" followed by "Id" gives "id"
                    // and "id1".
                    parameter.VariableName = EnsureParameterUniqueName(parameter.VariableName, parameters, p => p.VariableName);
                    parameter.Name = EnsureParameterUniqueName(parameter.Name, parameters, p => p.Name);
                    parameters.Add(parameter);
                }
            }

            return parameters;
        }

        /// <summary>
        /// The comparison ignores case. Suffixes are appended to the original name rather than
        /// stacked: if "x" and "x1" exist, the result is "x2", not "x11". An empty parameter list
        /// returns the name unchanged.
        /// </summary>
        private static string EnsureParameterUniqueName(string parameterName, IEnumerable<CodeDomainMethodParameter> parameters, Func<CodeDomainMethodParameter, string> getNameFunction)
        {
            var newName = parameterName;
            var idx = 1;
            while (parameters.Any(p => String.Equals(getNameFunction(p), newName, StringComparison.OrdinalIgnoreCase)))
            {
                newName = parameterName + idx.ToString();
                idx++;
            }

            return newName;
        }

        /// <summary>
        /// Builds the extra return-value parameter for the overload. It is named "returnValue", or
        /// "returnValue1" and so on if a procedure parameter already uses that name, ignoring case.
        /// It is marked as an output carrying the procedure's return value.
        /// </summary>
        private CodeDomainMethodParameter GetReturnValueParameter(IEnumerable<CodeDomainMethodParameter> otherParameters)
        {
            var name = EnsureParameterUniqueName("returnValue", otherParameters, p => p.Name);

            var inputParam = typeof(int);

            var parameter = new CodeDomainMethodParameter(name, inputParam);
            parameter.IsGeneric = false;
            parameter.IsNullable = false;
            parameter.SqlObjectName = string.Empty;
            parameter.OpenAccessType = OpenAccessType.Int64;
            parameter.DbType = AdoHelper.ConvertTypeCodeToDbType(inputParam);
            parameter.Mode = ParameterMode.Out;
            parameter.DataDirection = System.Data.ParameterDirection.ReturnValue;

            return parameter;
        }

        /// <summary>
        /// Only MsSql backends qualify, and only for stored procedures whose domain method asks for
        /// the overload. Any other backend returns false before the method is consulted.
        /// </summary>
        private bool ShouldGenerateReturnValueOverload(DomainMethod method, MetaStoredProcedure procedure, Telerik.OpenAccess.Metadata.Backend backend)
        {
            if(backend != Backend.MsSql)
            {
                return false;
            }

            var generateReturnValueOverload = !procedure.IsFunction && method.GenerateReturnValueOverload;

            return generateReturnValueOverload;
        }

        /// <summary>
        /// A parameter with an empty name yields null and is skipped by the caller. A metadata type
        /// without a CLR type is treated as object.
        /// </summary>
        private CodeDomainMethodParameter CreateCodeDomainMethodParameter(MetaStoredProcedureParameter parameter, Backend backend, IDictionary<object, string> uniqueParamNames)
        {

            if (string.IsNullOrEmpty(parameter.Name))
            {
                return null;
            }

            var parameterName = this.GetDomainMethodParameterName(parameter, uniqueParamNames);

            var inputParam = this.GetClrType(parameter.Type);
            if (inputParam != null)
            {
                var codeDomainMethodParameter = new CodeDomainMethodParameter(parameterName, inputParam);

                // For generic CLR types, the parameter records whether the type is Nullable<T>,
                // e.g. Nullable<int> gives true, and SetGenericProperties fills in the generic
                // details.
                if (inputParam.IsGenericType)
                {
                    var typeDefinitiion = inputParam.GetGenericTypeDefinition();
                    var isNullable = typeDefinitiion.Equals(typeof(Nullable<>));
                    this.SetGenericProperties(codeDomainMethodParameter, inputParam, isNullable);
                }

                codeDomainMethodParameter.SqlObjectName = this.GetDelemitedParameterName(parameter.Name, backend);
                codeDomainMethodParameter.OpenAccessType = (OpenAccessType)parameter.AdoType.Value;
                codeDomainMethodParameter.DbType = AdoHelper.ConvertTypeCodeToDbType(inputParam);
                // The length is computed after DbType is set, because the default-length rule
                // depends on it.
                codeDomainMethodParameter.Length = this.CalcParameterLenght(codeDomainMethodParameter.DbType, parameter, backend);
                codeDomainMethodParameter.Mode = parameter.Mode;
                codeDomainMethodParameter.ParameterPrefix = ParameterPrefixHelper.GetParameterPrefix(backend);
                return codeDomainMethodParameter;
            }

            return null;
        }

        /// <summary>
        /// Only for Oracle: a name with no uppercase ASCII letter anywhere is wrapped in double
        /// quotes. The regex is unanchored, so any single uppercase letter counts as a match. The
        /// quotes are pre-escaped for a string literal in the project language, so "p_id" becomes
        /// \"p_id\" in C# and ""p_id"" in Visual Basic.
        /// </summary>
        private string GetDelemitedParameterName(string parameterName, Backend currentBackend)
        {
            if (currentBackend == Backend.Oracle && !Regex.Match(parameterName, @"[A-Z][A-Z0-9]*").Success)
            {
                var delemiter = this.ProjectLanguage == ProjectLanguage.CSharp ? @"\""{0}\""" : @"""""{0}""""";
                parameterName = string.Format(delemiter, parameterName);
            }

            return parameterName;
        }

        /// <summary>
        /// Only string parameters with a missing or zero length are changed. MsSql or Azure gets
        /// -1, and Oracle gets 4000. Other types, other backends and explicit lengths pass through
        /// unchanged.
        /// </summary>
        private int? CalcParameterLenght(DbType dbType, MetaStoredProcedureParameter parameter, Backend backend)
        {
            var length = parameter.Length;
            if (dbType == DbType.String)
            { 
                if (!length.HasValue || length.Value == 0)
                {
                    if (backend.HasFlag(Backend.MsSql) || backend.HasFlag(Backend.Azure))
                    {
                        length = -1;    // MAX value
                    }
                    else if (backend.HasFlag(Backend.Oracle))
                    {
                        length = 4000;
                    }
                }
            }

            return length;
        }

        #endregion Old API Domain Metods Util

        #region New API Domain Methods Util

        private CodeProperty GetEndpointProperty(EntitySetProperty contextProperty, bool useFullName)
        {
            // The type is written qualified only when the caller decided the name would otherwise
            // be ambiguous. The property name comes straight from the entity set.
            var typeName = useFullName ? contextProperty.Namespace + "." + contextProperty.Type : contextProperty.Type;
            var endpointProperty = this.InstantiateCodeProperty(contextProperty.Name, 
                contextProperty.Description, 
                typeName);

            return endpointProperty;
        }

        /// <summary>
        /// All endpoint properties share this shape. Each is a public, final, getter-only,
        /// IQueryable and IEnumerable property of the given type, with "null" as its default value
        /// text.
        /// </summary>
        private CodeProperty InstantiateCodeProperty(string name, string description, string typeName)
        {
            var property = new CodeProperty()
            {
                Name = name,
                Summary = description,
                DefaultValue = "null",
                PropertyAccessModifier = MemberAccessModifier.Public,
                PropertyInheritanceModifier = MemberInheritanceModifier.Final,
                Type = typeName,
                IsIEnumerable = true,
                IsIQueryable = true,
                HasSetter = false,
                HasGetter = true
            };

            return property;
        }

        /// <summary>
        /// Never returns null. A missing metadata type or CLR type falls back to object, so such
        /// parameters are still generated.
        /// </summary>
        private Type GetClrType(MetaPrimitiveType metaPrimitiveType)
        {
            var inputParam = typeof(object);
            if (metaPrimitiveType != null && metaPrimitiveType.ClrType != null)
            {
                inputParam = metaPrimitiveType.ClrType;
            }

            return inputParam;
        }

        /// <summary>
        /// Characters stripped from procedure parameter names when building method parameter names.
        /// </summary>
        private readonly List<char> invalidSPParameterCharacters = new List<char>() { ' ', '_', '@', ':' };

        /// <summary>
        /// The name is schema-qualified from the container's default schema when the procedure has
        /// none. It is then delimited for the backend and has its quotation marks escaped for the
        /// project language, so it can be embedded in a generated string literal.
        /// </summary>
        private string GetBackendObjectName(NameDelimiterHelper nameHelper, MetaStoredProcedure procedure)
        {
            var fullNameToSet = procedure.FullName;
            if (string.IsNullOrEmpty(procedure.SchemaName))
            {
                fullNameToSet = MetaItemFullName.GetFullNameForRelationalItem(MetadataWorker.GetPackageName(procedure), MetadataWorker.GetContainerDefaultSchema(this.MetadataContainer), procedure.Name);
            }

            var delimitedName = nameHelper.GetDelimitedName(fullNameToSet);
            delimitedName = LanguageHelper.EnsureQuotationEscape(this.ProjectLanguage, delimitedName);

            return delimitedName;
        }

        /// <summary>
        /// NonQuery methods return the language's int text. Every other shape uses its own name,
        /// except "ByteArray", which is mapped to the language's byte-array type text.
        /// </summary>
        private string GetFunctionResultType(DomainMethodReturnShape shape)
        {
            var returnType = LanguageHelper.GetIntAsString(this.ProjectLanguage);

            if (shape.DomainMethodType != DomainFunctionType.NonQuery)
            {
                var result = shape.Name;
                if (string.Equals(result, "ByteArray"))
                {
                    result = LanguageHelper.GetByteArrayAsString(this.ProjectLanguage);
                }

                returnType = result;
            }

            return returnType;
        }

        /// <summary>
        /// Only PersistentType and ComplexType shapes are wrapped in IEnumerable. Scalar and
        /// NonQuery results keep the type passed in.
        /// </summary>
        private string GetReturnType(DomainMethodReturnShape shape, string returnType)
        {
            if (shape.DomainMethodType == DomainFunctionType.PersistentType ||
                shape.DomainMethodType == DomainFunctionType.ComplexType)
            {
                returnType = LanguageHelper.GetIEnumerableAsString(this.ProjectLanguage, returnType);
            }

            return returnType;
        }

        /// <summary>
        /// Recursively walks the public properties of the configuration, skipping obsolete ones.
        /// Value-type and string properties that differ from the default instance are recorded
        /// under a dotted key. Non-collection reference properties are descended into only when
        /// both the actual and the default values are non-null. Collections are never recorded.
        /// </summary>
        private void SetBackendConfigurationSettings(ContextClass contextClass, string objectName, object newConfiguration, object defaultConfiguration)
        {
            var settingsType = newConfiguration.GetType();
            object value = null;
            object defaultValue = null;
            foreach (var property in settingsType.GetProperties())
            {
                if (!property.IsMarkedWithAttribute<ObsoleteAttribute>())
                {
                    value = property.GetValue(newConfiguration, null);
                    defaultValue = property.GetValue(defaultConfiguration, null);

                    if (property.PropertyType.IsValueType || property.PropertyType == typeof(string))
                    {
                        if (!object.Equals(value, defaultValue))
                        {
                            // value can be null here only for a string whose default is non-null.
                            // It is then emitted as the project language's null literal.
                            var val = value == null
                                ? (this.ProjectLanguage == ProjectLanguage.CSharp ? "null" : "Nothing")
                                : this.GetValueString(property.PropertyType, value.ToString());
                            // Add throws on a duplicate key. Keys are full dotted paths, so a
                            // clash would need two properties with the same path.
                            contextClass.BackendConfigurationSettings.Add(objectName + '.' + property.Name, val);
                        }
                    }
                    else if (!typeof(System.Collections.IEnumerable).IsAssignableFrom(property.PropertyType))
                    {
                        // Nested settings are compared only when both objects exist. A nested
                        // object present on just one side contributes nothing.
                        if (value != null && defaultValue != null)
                        {
                            var nestedObjectName = objectName + '.' + property.Name;
                            this.SetBackendConfigurationSettings(contextClass, nestedObjectName, value, defaultValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Formats a value as source text: strings are escaped and quoted, booleans are
        /// lowercased ("True" becomes "true"), and enums are qualified by their type's simple name,
        /// for example "Backend.MsSql".
        /// </summary>
        private string GetValueString(Type objectType, string value)
        {
            if (objectType == typeof(string))
            {
                // Backslashes are doubled before quotes are escaped. Otherwise the backslash added
                // for each quote would itself be doubled. For example, a"b becomes "a\"b" in C#
                // and "a""b" in Visual Basic.
                var escaped = this.ProjectLanguage == ProjectLanguage.CSharp
                    ? value.Replace("\\", "\\\\").Replace("\"", "\\\"")
                    : value.Replace("\"", "\"\"");
                return "\"" + escaped + "\"";
            }

            if (objectType == typeof(bool))
            {
                return value.ToLower();
            }

            if (objectType.IsEnum)
            {
                return objectType.Name + '.' + value;
            }

            return value;
        }

        /// <summary>
        /// Returns the name already assigned to this parameter object or, failing that, the first
        /// "p" + n not yet used in this map, which it then records. For example, with "p1" taken,
        /// the result is "p2", and a second call for the same parameter returns "p2" again.
        /// </summary>
        private string EnsureUniqueNotEmptyName(MetaStoredProcedureParameter procedureParameter, IDictionary<object, string> uniqueParamNames)
        {
            var parameterName = string.Empty;
            if (!uniqueParamNames.TryGetValue(procedureParameter, out parameterName))
            {
                int counter = 1;
                while (true) 
                {
                    var newName = "p" + counter;
                    if (!uniqueParamNames.Values.Contains(newName))
                    {
                        parameterName = newName;
                        uniqueParamNames.Add(procedureParameter, parameterName);
                        break;
                    }

                    counter++;
                }
            }

            return parameterName;
        }

        private string GetDomainMethodParameterName(MetaStoredProcedureParameter procedureParameter, IDictionary<object, string> uniqueParamNames)
        {
            var parameterName = procedureParameter.Name;

            var nameBuilder = new StringBuilder();
            for (var i = 0; i < parameterName.Length; i++)
            {
                var ch = parameterName[i];
                if (!this.invalidSPParameterCharacters.Contains(ch))
                {
                    nameBuilder.Append(ch);
                }
            }

            // The fallback prevents the index-zero write below from failing on an empty builder.
            // For instance, "@_" would otherwise leave no characters.
            if (nameBuilder.Length == 0)
            {
                nameBuilder.Append(this.EnsureUniqueNotEmptyName(procedureParameter, uniqueParamNames));
            }

            nameBuilder[0] = char.ToLower(nameBuilder[0]);
            parameterName = nameBuilder.ToString();

            if (!Inflector.IsValidIdentifier(parameterName, this.ProjectLanguageStr))
            {
                parameterName = Inflector.CreateValidIdentifier(parameterName, this.ProjectLanguageStr);
            }

            return parameterName;
        }

        private string GetDomainMethodName(DomainMethod method)
        {
            var definedFunctionName = NamingStrategyUtilities.GetStoredProcedureName(method.Name, this.ProjectLanguageStr);

            return definedFunctionName;
        }

        /// <summary>
        /// For example, a context named "Shop" gets the interface "IShopUnitOfWork".
        /// </summary>
        private string GetContextInterfaceName(ContextClass contextClass)
        {
            return "I" + contextClass.Name + "UnitOfWork";
        }
        #endregion New API Domain Methods Util

        #region Fluent mappings util
        /// <summary>
        /// Independent of Translate. It builds a public class named after the container plus
        /// "FluentMetadataSource", derived from FluentMetadataSource. It imports every persistent
        /// type's namespace and the two metadata namespaces that fluent mapping code uses.
        /// </summary>
        public CodeClass GetFluentMappingCodeClass()
        {
            var definedFunctionName = this.MetadataContainer.Name + "FluentMetadataSource";

            var codeContextClass = this.GetFluentMappingClassSignature(definedFunctionName,
                this.MetadataContainer.DefaultNamespace,
                this.MetadataContainer.Description);

            foreach (var persistentType in this.MetadataContainer.PersistentTypes)
            {
                var namespaceName = this.GetNamespaceName(this.MetadataContainer, persistentType);
                codeContextClass.ImportNamespaces.AddNamespace(namespaceName);
            }

            codeContextClass.ImportNamespaces.AddNamespace("Telerik.OpenAccess.Metadata.Relational");
            codeContextClass.ImportNamespaces.AddNamespace("Telerik.OpenAccess.Metadata.Fluent");

            return codeContextClass;
        }

        /// <summary>
        /// Mirrors GetContextClassSignature but without a fallback for an empty name. The caller
        /// always supplies a non-empty name by appending a suffix.
        /// </summary>
        private CodeClass GetFluentMappingClassSignature(string name, string @namespace, string description)
        {
            var baseClass = new CodeClass()
            {
                Name = "FluentMetadataSource",
            };

            var contextClass = new CodeClass()
            {
                BaseClass = baseClass,
                Name = name,
                Summary = description,
                Namespace = @namespace,
                TypeInheritanceModifier = TypeInheritanceModifier.None,
                TypeAccessModifier = TypeAccessModifier.Public
            };

            return contextClass;
        }
        #endregion
    }
}
