/*
 * Turns persistence metadata into a language-neutral code model for generation: a context class
 * with its unit-of-work interface, entity classes and interfaces, stored-procedure functions,
 * result classes and custom attributes. GetCodeGenModel must run first, because it creates the
 * CodeDom and makes it the context's default document, which namespace lookups and AddToNamespace
 * read afterwards. Entity classes are built from MetaPersistentType members. Context classes are
 * built either from the DSL domain context or, when that has no name, straight from the metadata
 * container. Details that templates need later, such as SQL names, generic type parts, function
 * flags and backend, travel as UserData key/value pairs on the produced code elements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Text;
using Telerik.OpenAccess;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Data.Common;
using Telerik.OpenAccess.Helpers;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.Data.Dsl;
using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;
using Multiplicity = Telerik.OpenAccess.Metadata.Multiplicity;

namespace Telerik.OpenAccess.CodeGeneration
{
    public class MetaModelCodeGenUtilities : CodeGenUtilitiesBase
    {
        #region "Constants"
        /// <summary>
        /// Name and namespace of the base interface that every generated context interface
        /// implements.
        /// </summary>
        public const string UnitOfWorkName = "IUnitOfWork";
        public const string UnitOfWorkNamespace = "Telerik.OpenAccess.35.Extensions";
        /// <summary>
        /// Return-shape name that is swapped for the language's byte-array type name when a domain
        /// method's return type is built.
        /// </summary>
        public const string ByteArray = "ByteArray";
        /// <summary>
        /// UserData key under which AddCodeProperty stores the namespace of the class or interface
        /// that owns the property.
        /// </summary>
        public const string NamespaceName = "NamespaceName";
        /// <summary>
        /// UserData key under which AddCodeProperty stores the name of the class or interface that
        /// owns the property.
        /// </summary>
        public const string ClassName = "ClassName";
        #endregion


        /// <summary>
        /// Attribute property values treated as defaults. When a property's name and generated code
        /// string both match an entry, ConvertAttributePropertyToCodeParameter drops it. For
        /// example Length set to int.MinValue renders as "-2147483648", equals the stored string,
        /// and is omitted.
        /// </summary>
        private Dictionary<string, string> attributePropertiesThatCanBeAvoided = new Dictionary<string, string>
                {
                    { "Length", int.MinValue.ToString() },
                    { "Scale", int.MinValue.ToString() },
                    { "DataAccessKind", "DataAccessKind.ReadWrite" }
                };

        #region "Constructors"
        /// <summary>
        /// Holds the language context; SelectedLanguage, DefaultDocument and Provider are read from
        /// it by nearly every method.
        /// </summary>
        public MetaModelCodeGenUtilities(LanguageContext context)
            : base(context)
        {
        }
        #endregion

        /// <summary>
        /// Builds the unit-of-work interface for a context class by copying its properties and most
        /// of its functions, so it must be called after those members are in place.
        /// </summary>
        public CodeInterface GetModelContextInterfaceCodeClass(CodeClass contextClass)
        {
            string interfaceName = GetContextInterfaceName(contextClass);


            CodeInterface modelInterface = new CodeInterface(Context);
            modelInterface.Name = interfaceName;
            modelInterface.Namespace = contextClass.Namespace;
            modelInterface.Implements.Add(new CodeInterface(Context) { Name = UnitOfWorkName, Namespace = UnitOfWorkNamespace });

            foreach (CodeProperty prop in contextClass.Properties)
            {
                modelInterface.AddProperty(prop);
            }

            foreach (CodeFunction function in contextClass.Functions)
            {
                // A function is left out only when it both returns a persistent type and carries
                // an IsFunction flag that parses as true; every other function is copied into the
                // interface.
                if (function.FunctionType != DomainFunctionType.PersistentType || !IsFunction(function))
                {
                    modelInterface.AddFunction(function);
                }
            }

            return modelInterface;
        }

        public string GetContextInterfaceName(CodeClass contextClass)
        {
            // For example a context named "Shop" yields "IShopUnitOfWork".
            string interfaceName = "I" + contextClass.Name + "UnitOfWork";
            return interfaceName;
        }

        public CodeClass GetModelContextCodeClass(MetadataContainer modelClass)
        {
            // DefaultDocument is a CodeDom, so this resolves to the private overload that builds
            // the context from the container's persistent types.
            return GetModelContextCodeClass(modelClass, this.Context.DefaultDocument);
        }

        public CodeClass GetModelContextCodeClass(MetadataContainer modelClass, DomainModel dslModel)
        {
            // Without a DSL context, or with one that has no name, the class falls back to the
            // metadata-container version.
            DomainContainer context = dslModel.DomainContext;
            if (context == null || string.IsNullOrEmpty(context.Name))
            {
                return GetModelContextCodeClass(modelClass);
            }

            CodeClass retVal = null;
            retVal = GetCodeClassSignature(context.Name, context.Namespace, context.Description);

            foreach (EntitySetProperty property in context.EntitySets)
            {
                // The type is qualified with its namespace when the two share a name and the
                // namespace differs from the context's. For example namespace "Orders", type
                // "Orders" and context namespace "Model" give "Orders.Orders".
                bool useFullName = string.Equals(property.Namespace, property.Type) && !string.Equals(property.Type, context.Namespace);
                CodeProperty codeProperty = GetContextCodeProperty(property, useFullName);

                // Each entity set's namespace, resolved through the Visual Basic root-namespace
                // rules, is imported into the context class.
                string namespaceName = GetNamespaceName(modelClass, property);
                retVal.ImportNamespaces.AddNamespace(namespaceName);
                retVal.AddProperty(codeProperty);
            }

            // Missing settings count as multi-file generation. Interface namespaces are imported
            // only in single-file mode.
            bool generateMultifiles = (dslModel.Settings == null) ? true : dslModel.Settings.CodeGenerationSettings.GenerateMultipleFiles;
            if (!generateMultifiles)
            {
                foreach (MetaInterface interfaceType in modelClass.Interfaces)
                {
                    string namespaceName = GetNamespaceName(modelClass, interfaceType);
                    retVal.ImportNamespaces.AddNamespace(namespaceName);
                }
            }

            IList<string> requiredNamespaces = MetadataWorker.GetRequiredNamespaces(modelClass);
            foreach (string namespaceName in requiredNamespaces)
            {
                retVal.ImportNamespaces.AddNamespace(namespaceName);
            }

            // Functions built from DSL domain methods go into Functions, so the interface built
            // below copies them.
            IEnumerable<CodeFunction> modelFunctions =  GetCodeFunctionFromDomainMethod(dslModel, modelClass);
            retVal.Functions.AddRange(modelFunctions);

            // The stored-procedure functions are kept in UserData as an unevaluated iterator. They
            // stay off Functions and out of the interface, and each enumeration of the iterator
            // rebuilds them.
            IEnumerable<CodeFunction> methods = GetContextCodeFunctions(modelClass);
            retVal.UserData.Add("ClassicAPIMethods", methods);

            // Runs last so that the interface sees every property and domain-method function added
            // above.
            retVal.AddInterface(this.GetModelContextInterfaceCodeClass(retVal));
            return retVal;
        }

        /// <summary>
        /// Produces one CodeFunction for each valid domain method whose StoredProcedureName matches
        /// a stored procedure's FullName in the container. Methods with no match are silently left
        /// out.
        /// </summary>
        private IEnumerable<CodeFunction> GetCodeFunctionFromDomainMethod(DomainModel dslModel, MetadataContainer modelClass)
        {
            IList<CodeFunction> retVal = new List<CodeFunction>();
            Backend backEnd = Backend.Default;
            if (modelClass != null)
            {
                backEnd = modelClass.BackendType;
            }
            // codeType starts as a fixed identifier and is replaced by the selected language
            // whenever a context exists. It is used below to choose quote escaping and to build a
            // valid identifier.
            string codeType = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
            if (Context != null)
            {
                codeType = this.Context.SelectedLanguage;
            }
            // Delimiting rules depend on the backend, which defaults to Backend.Default when there
            // is no container.
            NameDelimiterHelper nameDelimiter = new NameDelimiterHelper(backEnd);

            foreach (DomainMethod domainMethod in dslModel.DomainMethods)
            {
                // Methods that are null, unnamed or have no return shape are skipped.
                if (domainMethod != null && !string.IsNullOrEmpty(domainMethod.Name) && domainMethod.DomainMethodReturnShape != null)
                {
                    DomainMethodReturnShape returnShape = domainMethod.DomainMethodReturnShape;
                    // Scalar methods return "int". Any other kind is typed as namespace plus shape
                    // name, for example "Shop.Results.OrderRow", so the initial "object" is always
                    // overwritten.
                    string retType = "object";
                    if (returnShape.DomainMethodType == DomainFunctionType.Scalar)
                    {
                        retType = "int";
                    }
                    else
                    {
                        string returnShapeType = returnShape.Name;
                        if (String.Equals(returnShapeType, MetaModelCodeGenUtilities.ByteArray))
                        {
                            returnShapeType = GetByteArrayTypeName();
                        }
                        retType = returnShape.Namespace + "." + returnShapeType;
                    }
                    // get procedure
                    string procedureName = domainMethod.StoredProcedureName;
                    MetaStoredProcedure storedProcedure = modelClass.StoredProcedures.FirstOrDefault(x => string.Equals(x.FullName, procedureName));
                    if (storedProcedure != null)
                    {
                        string sqlname = nameDelimiter.GetDelimitedName(storedProcedure.FullName);
                        // A double-quoted delimited name has to be escaped before it can appear
                        // inside a string literal in generated code. Quotes are doubled when
                        // codeType matches the fixed identifier or "VisualBasic" and
                        // backslash-escaped otherwise, so "X" becomes ""X"" in the first case and
                        // \"X\" in the second.
                        if (!string.IsNullOrEmpty(sqlname) && sqlname.StartsWith("\"") && sqlname.EndsWith("\""))
                        {
                            if (string.Equals(codeType, "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}") || string.Equals("VisualBasic", codeType))
                            {
                                sqlname = sqlname.Replace("\"", "\"\"");
                            }
                            else
                            {
                                sqlname = sqlname.Replace("\"", "\\\"");
                            }
                        }
                        string functionName = NamingStrategyUtilities.GetStoredProcedureName(domainMethod.Name, Context.SelectedLanguage);

                        CodeParameter[] paramArray = GetCodeParametersFromStoredProcedureParameters(storedProcedure.Parameters);
                        CodeFunction newCodeFunction = new CodeFunction(Context, paramArray);
                        newCodeFunction.Name = functionName;
                        newCodeFunction.FunctionType = returnShape.DomainMethodType;
                        // SqlName holds the delimited, escaped name for use in the command text.
                        // ValidSqlName holds an identifier made from the raw full name.
                        newCodeFunction.UserData.Add("SqlName", sqlname);
                        var validFactoryFieldName = Inflector.CreateValidIdentifier(storedProcedure.FullName, codeType);
                        newCodeFunction.UserData.Add("ValidSqlName", validFactoryFieldName);
                        newCodeFunction.UserData.Add("ResultSetSequence", domainMethod.ResultSetSequence);
                        newCodeFunction.UserData.Add("HasMultipleResultSet", storedProcedure.HasMultipleResultSet);
                        newCodeFunction.ReturnType = retType;
                        // Database functions carry IsFunction, IsDeterministic and Backend, which
                        // IsFunction and GetFunctionBackendToken read later. Procedures carry the
                        // return-value overload flag instead.
                        if (storedProcedure.IsFunction)
                        {
                            newCodeFunction.UserData.Add("IsFunction", storedProcedure.IsFunction);
                            newCodeFunction.UserData.Add("IsDeterministic", storedProcedure.IsDeterministic);
                            newCodeFunction.UserData.Add("Backend", backEnd);
                        }
                        else
                        {
                            newCodeFunction.UserData.Add("GenerateReturnValueOverload", domainMethod.GenerateReturnValueOverload);
                        }
                        retVal.Add(newCodeFunction);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Visual Basic writes arrays with parentheses, every other language with brackets.
        /// </summary>
        private string GetByteArrayTypeName()
        {
            if (Context.SelectedLanguage == "VisualBasic")
            {
                return "Byte()";
            }
            return "Byte[]";
        }

        /// <summary>
        /// Builds the fallback context class with one queryable property for each persistent type
        /// and imports each type's namespace. The codeDocument argument is not read.
        /// </summary>
        private CodeClass GetModelContextCodeClass(MetadataContainer modelClass, CodeDom codeDocument)
        {
            CodeClass retVal = GetCodeClassSignature(modelClass.Name, modelClass.DefaultNamespace, modelClass.Description);

            foreach (MetaPersistentType type in modelClass.PersistentTypes)
            {
                CodeProperty prop = GetContextCodeProperty(type);

                string namespaceName = GetNamespaceName(modelClass, type);
                retVal.ImportNamespaces.AddNamespace(namespaceName);
                retVal.AddProperty(prop);
            }

            retVal.AddInterface(this.GetModelContextInterfaceCodeClass(retVal));

            return retVal;
        }
        /// <summary>
        /// Builds a class named after the container plus "FluentMetadataSource". It gets no
        /// members, only imports of each persistent type's namespace and the two fixed metadata
        /// namespaces. It shares the signature helper, so its base class and modifiers come from
        /// there.
        /// </summary>
        public CodeClass GetFluentMappingCodeClass(MetadataContainer metadataContainer)
        {
            string className = metadataContainer.Name + "FluentMetadataSource";
            CodeClass retVal = GetCodeClassSignature(className, metadataContainer.DefaultNamespace, metadataContainer.Description);
            foreach (MetaPersistentType type in metadataContainer.PersistentTypes)
            {
                string namespaceName = GetNamespaceName(metadataContainer, type);
                retVal.ImportNamespaces.AddNamespace(namespaceName);
            }
            retVal.ImportNamespaces.AddNamespace("Telerik.OpenAccess.Metadata.Relational");
            retVal.ImportNamespaces.AddNamespace("Telerik.OpenAccess.Metadata.Fluent");
            return retVal;
        }

        /// <summary>
        /// Every class built here derives from a class named "OpenAccessContext", is public and has
        /// no inheritance modifier. An empty name becomes "MyOpenAccessContext".
        /// </summary>
        private CodeClass GetCodeClassSignature(string name, string nameSpace, string description)
        {
            var baseClass = new CodeClass(this.Context);
            baseClass.Name = "OpenAccessContext";

            CodeClass retVal = new CodeClass(this.Context);
            retVal.BaseClass = baseClass;

            if (string.IsNullOrEmpty(name))
            {
                retVal.Name = "My" + baseClass.Name;
            }
            else
            {
                retVal.Name = name;
            }
            retVal.Summary = description;
            retVal.Namespace = nameSpace;
            retVal.TypeInheritanceModifier = TypeInheritanceModifier.None;
            retVal.TypeAccessModifier = TypeAccessModifier.Public;
            return retVal;
        }

        /// <summary>
        /// Lazy iterator. Procedures that GetCodeFunction rejects (null or unnamed) yield nothing,
        /// and the others get their custom attributes attached before being yielded.
        /// </summary>
        private IEnumerable<CodeFunction> GetContextCodeFunctions(MetadataContainer container)
        {
            foreach (MetaStoredProcedure procedure in container.StoredProcedures)
            {
                CodeFunction function = GetCodeFunction(procedure);
                if (function != null)
                {
                    IEnumerable<CodeAttribute> attributes = GetCustomAttributes(procedure);
                    function.Attributes.AddRange(attributes);

                    yield return function;
                }
            }
        }
        /// <summary>
        /// The property name is the pluralized type name and is also used as the field name. The
        /// type is qualified as "Namespace.Name" only when namespace and name are equal, for
        /// example "Product.Product".
        /// </summary>
        public CodeProperty GetContextCodeProperty(MetaPersistentType persistentType)
        {
            string propName = Inflector.Pluralize(persistentType.Name);
            string fieldName = persistentType.Name;
            if (string.Equals(persistentType.Namespace, persistentType.Name))
            {
                fieldName = persistentType.Namespace + "." + persistentType.Name;
            }
            return new CodeProperty(Context)
            {
                Name = propName,
                FieldName = propName,
                Summary = persistentType.Description,
                DefaultValue = "null",
                PropertyAccessModifier = MemberAccessModifier.Public,
                PropertyInheritanceModifier = MemberInheritanceModifier.Final,
                Type = fieldName,
                IsIEnumerable = true,
                IsIQueryable = true,
                HasSetter = false,
                HasGetter = true
            };
        }
        private CodeProperty GetContextCodeProperty(EntitySetProperty contextProperty, bool useFullName)
        {
            // Uses the entity set's own property name unchanged; only the type may be qualified,
            // as decided by the caller.
            string datastoreClassType = useFullName ? contextProperty.Namespace + "." + contextProperty.Type : contextProperty.Type;

            return new CodeProperty(Context)
            {
                Name = contextProperty.Name,
                Summary = contextProperty.Description,
                DefaultValue = "null",
                PropertyAccessModifier = MemberAccessModifier.Public,
                PropertyInheritanceModifier = MemberInheritanceModifier.Final,
                Type = datastoreClassType,
                IsIEnumerable = true,
                IsIQueryable = true,
                HasSetter = false,
                HasGetter = true
            };
        }

        #region "Get Code DOM Model"

        /// <summary>
        /// Returns a Code DOM Language defined for a Data Store metadata
        /// </summary>
        /// <param name="modelClass">Model object from which generate the data store Code DOM</param>
        /// <returns>The Code DOM object that represent the code for the data store model specified</returns>
        public CodeDom GetCodeGenModel(MetadataContainer modelClass)
        {
            // The document must be registered and made default before any class is built, because
            // GetCodeClass and AddToNamespace look namespaces up in the default document.
            CodeDom CodeDocument = this.Context.CreateCodeDom();
            this.Context.AddCodeDom(CodeDocument);
            this.Context.SetDefaultDocument(CodeDocument);
            MetadataWorker mw = MetadataWorker.With(modelClass);
            var namespaces = mw.GetUniqueNamespaces();
            // An empty-named namespace is always created, so types without a namespace, and shapes
            // whose namespace is missing, still find a container.
            if (!namespaces.Contains(String.Empty))
            {
                namespaces.Add(String.Empty);
            }

            foreach (string ns in namespaces)
            {
                CodeNamespace space = CodeDocument.CreateNamespace();
                space.Name = ns;
                CodeDocument.AddNamespace(space);
            }


            // Namespaces are all created first so the lookups during class and interface building
            // succeed. Classes come before interfaces.
            foreach (MetaPersistentType modelType in modelClass.PersistentTypes)
            {
                CodeClass codeClass = this.GetCodeClass(modelType);
                AddToNamespace(codeClass);
            }
            foreach (MetaInterface modelInterface in modelClass.Interfaces)
            {
                CodeInterface codeInterface = this.GetCodeInterface(modelInterface);
                AddToNamespace(codeInterface);
            }

            return CodeDocument;
        }

        /// <summary>
        /// Looks up the target namespace in the default document by exact name and adds the element
        /// only when it is not already listed, so repeated calls do not duplicate it.
        /// </summary>
        private void AddToNamespace(CodeInterface temp)
        {
            CodeNamespace ns = GetCodeNamespace(temp.Namespace, this.Context.DefaultDocument);
            if (temp is CodeClass)
            {
                CodeClass item = temp as CodeClass;
                if (!ns.Classes.Contains(item))
                {
                    ns.AddClass(item);
                }
            }

            if (temp is CodeInterface)
            {
                CodeInterface item = temp as CodeInterface;
                if (!ns.Interfaces.Contains(item))
                {
                    ns.AddInterface(item);
                }
            }
        }

        private string GetNamespaceName(MetadataContainer conteainer, EntitySetProperty contextProperty)
        {
            return GetNamespaceName(conteainer, contextProperty.Namespace);
        }
        private string GetNamespaceName(MetadataContainer conteainer, MetaType persistentType)
        {
            return GetNamespaceName(conteainer, persistentType.Namespace); 
        }
        /// <summary>
        /// Persistent types go through the container's root-namespace rules, while other types use
        /// their raw namespace.
        /// </summary>
        private string GetNamespaceName(MetaType metaType) 
        {
            MetaPersistentType pt = metaType as MetaPersistentType;
            if (pt != null)
            {
                return GetNamespaceName(pt.MetaDataContainer, pt);
            }
            return metaType.Namespace;
        }
        /// <summary>
        /// An empty namespace falls back to the container default. For Visual Basic with a root
        /// namespace, root "App" and namespace "Model" give "App.Model", a namespace equal to the
        /// root stays "App", and an empty one becomes "App". Other languages get the namespace
        /// unchanged.
        /// </summary>
        private string GetNamespaceName(MetadataContainer container, string @namespace)
        {
            if (string.IsNullOrEmpty(@namespace))
            {
                @namespace = container.DefaultNamespace;
            }
            if (this.Context.SelectedLanguage == "VisualBasic")
            {
                string rootNamespace = container.RootNamespace;
                if (!string.IsNullOrEmpty(rootNamespace))
                {
                    if (!string.IsNullOrEmpty(@namespace))
                    {
                        if (!rootNamespace.Equals(@namespace))
                        {
                            return rootNamespace + '.' + @namespace;
                        }
                    }
                    else
                    {
                        return rootNamespace;
                    }
                }
            }
            return @namespace;
        }

        public IEnumerable<string> GetRequiredUsings(CodeInterface element)
        {
            return GetRequiredUsings(element, this.Context.DefaultDocument);
        }

        /// <summary>
        /// Combines the parent namespace's imports with the element's own, removing duplicates
        /// through Union, and drops the element's own namespace because importing it would be
        /// redundant. The result is evaluated lazily.
        /// </summary>
        private IEnumerable<string> GetRequiredUsings(CodeInterface element, CodeDom codeDocument)
        {
            CodeNamespace parentNamespace = GetCodeNamespace(element.Namespace, codeDocument);

            var elementImports = element.ImportNamespaces;
            var parentImports = parentNamespace.ImportNamespaces;

            var retVal = parentImports.Namespaces.Union(elementImports.Namespaces).Where(s => s != element.Namespace);

            return retVal;
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name. It returns null when no namespace matches.
        /// </summary>
        private CodeNamespace GetCodeNamespace(string namespaceName, CodeDom codeDocument)
        {
            foreach (CodeNamespace ns in codeDocument.Namespaces)
            {
                if (ns.Name == namespaceName)
                {
                    return ns;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the Class named after the model Class entered
        /// </summary>
        /// <param name="modelClass">Model Class</param>
        /// <returns>Class named after the model Class entered</returns>
        public CodeClass GetCodeClass(MetaPersistentType modelClass)
        {
            // An unnamed type is rejected up front because the class name is required.
            if (string.IsNullOrEmpty(modelClass.Name))
                throw new ArgumentException("Can't create a CodeClass instance with no Name specified,", "modelClass");

            CodeClass codeClass = null;

            codeClass = new CodeClass(this.Context)
            {
                Name = modelClass.Name,
                Summary = modelClass.Description,
                Namespace = modelClass.Namespace,
                TypeInheritanceModifier = TranslateTypeInheritanceEnum(modelClass.TypeInheritanceModifier),
                TypeAccessModifier = TranslateTypeAccessEnum(modelClass.TypeAccessModifier),
            };

            IEnumerable<CodeAttribute> attributes = GetCustomAttributes(modelClass);
            codeClass.Attributes.AddRange(attributes);

            // Each implemented interface is built fresh, attached to the class, added to its
            // namespace in the default document and imported, resolved through the root-namespace
            // rules.
            foreach (MetaInterface interfaceType in modelClass.Interfaces)
            {
                CodeInterface inter = GetCodeInterface(interfaceType);

                codeClass.AddInterface(inter);

                CodeNamespace ns = GetCodeNamespace(interfaceType.Namespace, this.Context.DefaultDocument);
                ns.AddInterface(inter);

                string interfaceNamespace = GetNamespaceName(modelClass.MetaDataContainer, interfaceType);
                codeClass.ImportNamespaces.AddNamespace(interfaceNamespace);
            }


            // The base type is built recursively as a separate CodeClass, which is placed in its
            // own namespace; its raw namespace is imported.
            if (modelClass.BaseType != null)
            {
                codeClass.BaseClass = GetCodeClass(modelClass.BaseType);

                CodeNamespace ns = GetCodeNamespace(modelClass.BaseType.Namespace, this.Context.DefaultDocument);
                ns.AddClass(codeClass.BaseClass);

                codeClass.ImportNamespaces.AddNamespace(modelClass.BaseType.Namespace);
            }

            // Members whose name contains a dot are not emitted as properties of this class.
            foreach (MetaMember member in modelClass.Members)
            {
                if (!IsPropertyInheritedFromBaseAbstractClass(member))
                {
                    this.AddCodeProperty(member, codeClass);
                }
            }

            // A class becomes abstract as soon as any generated property is abstract, whatever the
            // metadata modifier said.
            if (IsCodeClassAbstract(codeClass))
            {
                codeClass.TypeInheritanceModifier = TypeInheritanceModifier.Abstract;
            }

            // When the type declares an identity class name, a nested class holding the identity
            // members is generated.
            if (!string.IsNullOrEmpty(modelClass.IdentityClassTypeName))
            {
                CodeClass identityClass = GetIdClass(modelClass);
                codeClass.NestedClasses.Add(identityClass);
            }

            return codeClass;
        }

        private CodeClass GetIdClass(MetaPersistentType modelClass)
        {
            MetadataWorker mw = MetadataWorker.With(modelClass.MetaDataContainer);

            List<MetaPrimitiveMember> idMembers = MetadataWorker.GetIdentityMembers(modelClass);

            // Parse @modelClass.IdentityClassTypeName string and strip namespace qualifications
            // (IdentityClassTypeName value has the format like: 
            // _NW.Runtime.VirtualWorld.Person+$AssociatedName$OID for provider model
            // _NW.Runtime.VirtualWorld.Person+AssociatedName$OID for metamodel
            int plusPos = modelClass.IdentityClassTypeName.IndexOf('+');
            // Only the part after the first '+' is kept. For example "Shop.Order+OrderKey" becomes
            // "OrderKey", and a name with no '+' is used whole.
            string className = (plusPos > -1) ? modelClass.IdentityClassTypeName.Substring(plusPos + 1) : modelClass.IdentityClassTypeName;

            CodeClass oidClass = null;
            try
            {
                oidClass = new CodeClass(this.Context)
                {
                    Name = className,
                    TypeInheritanceModifier = TypeInheritanceModifier.None,
                    TypeAccessModifier = TypeAccessModifier.Public
                };

                foreach (MetaPrimitiveMember member in idMembers)
                {
                    AddCodeProperty(member, oidClass);
                }
            }
            catch (Exception ex)
            {
                string exceptionMsg = "Invalid code generation operation occurred. " +
                                        "Unable to generate OID class.";
                throw new InvalidOperationException(exceptionMsg, ex);
            }
            return oidClass;
        }
        /// <summary>
        /// Adds the Property named after the model Member property entered to the given code interface
        /// </summary>
        /// <param name="member">Model Member</param>
        public void AddCodeProperty(MetaMember member, CodeInterface codeInterface)
        {
            // Internal bookkeeping members, recognized by their fixed names, never become
            // properties.
            if (IsInternalField(member))
                return;

            //
            // Determine whether this is a read-only, write-only, or read-write value
            //
            bool hasSetter = true;
            bool hasGetter = true;
            // ReadOnly removes the setter, WriteOnly removes the getter, and any other kind keeps
            // both.
            if (member.DataAccessKind == DataAccessKind.ReadOnly)
            {
                hasSetter = false;
            }
            if (member.DataAccessKind == DataAccessKind.WriteOnly)
            {
                hasGetter = false;
            }

            CodeProperty codeProperty = new CodeProperty(Context)
            {
                Name = member.PropertyName,
                FieldName = member.Name,
                Summary = member.Description,
                PropertyAccessModifier = TranslateMemberAccessEnum(member.MemberAccessModifier),
                PropertyInheritanceModifier = TranslateMemberInheritanceEnum(member.MemberInheritanceModifier),
                Type = member.MemberType.Name,
                HasSetter = hasSetter,
                HasGetter = hasGetter,
            };

            // Members of types using horizontal inheritance are flagged so that templates can
            // treat the backing field as protected.
            bool isFieldProtected = IsFieldProtected(member);
            codeProperty.UserData.Add("isFieldProtected", isFieldProtected);

            IEnumerable<CodeAttribute> attributes = GetCustomAttributes(member);
            codeProperty.Attributes.AddRange(attributes);

            // Primitive members record generic-type details, such as the parts of Nullable<int>,
            // for the templates.
            if (member.MemberType is MetaPrimitiveType)
            {
                MetaPrimitiveType primitiveType = member.MemberType as MetaPrimitiveType;

                SetGenericProperties(codeProperty, primitiveType.ClrType, primitiveType.IsNullable);
            }

            if (member is MetaNavigationMember)
            {
                MetaNavigationMember navigationMember = member as MetaNavigationMember;
                // Only ZeroOrMore navigations become collections. These lose their setter and are
                // initialized with a new List of the member type, written as "new List<Order>()"
                // in C# and "new List(Of Order)" otherwise.
                bool isGenericCollection = IsIEnumerable(navigationMember.Multiplicity);
                codeProperty.IsIEnumerable = isGenericCollection;
                if (codeProperty.IsIEnumerable)
                {
                    codeProperty.HasSetter = false;                    
                    string parameterDefition = (Context.SelectedLanguage == "CSharp") ? "new List<{0}>()" : "new List(Of {0})";
                    codeProperty.DefaultValue = string.Format(parameterDefition, member.MemberType.Name);
                }
            }

            // The owner's namespace and name are recorded, and the member type's namespace is
            // imported into the owner.
            codeProperty.UserData.Add(NamespaceName, codeInterface.Namespace);
            codeProperty.UserData.Add(ClassName, codeInterface.Name);
            string namespaceName = this.GetNamespaceName(member.MemberType);
            codeInterface.ImportNamespaces.AddNamespace(namespaceName);

            // If the member is defined by an interface of its container, an implements clause is
            // stored. For C# that clause is an empty string.
            if (member.DeclaringType != null && member.DeclaringType.MetaDataContainer != null)
            {
                MetaInterface interfaceOfProperty = MetadataWorker.FindMetaInterfaceByName(member.DeclaringType.MetaDataContainer, member.MemberDefinitionType);
                if (interfaceOfProperty != null)
                {
                    string interfaceImplements = GetImplementsToken(interfaceOfProperty, member);
                    codeProperty.UserData.Add("Interface", interfaceImplements);
                }
            }

            codeInterface.AddProperty(codeProperty);
        }

        private string GetImplementsToken(MetaInterface interfaceOfProperty, MetaMember member)
        {
            if (Context.SelectedLanguage == "CSharp")
            {
                return string.Empty;
            }
            // Handle case when interface member is prefixed with interface name like IFirst.Member1
            string propertyName = member.PropertyName;
            if (propertyName.Contains("."))
            {
                string[] parsedParts = propertyName.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                propertyName = parsedParts.Last();
            }
            string retVal = "Implements " + interfaceOfProperty.Name + '.' + propertyName;
            return retVal;
        }

        private void SetGenericProperties(CodeProperty tempProperty, Type type, bool nullable)
        {
            // Non-generic types add nothing. For Nullable<int> this records UnderlyingSystemType
            // "System.Nullable`1" and GenericParameters "System.Int32", with several arguments
            // joined by ", ".
            if (type.IsGenericType)
            {
                tempProperty.UserData.Add("IsGeneric", type.IsGenericType);
                tempProperty.UserData.Add("UnderlyingSystemType", type.GetGenericTypeDefinition().FullName);
                tempProperty.UserData.Add("IsNullable", nullable);

                Type[] parameters = type.GetGenericArguments();
                string[] parameterNames = new string[parameters.Length];

                for (int i = 0; i < parameters.Length; ++i)
                {
                    parameterNames[i] = parameters[i].ToString();
                }
                tempProperty.UserData.Add("GenericParameters", String.Join(", ", parameterNames));
            }
        }

        /// <summary>
        /// These three bracketed names are reserved for internal fields, so the comparison is exact
        /// and ordinal.
        /// </summary>
        private bool IsInternalField(MetaMember member)
        {
            return String.Equals(member.Name, "<internal>") ||
                   String.Equals(member.Name, "<version>") ||
                   String.Equals(member.Name, "<class-id>");
        }

        private bool IsCodeClassAbstract(CodeClass codeClass)
        {
            foreach (CodeProperty property in codeClass.Properties)
            {
                if (property.PropertyInheritanceModifier == MemberInheritanceModifier.Abstract)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds an interface from the metadata and adds its members through the same property
        /// path as classes, again skipping dotted member names.
        /// </summary>
        public CodeInterface GetCodeInterface(MetaInterface @interface)
        {
            CodeInterface codeInterface = new CodeInterface(this.Context)
            {
                Name = @interface.Name,
                Summary = @interface.Description,
                Namespace = @interface.Namespace,
                TypeAccessModifier = TranslateTypeAccessEnum(@interface.TypeAccessModifier),
            };

            foreach (MetaMember member in @interface.Members)
            {
                if (!IsPropertyInheritedFromBaseAbstractClass(member))
                {
                    this.AddCodeProperty(member, codeInterface);
                }
            }

            return codeInterface;
        }

        /// <summary>
        /// Returns null for a missing or unnamed procedure. Unlike the domain-method path, SqlName
        /// here is the raw full name, with no delimiting or escaping.
        /// </summary>
        public CodeFunction GetCodeFunction(MetaStoredProcedure procedure)
        {
            if (procedure == null || String.IsNullOrEmpty(procedure.Name))
                return null;

            string functionName = NamingStrategyUtilities.GetStoredProcedureName(procedure.FullName, Context.SelectedLanguage);

            CodeParameter[] paramArray = GetCodeParametersFromStoredProcedureParameters(procedure.Parameters);
            CodeFunction function = new CodeFunction(Context, paramArray);
            function.Name = functionName;

            function.UserData.Add("SqlName", procedure.FullName);

            if (procedure.IsFunction)
            {
                function.UserData.Add("IsFunction", procedure.IsFunction);
                function.UserData.Add("IsDeterministic", procedure.IsDeterministic);
            }

            return function;
        }

        /// <summary>
        /// Parameters with no name convert to null and are dropped, so the resulting array can be
        /// shorter than the metadata list.
        /// </summary>
        private CodeParameter[] GetCodeParametersFromStoredProcedureParameters(IList<MetaStoredProcedureParameter> parameterList)
        {
            List<CodeParameter> parameters = new List<CodeParameter>();
            foreach (MetaStoredProcedureParameter parameter in parameterList)
            {
                CodeParameter codeParameter = this.ConvertStoredProcedureParameterToCodeParameter(parameter);
                if (codeParameter != null)
                {
                    IEnumerable<CodeAttribute> attributes = GetCustomAttributes(parameter);
                    codeParameter.Attributes.AddRange(attributes);

                    parameters.Add(codeParameter);
                }
            }
            return parameters.ToArray();
        }

        private CodeParameter ConvertStoredProcedureParameterToCodeParameter(MetaStoredProcedureParameter parameter)
        {
            if (string.IsNullOrEmpty(parameter.Name))
            {
                return null;
            }
            // The code name is normalized by GetStoredProcedureParameterName, while the original
            // name is kept as SqlName for binding.
            string parameterName = this.GetStoredProcedureParameterName(parameter);
            string sqlParameterName = parameter.Name;
            // A parameter without a resolvable CLR type is generated as object.
            Type clrType = typeof(object);
            if (parameter.Type != null && parameter.Type.ClrType != null)
            {
                clrType = parameter.Type.ClrType;
            }

            if (clrType != null)
            {
                CodeParameter codeparameter = new CodeParameter(parameterName, null, clrType.Name);

                // Generic CLR types record whether they are Nullable<>, their definition name and
                // their argument names, as with properties.
                if (clrType.IsGenericType)
                {
                    codeparameter.UserData.Add("IsGeneric", clrType.IsGenericType);
                    codeparameter.UserData.Add("IsNullable", clrType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)));
                    codeparameter.UserData.Add("UnderlyingSystemType", clrType.GetGenericTypeDefinition().FullName);

                    Type[] parameters = clrType.GetGenericArguments();
                    string[] parameterNames = new string[parameters.Length];

                    for (int i = 0; i < parameters.Length; ++i)
                    {
                        parameterNames[i] = parameters[i].ToString();
                    }
                    codeparameter.UserData.Add("GenericParameters", String.Join(", ", parameterNames));
                }

                codeparameter.UserData.Add("SqlName", sqlParameterName);

                // Records "OpenAccessType." plus the enum member name. A value with no defined
                // name leaves just the prefix.
                string adoTypeName = Enum.GetName(typeof(OpenAccessType), parameter.AdoType) ?? string.Empty;
                codeparameter.UserData.Add("OpenAccessType", "OpenAccessType." + adoTypeName);

                DbType dbType = AdoHelper.ConvertTypeCodeToDbType(clrType);
                string dbTypeName = Enum.GetName(typeof(DbType), dbType);
                codeparameter.UserData.Add("DbType", dbTypeName);

                // Mode is recorded only for non-input parameters, so templates can treat its
                // absence as input.
                if (parameter.Mode != ParameterMode.Input)
                {
                    string modeName = Enum.GetName(typeof(ParameterMode), parameter.Mode) ?? string.Empty;
                    codeparameter.UserData.Add("Mode", "ParameterMode." + modeName);
                }
                return codeparameter;
            }
            return null;
        }

        /// <summary>
        /// Builds one result class for each stored procedure in the container, in container order.
        /// </summary>
        public List<CodeClass> GetStoredProcedureResultClasses(MetadataContainer container)
        {
            List<CodeClass> classList = new List<CodeClass>();
            foreach (MetaStoredProcedure procedure in container.StoredProcedures)
            {
                CodeClass resultClass = this.GetStoredProcedureResultClass(procedure);
                classList.Add(resultClass);
            }
            return classList;
        }

        /// <summary>
        /// The class is named like the procedure's generated function and gets one public
        /// read-write property for each parameter.
        /// </summary>
        public CodeClass GetStoredProcedureResultClass(MetaStoredProcedure procedure)
        {

            if (procedure == null)
                return null;

            string functionName = NamingStrategyUtilities.GetStoredProcedureName(procedure.FullName, Context.SelectedLanguage);

            CodeClass resultClass = new CodeClass(Context)
            {
                Name = functionName,
                TypeInheritanceModifier = TypeInheritanceModifier.None,
                TypeAccessModifier = TypeAccessModifier.Public
            };

            if (procedure.Parameters != null)
            {
                foreach (MetaStoredProcedureParameter parameter in procedure.Parameters)
                {
                    CodeProperty codeProperty = this.GetStoredProcedureResultClassProperty(parameter);
                    resultClass.AddProperty(codeProperty);
                }
            }

            return resultClass;
        }

        /// <summary>
        /// The parameter's name is normalized as for code parameters, and generic CLR types record
        /// the same generic details.
        /// </summary>
        private CodeProperty GetStoredProcedureResultClassProperty(MetaStoredProcedureParameter parameter)
        {
            Type clrType = parameter.Type.ClrType;
            string name = this.GetStoredProcedureParameterName(parameter);

            CodeProperty property = new CodeProperty(Context)
            {
                Name = name,
                Summary = parameter.Description,
                PropertyAccessModifier = MemberAccessModifier.Public,
                Type = clrType.Name,
                HasSetter = true,
                HasGetter = true,
            };

            if (clrType.IsGenericType)
            {
                property.UserData.Add("IsGeneric", clrType.IsGenericType);
                property.UserData.Add("IsNullable", clrType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)));
                property.UserData.Add("UnderlyingSystemType", clrType.GetGenericTypeDefinition().FullName);

                Type[] parameters = clrType.GetGenericArguments();
                string[] parameterNames = new string[parameters.Length];

                for (int i = 0; i < parameters.Length; ++i)
                {
                    parameterNames[i] = parameters[i].ToString();
                }
                property.UserData.Add("GenericParameters", String.Join(", ", parameterNames));
            }

            return property;
        }

        /// <summary>
        /// Capitalizes the first character and every character that follows a space, underscore,
        /// apostrophe or dot, and drops those separators. For example "dbo.get_orders" becomes
        /// "DboGetOrders". If the result is still not a valid identifier for the language,
        /// Inflector rebuilds it.
        /// </summary>
        private string GetStoredProcedureName(MetaStoredProcedure procedure)
        {
            //
            // Removes leading and trailing space, hyphen and underscore chars
            //
            string storedProcedureFunctionName = procedure.FullName;

            StringBuilder sb = new StringBuilder();
            bool toupperflag = true;
            for (int i = 0; i < storedProcedureFunctionName.Length; i++)
            {
                char c = storedProcedureFunctionName[i];
                if (toupperflag)
                {
                    c = char.ToUpper(c);
                    toupperflag = false;
                }

                switch (c)
                {
                    case ' ':
                    case '_':
                    case '\'':
                    case '.':
                        toupperflag = true;
                        break;

                    default:
                        sb.Append(c);
                        break;
                }
            }
            storedProcedureFunctionName = sb.ToString();

            if (!Inflector.IsValidIdentifier(storedProcedureFunctionName, this.Context.SelectedLanguage))
            {
                storedProcedureFunctionName = Inflector.CreateValidIdentifier(storedProcedureFunctionName, this.Context.SelectedLanguage);
            }
            return storedProcedureFunctionName;
        }

        private string GetStoredProcedureParameterName(MetaStoredProcedureParameter procedureParameter)
        {
            string storedProcedureParameterName = procedureParameter.Name;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < storedProcedureParameterName.Length; i++)
            {
                char c = storedProcedureParameterName[i];
                switch (c)
                {
                    // skip names delimiter
                    case ' ':
                    case '_':
                    case '@':
                    case ':':
                        continue;
                }
                sb.Append(c);
            }
            sb[0] = char.ToLower(sb[0]);

            storedProcedureParameterName = sb.ToString();

            if (!Inflector.IsValidIdentifier(storedProcedureParameterName, this.Context.SelectedLanguage))
            {
                storedProcedureParameterName = Inflector.CreateValidIdentifier(storedProcedureParameterName, this.Context.SelectedLanguage);
            }
            return storedProcedureParameterName;
        }
        
        /// <summary>
        /// True exactly when the member name contains a dot. A null or empty name returns false.
        /// </summary>
        private bool IsPropertyInheritedFromBaseAbstractClass(MetaMember member)
        {
            string memberName = member.Name;
            if (string.IsNullOrEmpty(memberName))
            {
                return false;
            }
            int dotPosIndex = memberName.IndexOf('.');
            return (dotPosIndex > -1);
        }

        /// <summary>
        /// A null member or declaring type counts as not protected.
        /// </summary>
        private bool IsFieldProtected(MetaMember member)
        {
            if (member == null || member.DeclaringType == null)
            {
                return false;
            }
            return member.DeclaringType.InheritanceStrategy == InheritanceStrategy.Horizontal;
        }

        #endregion

        #region "Translation Code"
        /// <summary>
        /// Any access level other than Assembly maps to Public.
        /// </summary>
        private static TypeAccessModifier TranslateTypeAccessEnum(Metadata.TypeAccessModifier typeAccessModifier)
        {
            switch (typeAccessModifier)
            {
                case Metadata.TypeAccessModifier.Public:
                    return TypeAccessModifier.Public;
                case Metadata.TypeAccessModifier.Assembly:
                    return TypeAccessModifier.Assembly;
                default:
                    return TypeAccessModifier.Public;
            }
        }
        /// <summary>
        /// Unrecognized values map to None.
        /// </summary>
        private static TypeInheritanceModifier TranslateTypeInheritanceEnum(Metadata.TypeInheritanceModifier typeInheritanceModifier)
        {
            switch (typeInheritanceModifier)
            {
                case Metadata.TypeInheritanceModifier.None:
                    return TypeInheritanceModifier.None;
                case Metadata.TypeInheritanceModifier.Abstract:
                    return TypeInheritanceModifier.Abstract;
                case Metadata.TypeInheritanceModifier.Final:
                    return TypeInheritanceModifier.Final;
                default:
                    return TypeInheritanceModifier.None;
            }
        }
        /// <summary>
        /// Unrecognized values map to Public.
        /// </summary>
        private static MemberAccessModifier TranslateMemberAccessEnum(Telerik.OpenAccess.Metadata.MemberAccessModifier accessModifier)
        {
            switch (accessModifier)
            {
                case Metadata.MemberAccessModifier.Public:
                    return MemberAccessModifier.Public;
                case Metadata.MemberAccessModifier.Assembly:
                    return MemberAccessModifier.Assembly;
                case Metadata.MemberAccessModifier.Private:
                    return MemberAccessModifier.Private;
                case Metadata.MemberAccessModifier.Family:
                    return MemberAccessModifier.Family;
                case Metadata.MemberAccessModifier.FamilyOrAssembly:
                    return MemberAccessModifier.FamilyOrAssembly;
                default:
                    return MemberAccessModifier.Public;
            }
        }
        /// <summary>
        /// Unrecognized values map to None.
        /// </summary>
        private static MemberInheritanceModifier TranslateMemberInheritanceEnum(Telerik.OpenAccess.Metadata.MemberInheritanceModifier inheritanceModifier)
        {
            switch (inheritanceModifier)
            {
                case Metadata.MemberInheritanceModifier.None:
                    return MemberInheritanceModifier.None;
                case Metadata.MemberInheritanceModifier.Abstract:
                    return MemberInheritanceModifier.Abstract;
                case Metadata.MemberInheritanceModifier.Final:
                    return MemberInheritanceModifier.Final;
                default:
                    return MemberInheritanceModifier.None;
            }
        }

        /// <summary>
        /// Only ZeroOrMore yields a collection; ZeroOrOne and One give a single reference.
        /// </summary>
        private static bool IsIEnumerable(Multiplicity multiplicity)
        {
            switch (multiplicity)
            {
                case Multiplicity.ZeroOrMore: return true;
                default: return false;
            }
        }

        /// <summary>
        /// The next three methods defer to the language context to render modifiers as keywords.
        /// </summary>
        public string GetClassInheritanceModifier(TypeInheritanceModifier modifier)
        {
            return Context.GetClassInheritanceModifier(modifier);
        }

        public string GetClassAccessModifier(TypeAccessModifier modifier)
        {
            return Context.GetClassAccessModifier(modifier);
        }
        public string GetMemberInheritanceModifier(MemberInheritanceModifier modifier)
        {
            return Context.GetMemberInheritanceModifier(modifier);
        }
        #endregion

        #region attribute conversion

        /// <summary>
        /// Tags the container's metadata with attributes through AttributesTaggingProcessor, so
        /// that GetCustomAttributes later has CodeGenDataAttribute values to read.
        /// </summary>
        public static void ApplyCustomAttributes(MetadataContainer container)
        {
            var processor = new AttributesTaggingProcessor();
            processor.ApplyAttributes(container);
        }

        /// <summary>
        /// Lazy iterator. Only the first CodeGenDataAttribute on the item is used, and its value
        /// must be a non-empty List&lt;Attribute&gt;; otherwise nothing is yielded.
        /// </summary>
        private IEnumerable<CodeAttribute> GetCustomAttributes(MetaItem modelItem)
        {
            CodeGenDataAttribute codeGenDataAttribute = null;
            foreach (IMetaItemAttribute itemAttribute in modelItem.MetaDataProperties)
            {
                if (itemAttribute is CodeGenDataAttribute)
                {
                    codeGenDataAttribute = itemAttribute as CodeGenDataAttribute;
                    break;
                }
            }
            if (codeGenDataAttribute != null)
            {
                List<Attribute> attributes = codeGenDataAttribute.Value as List<Attribute>;
                if (attributes != null && attributes.Count > 0)
                {
                    foreach (Attribute customAttribute in attributes)
                    {
                        CodeAttribute codeAttribute = ConvertClrAttributeToCodeAttribute(customAttribute);
                        yield return codeAttribute;
                    }
                }
            }
        }

        /// <summary>
        /// Each public property of the attribute that survives filtering becomes a parameter. The
        /// type name loses a trailing "Attribute", so ColumnAttribute becomes "Column".
        /// </summary>
        private CodeAttribute ConvertClrAttributeToCodeAttribute(Attribute customAttribute)
        {
            List<CodeParameter> parameters = new List<CodeParameter>();

            Type type = customAttribute.GetType();
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                CodeParameter parameter = this.ConvertAttributePropertyToCodeParameter(customAttribute, property);
                if (parameter != null)
                {
                    parameters.Add(parameter);
                }
            }

            CodeAttribute codeAttribute = new CodeAttribute(this.Context, parameters.ToArray());
            {
                string attributeTypeName = type.Name;
                if (attributeTypeName.EndsWith("Attribute"))
                {
                    // truncate last 9 chars "Attribute"
                    attributeTypeName = attributeTypeName.Substring(0, attributeTypeName.Length - "Attribute".Length);
                }
                // Function is a Visual Basic keyword, so the attribute name is qualified for that
                // language.
                if (Context.SelectedLanguage == "VisualBasic" && attributeTypeName == "Function")
                {
                    attributeTypeName = "Telerik.OpenAccess." + attributeTypeName;
                }
                
                codeAttribute.Name = attributeTypeName;
                return codeAttribute;
            }
        }

        private CodeParameter ConvertAttributePropertyToCodeParameter(Attribute customAttribute, PropertyInfo property)
        {
            // Properties declared on System.Attribute itself, such as TypeId, are never emitted.
            if (property.DeclaringType == typeof(Attribute))
            {
                // skip properties deriving from base Attribute type
                return null;
            }
            
            string propertyName = property.Name;
            Type propertyType = property.PropertyType;
            string propertyClrTypeName = propertyType.FullName;

            string propertyCodeString = null;
            object propertyValue = property.GetValue(customAttribute, null);
            if (propertyValue != null)
            {
                if (propertyType.IsEnum)
                {
                    // Enum values equal to zero are omitted. Any other value renders as
                    // "TypeName.Member", for example "DataAccessKind.ReadOnly".
                    int propertyValueAsInt = (int)propertyValue;
                    if (Object.Equals(propertyValueAsInt, 0))
                    {
                        // skip values equal to zero
                        return null;
                    }
                    propertyCodeString = propertyType.Name + '.' + propertyValue.ToString();
                }
                else if (propertyValue is bool)
                {
                    // Only true is emitted, as "true". False becomes null and is dropped below.
                    propertyCodeString = ((bool)propertyValue) ? propertyValue.ToString().ToLower() : null;
                }
                else if (propertyValue is System.Type)
                {
                    // Type values render as typeof(Full.Name) or GetType(Full.Name), depending on
                    // the language.
                    string typeOperatorName = (Context.SelectedLanguage == "VisualBasic") ? "GetType(" : "typeof(";
                    propertyCodeString = typeOperatorName + ((System.Type)propertyValue).FullName + ")";
                }
                else
                {
                    propertyCodeString = propertyValue.ToString();
                }

                // Empty strings and listed default values are dropped. Properties marked as
                // constructor arguments become constructor parameters, and the rest are named
                // parameters.
                if (!string.IsNullOrEmpty(propertyCodeString) && !CanBeAvoided(propertyName, propertyCodeString))
                {
                    if (IsConstructorArgument(property))
                    {
                        return new CodeConstructorParameter(propertyName, propertyCodeString, propertyClrTypeName);
                    }
                    return new CodeParameter(propertyName, propertyCodeString, propertyClrTypeName);
                }
            }
            return null;
        }

        public System.CodeDom.CodeAttributeDeclaration GetCustomAttributeDeclaration(CodeAttribute attribute)
        {
            return attribute.GetDeclaration();
        }

        /// <summary>
        /// Looks only at attributes declared directly on the property, not inherited ones.
        /// </summary>
        private bool IsConstructorArgument(PropertyInfo property)
        {
            object[] attributes = property.GetCustomAttributes(typeof(ConstructorArgumentAttribute), false);
            return attributes.Length > 0;
        }

        /// <summary>
        /// True only when the name is listed and the string matches exactly.
        /// </summary>
        private bool CanBeAvoided(string name, string value)
        {
            if (attributePropertiesThatCanBeAvoided.ContainsKey(name) && attributePropertiesThatCanBeAvoided[name] == value)
            {
                return true;
            }
            return false;
        }

        #region Method Return Shapes

        /// <summary>
        /// Every Rows shape becomes a POCO class in the default document's matching namespace.
        /// Scalar and other shapes add nothing. The codeDom argument is not read.
        /// </summary>
        public void AddCodeGenArtifactsForStoredProcedurePocos(IList<DomainMethodReturnShape> returnShapes, CodeDom codeDom)
        {
            foreach (DomainMethodReturnShape returnShape in returnShapes)
            {
                CodeClass classFromShape = GetCodeClassFromShape(returnShape);
                if (classFromShape != null)
                {
                    AddToNamespace(classFromShape);
                }
            }
        }

        /// <summary>
        /// A null shape or an empty name throws. Non-Rows shapes return null. When the shape's
        /// namespace does not exist in the default document, the class goes to the empty namespace
        /// that GetCodeGenModel always creates.
        /// </summary>
        private CodeClass GetCodeClassFromShape(DomainMethodReturnShape shape)
        {
            if (shape == null)
            {
                throw new ArgumentNullException("shape");
            }
            if (string.IsNullOrEmpty(shape.Name))
            {
                throw new ArgumentException("Can't create a CodeClass instance with no Name specified,", "shape");
            }
            if (shape.DomainMethodType != DomainFunctionType.Rows)
            {
                return null;
            }

            var nameSpace = shape.Namespace;
            var ns = GetCodeNamespace(shape.Namespace, this.Context.DefaultDocument);
            if (ns == null)
            {
                nameSpace = string.Empty;
            }
            var codeClass = new CodeClass(this.Context)
            {
                Name = shape.Name,
                Summary = shape.Description,
                Namespace = nameSpace,
                TypeInheritanceModifier = TypeInheritanceModifier.None,
                TypeAccessModifier = TypeAccessModifier.Public
            };  

            // Iterates over a snapshot of the shape's properties.
            foreach (var property in shape.Properties.ToArray())
            {
                AddCodeProperty(property, codeClass);
            }

            return codeClass;
        }

        /// <summary>
        /// Shape properties are always public, read-write and non-inheritable. Their type string is
        /// used as written.
        /// </summary>
        private void AddCodeProperty(Property property, CodeClass codeClass)
        {
            CodeProperty codeProperty = new CodeProperty(Context)
            {
                Name = property.Name,
                FieldName = property.FieldName,
                Summary = property.Description,
                PropertyAccessModifier = MemberAccessModifier.Public,
                PropertyInheritanceModifier = MemberInheritanceModifier.None,
                Type = property.Type,
                HasSetter = true,
                HasGetter = true,
            };

            // Type.GetType resolves only names it can load, such as "System.Int32". For those,
            // nullable properties are turned into Nullable<T> so that generic details are
            // recorded; unresolved names get none.
            Type primitiveType = System.Type.GetType(property.Type);
            if (primitiveType != null && property.Nullable)
            {
                Type theNullableType = GetNullableType(primitiveType);
                SetGenericProperties(codeProperty, theNullableType, property.Nullable);
            }

            codeProperty.UserData.Add(NamespaceName, codeClass.Namespace);
            codeProperty.UserData.Add(ClassName, codeClass.Name);

            codeClass.AddProperty(codeProperty);
        }

        /// <summary>
        /// An already nullable type is returned as is, a value type such as int becomes
        /// Nullable&lt;int&gt;, and a reference type is returned unchanged.
        /// </summary>
        private Type GetNullableType(Type type)
        {
            if (IsNullableType(type))
            {
                return type;
            }
            if (type.IsValueType)
            {
                return typeof(Nullable<>).MakeGenericType(type);
            }
            return type;
        }

        private bool IsNullableType(Type theType)
        {
            return (theType.IsGenericType && theType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)));
        }

        /// <summary>
        /// Returns false when there is no context or code provider, and otherwise defers to the
        /// provider.
        /// </summary>
        public bool IsValidIdentifier(string identifier)
        {
            if (this.Context == null || this.Context.Provider == null)
            {
                return false;
            }
            return this.Context.Provider.IsValidIdentifier(identifier);
        }
        #endregion
        #endregion

        #region FunctionImport parsers
        public static bool IsFunction(CodeFunction function)
        {
            return GetFunctionPropertyValue(function, "IsFunction");
        }

        public static bool IsDeterministic(CodeFunction function)
        {
            return GetFunctionPropertyValue(function, "IsDeterministic");
        }

        /// <summary>
        /// A null function throws. A missing key or a value that does not parse as a boolean gives
        /// false, so a stored true, which converts to "True", reads as true.
        /// </summary>
        private static bool GetFunctionPropertyValue(CodeFunction function, string key)
        {
            if (function == null)
                throw new ArgumentNullException("function");

            if (function.UserData.Contains(key))
            {
                string retrievedValue = Convert.ToString(function.UserData[key]);

                bool parseResult = false;
                if (Boolean.TryParse(retrievedValue, out parseResult))
                {
                    return parseResult;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Only functions built from domain methods store a Backend entry. Its string form is
        /// emitted only if it names a defined Backend member, giving ",
        /// Backend:=Telerik.OpenAccess.Metadata.Backend.X" for Visual Basic or ",
        /// Backend=Backend.X" otherwise, and an empty string in every other case.
        /// </summary>
        public static string GetFunctionBackendToken(CodeFunction function, bool isVbNet)
        {
            if (function == null || !function.UserData.Contains("Backend"))
            {
                return string.Empty;
            }
            string backendStringValue = Convert.ToString(function.UserData["Backend"]);
            if (EnumerationHelper.IsEnumValueDefined(typeof(Backend), backendStringValue))
            {
                if (isVbNet)
                {
                    return ", Backend:=Telerik.OpenAccess.Metadata.Backend." + backendStringValue;
                }
                return ", Backend=Backend." + backendStringValue;
            }
            return string.Empty;
        }
        #endregion
    }
}
