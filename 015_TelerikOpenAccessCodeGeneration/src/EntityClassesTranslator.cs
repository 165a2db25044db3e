/*
 * Turns a metadata container of persistent types, interfaces and typed-result method shapes into a
 * list of code namespaces that hold class, interface and property descriptions for code
 * generation. Translate first fills the shared allCodeNamespaces list with every unique namespace.
 * It then builds each persistent type, interface and return shape and files it under its namespace
 * through GetNamespace, which creates a missing namespace on demand. Classes recurse into their
 * base types and interfaces, and each member becomes a CodeProperty whose modifiers come either
 * from the member or from a matching interface member, and are then adjusted against a same-named
 * property up the base chain. AttributesTranslator and CodeGenerationSettings are read without
 * checks, so both must be set before Translate runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telerik.Data.Dsl;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using MetaMember = Telerik.OpenAccess.Metadata.MetaMember;
using Multiplicity = Telerik.OpenAccess.Metadata.Multiplicity;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// <see cref="IEntityClassesTranslator"/>.
    /// </summary>
    public class EntityClassesTranslator : TranslatorBase, IEntityClassesTranslator
    {
        /// <summary>
        /// Names compared by IsInternalField with an exact, case-sensitive match against a member's
        /// Name.
        /// </summary>
        private readonly List<string> InternalMetaMemberNames = new List<string>() { "<internal>", "<version>", "<class-id>" };
       
        /// <summary>
        /// Result of the current Translate call. DiscoverAllNamespaces replaces it with a new list,
        /// and GetNamespace both searches and appends to it, so GetNamespace must not run before
        /// Translate has set it.
        /// </summary>
        protected List<CodeNamespace> allCodeNamespaces;

        /// <summary>
        /// <see cref="IEntityClassesTranslator.AttributesTranslator"/>.
        /// </summary>
        public IAttributesTranslator AttributesTranslator { get; set; }

        /// <summary>
        /// Read by GetDomainClass, SetCodeGenerationSettingsToCodeClass and both property builders
        /// with no null check.
        /// </summary>
        public CodeGenerationSettings CodeGenerationSettings { get; set; }

       
        /// <summary>
        /// <see cref="IEntityClassesTranslator.Translate"/>.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">Thrown when one or more required arguments are null.</exception>
        public List<CodeNamespace> Translate(MetadataContainer metadataContainer, IEnumerable<DomainMethodReturnShape> returnShapes)
        {           
            // Only metadataContainer is checked; returnShapes is enumerated below, so a null
            // returnShapes fails at that foreach.
            EnsureNotNull(metadataContainer, "metadataContainer");

            // Seeding the namespaces first keeps namespaces that end up holding no types, and
            // gives the list the order GetUniqueNamespaces returns; namespaces met later are
            // appended after them.
            DiscoverAllNamespaces(metadataContainer);

            foreach (var persistentType in metadataContainer.PersistentTypes)
            {
                // Base types and interfaces are also built again inside GetDomainClass and filed
                // there, so the same metadata type can reach a namespace several times as separate
                // CodeClass objects.
                CodeClass codeClass = GetDomainClass(persistentType);
                AddToNamespace(codeClass);
            }            

            foreach (var @interface in metadataContainer.Interfaces)
            {
                CodeInterface codeInterface = GetInterface(@interface);
                AddToNamespace(codeInterface);
            }


            // A shape with an empty name throws ArgumentException and aborts the whole
            // translation; shapes of other kinds come back null and are skipped.
            foreach (var shape in returnShapes)
            {
                CodeClass codeClass = GetReturnShapeClass(shape);
                if (null != codeClass)
                {
                    AddToNamespace(codeClass);
                }
            }

            // The field's own list is returned; a later Translate call assigns a new list, so the
            // one returned here is not changed by it.
            return allCodeNamespaces;            
        }

        /// <summary>
        /// Builds a plain public class for a typed-result shape. Unlike GetDomainClass it applies
        /// no settings, attributes, interfaces or base class, and its properties skip namespace
        /// imports and inheritance adjustment.
        /// </summary>
        protected virtual CodeClass GetReturnShapeClass(DomainMethodReturnShape domainMethodReturnShape)
        {            
            if (domainMethodReturnShape == null)
            {
                throw new ArgumentNullException("shape");
            }

            if (String.IsNullOrEmpty(domainMethodReturnShape.Name))
            {
                throw new ArgumentException("Can't create a CodeClass instance with no Name specified,", "shape");
            }
            // Only typed results produce a class; the null returned for other kinds is what
            // Translate filters out.
            if (domainMethodReturnShape.DomainMethodType != DomainFunctionType.TypedResult)
            {
                return null;
            }

            CodeClass codeClass = new CodeClass()
            {
                Name = domainMethodReturnShape.Name.Trim(),
                Summary = domainMethodReturnShape.Description,
                Namespace = domainMethodReturnShape.Namespace,
                TypeInheritanceModifier = TypeInheritanceModifier.None,
                TypeAccessModifier = TypeAccessModifier.Public
            };

            foreach (var property in domainMethodReturnShape.Properties)
            {
                AddCodeProperty(property, codeClass);
            }

            return codeClass;
        }

        /// <summary>
        /// Builds a persistent type's class, recursing into its base type first so that BaseClass
        /// already holds its properties when this type's members are compared against them in
        /// SetInheritanceModifierIfNeeded. A null, empty or whitespace-only name throws.
        /// </summary>
        protected virtual CodeClass GetDomainClass(MetaPersistentType persistentType)
        {
            EnsureNotNull(persistentType, "persistentType");

            if (string.IsNullOrWhiteSpace(persistentType.Name))
            {
                throw new ArgumentException("Can't create a CodeClass instance with no Name specified,", "modelClass");
            }

            // Modifiers go through the Translate helpers, which fall back to None and Public for
            // any value they do not list.
            CodeClass codeClass = new CodeClass()
            {
                Name = persistentType.Name.Trim(),
                Summary = persistentType.Description,
                Namespace = persistentType.Namespace,
                TypeInheritanceModifier = TranslateTypeInheritanceEnum(persistentType.TypeInheritanceModifier),
                TypeAccessModifier = TranslateTypeAccessEnum(persistentType.TypeAccessModifier)
            };

            // CodeGenerationSettings 
            this.SetCodeGenerationSettingsToCodeClass(codeClass);
            
            // CustomAttributes
            var customAttributes = this.AttributesTranslator.GetCustomAttributes(persistentType);
            // Custom attributes come first, so any serializable attributes added below follow them
            // in Attributes.
            codeClass.Attributes.AddRange(customAttributes);

            // Custom Serializable attributes if ISerializable is specified
            if (this.CodeGenerationSettings.ImplementISerializable)
            {
                var serializableAttributes = this.AttributesTranslator.GetSerializableAttributes(persistentType);
                codeClass.Attributes.AddRange(serializableAttributes);
            }
            
            // Interfaces
            foreach (var metaInterface in persistentType.Interfaces)
            {
                // Each interface is built anew, attached to the class, filed in its own namespace,
                // and its namespace imported so the generated class can name it.
                CodeInterface codeInterface = GetInterface(metaInterface);
                codeClass.AddInterface(codeInterface);

                CodeNamespace codeNamespace = GetNamespace(metaInterface.Namespace);
                codeNamespace.AddInterface(codeInterface);

                var namespaceName = this.GetNamespaceName(persistentType.MetaDataContainer, metaInterface);
                codeClass.ImportNamespaces.AddNamespace(namespaceName);
            }

            // BaseClass
            if (persistentType.BaseType != null)
            {
                // The recursion climbs the whole base chain, and every level is filed in its
                // namespace here.
                codeClass.BaseClass = GetDomainClass(persistentType.BaseType);

                CodeNamespace codeNamespace = GetNamespace(persistentType.BaseType.Namespace);
                codeNamespace.AddClass(codeClass.BaseClass);

                var namespaceName = this.GetNamespaceName(persistentType.MetaDataContainer, persistentType.BaseType);
                codeClass.ImportNamespaces.AddNamespace(namespaceName);
            }

            // Members whose Name contains a dot are skipped; for example "IShape.Area" is left out
            // while "Area" is added.
            foreach (var member in persistentType.Members)
            {
                // OA back does not do djustment child to this parent class
                if (!IsPropertyInheritedFromBaseAbstractClass(member))
                {
                    AddCodeProperty(member, codeClass);
                }
            }

            // Runs after the members have been adjusted: any abstract property forces the class to
            // Abstract, whatever TranslateTypeInheritanceEnum gave, and nothing here turns it
            // back.
            if (IsCodeClassAbstract(codeClass))
            {
                codeClass.TypeInheritanceModifier = TypeInheritanceModifier.Abstract;
            }
            
            return codeClass;
        }

        /// <summary>
        /// Builds an interface and, recursively, every interface it extends, filing each base
        /// interface in its namespace and importing that namespace.
        /// </summary>
        protected virtual CodeInterface GetInterface(MetaInterface metaInterface)
        {
            EnsureNotNull(metaInterface, "interface");
            
            CodeInterface codeInterface = new CodeInterface()
            {
                Name = metaInterface.Name.Trim(),
                Summary = metaInterface.Description,
                Namespace = metaInterface.Namespace,
                TypeAccessModifier = TranslateTypeAccessEnum(metaInterface.TypeAccessModifier)
            };

            // Interfaces
            foreach (var @interface in metaInterface.Interfaces)
            {
                CodeInterface codeInterf = GetInterface(@interface);
                codeInterface.AddInterface(codeInterf);

                CodeNamespace codeNamespace = GetNamespace(@interface.Namespace);
                codeNamespace.AddInterface(codeInterf);

                var namespaceName = this.GetNamespaceName(metaInterface.MetaDataContainer, @interface);
                codeInterface.ImportNamespaces.AddNamespace(namespaceName);
            }

            
            // Dotted member names are skipped as in GetDomainClass. For the rest,
            // SetInheritanceModifierIfNeeded does nothing when the target reports IsInterface.
            foreach (var member in metaInterface.Members)
            {
                // OA back does not do djustment child to this parent class
                if (!IsPropertyInheritedFromBaseAbstractClass(member))
                {
                    AddCodeProperty(member, codeInterface);
                }
            }

            return codeInterface;
        }

        /// <summary>
        /// Primitive members are tried before navigation members; any other MetaMember subtype
        /// throws NotSupportedException and aborts Translate.
        /// </summary>
        protected virtual CodeProperty GetProperty(MetaMember metaMember)
        {
            var primitiveProperty = metaMember as MetaPrimitiveMember;
            if (null != primitiveProperty)
            {
                return GetPrimitiveProperty(primitiveProperty);
            }

            var navigationProperty = metaMember as MetaNavigationMember;
            if (null != navigationProperty)
            {
                return GetNavigationProperty(navigationProperty);
            }

            throw new NotSupportedException("Unsupported property type");
        }

        protected virtual CodeProperty GetPrimitiveProperty(MetaPrimitiveMember metaPrimitiveProperty)
        {
            var codeProperty = GetCodePropertyFromMetaMember(metaPrimitiveProperty);
            // Data annotations are left off primitive members whose parent is an interface even
            // when the setting is on; navigation members have no such exclusion.
            if (this.CodeGenerationSettings.GenerateDataAnnotationAttributes && !(metaPrimitiveProperty.GetParent() is MetaInterface))
            {
                this.AttributesTranslator.SetDataAnnotationAttributes(metaPrimitiveProperty, codeProperty);
            }

            return codeProperty;
        }

        protected virtual CodeProperty GetNavigationProperty(MetaNavigationMember metaNavigationProperty)
        {
            var codeProperty = this.GetCodePropertyFromMetaMember(metaNavigationProperty);
            if (this.CodeGenerationSettings.GenerateDataAnnotationAttributes)
            {
                this.AttributesTranslator.SetDataAnnotationAttributes(metaNavigationProperty, codeProperty);
            }
            
            // Set after building; GetCodePropertyFromMetaMember has already set IsIEnumerable and
            // dropped the setter for many-valued navigation members.
            codeProperty.IsNavigationProperty = true;

            return codeProperty;
        }

        /// <summary>
        /// Return-shape properties are always public, non-inheritable and read-write, and Type is
        /// copied as the raw type string.
        /// </summary>
        protected virtual CodeProperty GetReturnShapeProperty(Telerik.Data.Dsl.Property domainMethodReturnShapeProperty)
        {
            CodeProperty codeProperty = new CodeProperty()
            {
                Name = domainMethodReturnShapeProperty.Name,
                FieldName = domainMethodReturnShapeProperty.FieldName,
                Summary = domainMethodReturnShapeProperty.Description,
                PropertyAccessModifier = MemberAccessModifier.Public,
                PropertyInheritanceModifier = MemberInheritanceModifier.None,
                Type = domainMethodReturnShapeProperty.Type,
                HasSetter = true,
                HasGetter = true
            };

            // Type.GetType returns null for a name it cannot resolve, such as a non-qualified type
            // from another assembly; the nullable handling below is then skipped and only the type
            // string remains.
            Type propertyType = Type.GetType(domainMethodReturnShapeProperty.Type);

            // Nullable
            if (propertyType != null && domainMethodReturnShapeProperty.Nullable)
            {
                // Only resolved, nullable properties reach this point, so the flag passed to
                // SetGenericProperties is always true here.
                Type nullableType = GetNullableType(propertyType);
                this.SetGenericProperties(codeProperty, nullableType, domainMethodReturnShapeProperty.Nullable);
            }
            
            return codeProperty;
        }

        /// <summary>
        /// Returns the namespace whose Name equals the argument, or creates and appends one.
        /// Calling it twice with "Model" yields the same object and a single list entry.
        /// </summary>
        protected virtual CodeNamespace GetNamespace(string namespaceName)
        {
            CodeNamespace codeNamespace = allCodeNamespaces.FirstOrDefault(n => n.Name == namespaceName);
            if (null == codeNamespace)
            {
                codeNamespace = new CodeNamespace() { Name = namespaceName.Trim() };
                allCodeNamespaces.Add(codeNamespace);
            }
            return codeNamespace;
        }

        private void DiscoverAllNamespaces(MetadataContainer metadataContainer)
        {
            // A new list per call drops what an earlier Translate stored in the field.
            allCodeNamespaces = new List<CodeNamespace>();
            MetadataWorker metaWorker = MetadataWorker.With(metadataContainer);
            IList<string> uniqueNamespaces = metaWorker.GetUniqueNamespaces();
            foreach (string uniqueNamespace in uniqueNamespaces)
            {
                GetNamespace(uniqueNamespace);
            }
        }

        private void AddToNamespace(CodeInterface @interface)
        {
            // Filed by the interface's own Namespace, which is created if not yet present.
            CodeNamespace codeNamespace = GetNamespace(@interface.Namespace);
            codeNamespace.AddInterface(@interface);
        }

        private void AddToNamespace(CodeClass @class)
        {
            // Filed by the class's own Namespace, which is created if not yet present.
            CodeNamespace codeNamespace = GetNamespace(@class.Namespace);
            codeNamespace.AddClass(@class);
        }

        /// <summary>
        /// Each flag only switches a feature on. The two ignore-side values are copied only when
        /// ISerializable is requested; otherwise the class keeps its own defaults for them.
        /// </summary>
        protected internal void SetCodeGenerationSettingsToCodeClass(CodeClass codeClass)
        {
            if (this.CodeGenerationSettings.ImplementIDataErrorInfo)
            {
                this.SetImplementIDataErrorInfo(codeClass);
            }

            if (this.CodeGenerationSettings.ImplementINotifyPropertyChanging)
            {
                this.SetImplementINotifyPropertyChanging(codeClass);
            }

            // forces the class to derive INotifyPropertyChanged - this is useful 
            // even if we are not generating a POCO, but we are deriving the classes.
            if (this.CodeGenerationSettings.ImplementINotifyPropertyChanged)
            {
                SetImplementINotifyPropertyChanged(codeClass);
            }

            if (this.CodeGenerationSettings.ImplementISerializable)
            {
                SetImplementISerializable(codeClass);
                SetIgnoreReferenceSide(codeClass, this.CodeGenerationSettings.IgnoreReferenceSide);
                SetIgnoreCollectionSide(codeClass, this.CodeGenerationSettings.IgnoreCollectionSide);
            }
        }

        /// <summary>
        /// Sets the ImplementIDataErrorInfo value of the <see cref="CodeClass"/>.
        /// </summary>
        /// <param name="codeClass">A value of <see cref="CodeClass"/> type.</param>
        protected internal void SetImplementIDataErrorInfo(CodeClass codeClass)
        {
            codeClass.ImplementIDataErrorInfo = true;
        }

        /// <summary>
        /// Sets the ImplementINotifyPropertyChanged value of the <see cref="CodeClass"/>.
        /// </summary>
        /// <param name="codeClass">A value of <see cref="CodeClass"/> type.</param>
        protected internal void SetImplementINotifyPropertyChanged(CodeClass codeClass)
        {
            codeClass.ImplementINotifyPropertyChanged = true;
        }

        /// <summary>
        /// Sets the ImplementISerializable value of the <see cref="CodeClass"/>.
        /// </summary>
        protected internal void SetImplementISerializable(CodeClass codeClass)
        {
            codeClass.ImplementISerializable = true;
        }

        protected void SetIgnoreReferenceSide(CodeClass codeClass, bool shouldIgnoreRefereceSide)
        {
            // Copies the value as given, so it can clear the flag as well as set it.
            codeClass.IgnoreReferenceSide = shouldIgnoreRefereceSide;
        }

        protected void SetIgnoreCollectionSide(CodeClass codeClass, bool shouldIngoreCollectionSide)
        {
            // Copies the value as given, so it can clear the flag as well as set it.
            codeClass.IgnoreCollectionsSide = shouldIngoreCollectionSide;
        }

        private static bool IsIEnumerable(Multiplicity multiplicity)
        {
            // Only Many counts as a collection; any other multiplicity gives false.
            if (multiplicity == Multiplicity.Many)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the ImplementINotifyPropertyChanging value of the <see cref="CodeClass"/>.
        /// </summary>
        /// <param name="codeClass">A value of <see cref="CodeClass"/> type.</param>
        protected internal void SetImplementINotifyPropertyChanging(CodeClass codeClass)
        {
            codeClass.ImplementINotifyPropertyChanging = true;
        }

        /// <summary>
        /// Looks up an interface named by MemberDefinitionType in the declaring type's container
        /// and returns its member whose property name matches. Only the text after the last dot is
        /// compared, so "IShape.Area" looks for "Area". The out parameter is set whenever the
        /// interface is found, even if no member matches and null is returned.
        /// </summary>
        private MetaMember GetInterfaceMetaMember(MetaMember metaProperty, out MetaInterface interfaceOfProperty)
        {
            interfaceOfProperty = null;
            // With no declaring type or container there is no lookup; both the result and the out
            // parameter stay null.
            if (metaProperty.DeclaringType != null && metaProperty.DeclaringType.MetaDataContainer != null)
            {
                interfaceOfProperty = MetadataWorker.FindMetaInterfaceByName(metaProperty.DeclaringType.MetaDataContainer, metaProperty.MemberDefinitionType);
                if (interfaceOfProperty != null)
                {
                    string interFacePropertyName = metaProperty.PropertyName;
                    if (metaProperty.PropertyName.Contains("."))
                    {
                        interFacePropertyName = interFacePropertyName.Split('.').Last();
                    }
                    var member = interfaceOfProperty.Members.FirstOrDefault(m => m.PropertyName == interFacePropertyName);
                    if (member != null)
                    {
                        return member;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Access, inheritance, type and accessors come from the matching interface member when
        /// there is one, otherwise from the member itself. Names, summary, field protection and
        /// custom attributes always come from the member itself.
        /// </summary>
        private CodeProperty GetCodePropertyFromMetaMember(MetaMember metaProperty)
        {
            MetaInterface interfaceOfProperty = null;
            var interfaceMetaMember = GetInterfaceMetaMember(metaProperty, out interfaceOfProperty);
            bool isDeclaredInInterface = !(interfaceMetaMember == null);
            if (!isDeclaredInInterface)
            {
                interfaceMetaMember = metaProperty;
            }

            // Read drops the setter and Write drops the getter; any other access kind keeps both.
            bool hasSetter = interfaceMetaMember.DataAccessKind != DataAccessKind.Read;
            bool hasGetter = interfaceMetaMember.DataAccessKind != DataAccessKind.Write;
            // The backing field is marked protected when the declaring type uses
            // TablePerClassHierarchy.
            bool isFieldProtected = this.IsFieldProtected(metaProperty);
            CodeProperty codeProperty = new CodeProperty()
            {
                Name = metaProperty.PropertyName,
                FieldName = metaProperty.Name,
                Summary = metaProperty.Description,
                IsFieldProtected = isFieldProtected,
                PropertyAccessModifier = TranslateMemberAccessEnum(interfaceMetaMember.MemberAccessModifier),
                PropertyInheritanceModifier = TranslateMemberInheritanceEnum(interfaceMetaMember.MemberInheritanceModifier),
                Type = interfaceMetaMember.MemberType.Name,
                IsImmutableType = IsImmutableType(interfaceMetaMember.MemberType),
                HasSetter = hasSetter,
                HasGetter = hasGetter,
                IsDeclaredInInterface = isDeclaredInInterface,
            };

            // Set whenever the interface was found, so DeclaredInInterface can be filled while
            // IsDeclaredInInterface is false because no member matched.
            if (interfaceOfProperty != null)
            {
                codeProperty.DeclaredInInterface = interfaceOfProperty.Name;
            }

            var attributes = this.AttributesTranslator.GetCustomAttributes(metaProperty);
            codeProperty.Attributes.AddRange(attributes);

            // Only primitive member types get generic and nullable details and a ClrType; other
            // member types leave ClrType unset.
            var metaPrimitiveType = interfaceMetaMember.MemberType as MetaPrimitiveType;
            if (null != metaPrimitiveType)
            {
                this.SetGenericProperties(codeProperty, metaPrimitiveType.ClrType, metaPrimitiveType.IsNullable);
                
                codeProperty.ClrType = metaPrimitiveType.ClrType;
            }

            // Multiplicity is read from the member itself, not the interface member. A Many
            // navigation member loses its setter whatever its access kind, so the collection is
            // reachable only through the getter.
            var metaNavigationProperty = metaProperty as MetaNavigationMember;
            if (metaNavigationProperty != null)
            {
                codeProperty.IsIEnumerable = IsIEnumerable(metaNavigationProperty.Multiplicity);
                if (codeProperty.IsIEnumerable)
                {
                    codeProperty.HasSetter = false;
                }

            }

            return codeProperty;
        }

        /// <summary>
        /// True for value types and string, false for non-primitive meta types or a null ClrType;
        /// int gives true, byte[] gives false.
        /// </summary>
        private bool IsImmutableType(MetaType metaType)
        {
            var primitiveType = metaType as MetaPrimitiveType;
            return primitiveType != null && primitiveType.ClrType != null && (primitiveType.ClrType.IsValueType || primitiveType.ClrType == typeof(string));
        }

        /// <summary>
        /// Must run after all members are added, since it only scans the properties already on the
        /// class.
        /// </summary>
        private bool IsCodeClassAbstract(CodeClass codeClass)
        {
            // a class should be 'Abstract' if one of its properties is declared Abstract
            if (codeClass.Properties.Any(p => p.IsAbstract))
            {
                return true;
            }

            return false;
        }

        private TypeInheritanceModifier TranslateTypeInheritanceEnum(Telerik.OpenAccess.Metadata.TypeInheritanceModifier typeInheritanceModifier)
        {
            // Only Abstract and Final carry over; every other value becomes None.
            switch (typeInheritanceModifier)
            {
                case Telerik.OpenAccess.Metadata.TypeInheritanceModifier.Abstract:
                    return TypeInheritanceModifier.Abstract;
                case Telerik.OpenAccess.Metadata.TypeInheritanceModifier.Final:
                    return TypeInheritanceModifier.Final;
                default:
                    return TypeInheritanceModifier.None;
            }
        }

        private TypeAccessModifier TranslateTypeAccessEnum(Telerik.OpenAccess.Metadata.TypeAccessModifier typeAccessModifier)
        {
            // Only Assembly carries over; every other value becomes Public.
            switch (typeAccessModifier)
            {
                case Telerik.OpenAccess.Metadata.TypeAccessModifier.Assembly:
                    return TypeAccessModifier.Assembly;
                default:
                    return TypeAccessModifier.Public;
            }
        }

        /// <summary>
        /// True exactly when Name contains a dot, and false for null or empty names; "IShape.Area"
        /// gives true, "Area" gives false. Name is checked here, while GetInterfaceMetaMember
        /// splits PropertyName.
        /// </summary>
        private bool IsPropertyInheritedFromBaseAbstractClass(MetaMember metaMember)
        {
            EnsureNotNull(metaMember, "metaMember");

            string propertyName = metaMember.Name;
            if (string.IsNullOrEmpty(propertyName))
            {
                return false;
            }

            int dotIndex = propertyName.IndexOf('.');
            if (dotIndex == -1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Imports the member type's namespace, builds the property, adjusts its inheritance
        /// modifier against base classes, copies the property's own imports to the owner, and only
        /// then adds it. The adjustment needs the base classes' properties already in place.
        /// </summary>
        private void AddCodeProperty(MetaMember metaProperty, CodeInterface codeInterface)
        {
            EnsureNotNull(metaProperty, "metaMember");
            EnsureNotNull(codeInterface, "codeInterface");
            
            var useNamespace = this.GetNamespaceName(metaProperty.MemberType);
            codeInterface.ImportNamespaces.AddNamespace(useNamespace);
            
            var codeProperty = this.GetProperty(metaProperty);
            codeProperty.DefinedIn = codeInterface;

            this.SetInheritanceModifierIfNeeded(codeProperty, codeInterface);

            foreach (string import in codeProperty.ImportNamespaces)
            {
                codeInterface.ImportNamespaces.AddNamespace(import);
            }
            codeInterface.AddProperty(codeProperty);
        }

        /// <summary>
        /// Applies only to classes. With no same-named base property the modifier is left as it
        /// was; a base property that is neither abstract, virtual nor final also leaves it
        /// unchanged.
        /// </summary>
        private void SetInheritanceModifierIfNeeded(CodeProperty codeProperty, CodeInterface codeInterface)
        {
            if (!codeInterface.IsInterface)
            {
                var codeClass = codeInterface as CodeClass;
                CodeProperty baseProperty = this.GetBaseProperty(codeProperty, codeClass);

                if (baseProperty != null)
                {
                    if (baseProperty.IsAbstract || baseProperty.IsVirtual)
                    {
                        HandleBaseVirtualOrAbstractProperty(codeProperty, codeClass, baseProperty);
                    }
                    else if (baseProperty.IsFinal)
                    {
                        HandleBaseFinalProperty(codeProperty);
                    }
                }
            }
        }

        /// <summary>
        /// None becomes Override and Abstract becomes OverrideAbstract. Final becomes New, after
        /// warning comments are added when the base property is abstract; any other value is left
        /// unchanged.
        /// </summary>
        private static void HandleBaseVirtualOrAbstractProperty(CodeProperty codeProperty, CodeClass @class, CodeProperty baseProperty)
        {
            if (codeProperty.PropertyInheritanceModifier == MemberInheritanceModifier.None)
            {
                codeProperty.PropertyInheritanceModifier = MemberInheritanceModifier.Override;
            }
            else if (codeProperty.PropertyInheritanceModifier == MemberInheritanceModifier.Final)
            {
                if (baseProperty.IsAbstract)
                {
                    HandleBaseAbstractPropertyAsFinal(codeProperty, @class);
                }

                codeProperty.PropertyInheritanceModifier = MemberInheritanceModifier.New;
            }
            else if (codeProperty.PropertyInheritanceModifier == MemberInheritanceModifier.Abstract)
            {
                codeProperty.PropertyInheritanceModifier = MemberInheritanceModifier.OverrideAbstract;
            }
        }

        /// <summary>
        /// Both warning comments are attached to the property rather than thrown. BaseClass is
        /// non-null here because the base property was found through it.
        /// </summary>
        private static void HandleBaseAbstractPropertyAsFinal(CodeProperty codeProperty, CodeClass @class)
        {
            string commentMessage = @class.Name + "." + codeProperty.Name + " property is defined as an abstract in the base '" + @class.BaseClass.Name +
                        "' class and it cannot be overridden by a Final one";
            CodeComment codeComment = new CodeComment(commentMessage);
            string commentMessage2 = "Please set a valid inheritance modifier of the " + @class.Name + "." + codeProperty.Name + " property or change the abstract inheritance modifier in the base class";
            CodeComment codeComment2 = new CodeComment(commentMessage2);

            codeProperty.Comments.Add(codeComment);
            codeProperty.Comments.Add(codeComment2);
        }

        /// <summary>
        /// Against a final base property, None becomes NewVirtual, Final becomes New and Abstract
        /// becomes NewAbstract.
        /// </summary>
        private static void HandleBaseFinalProperty(CodeProperty codeProperty)
        {
            if (codeProperty.PropertyInheritanceModifier == MemberInheritanceModifier.None)
            {
                codeProperty.PropertyInheritanceModifier = MemberInheritanceModifier.NewVirtual;
            }
            else if (codeProperty.PropertyInheritanceModifier == MemberInheritanceModifier.Final)
            {
                codeProperty.PropertyInheritanceModifier = MemberInheritanceModifier.New;
            }
            else if (codeProperty.PropertyInheritanceModifier == MemberInheritanceModifier.Abstract)
            {
                codeProperty.PropertyInheritanceModifier = MemberInheritanceModifier.NewAbstract;
            }
        }

        /// <summary>
        /// Walks upward and the nearest ancestor wins, comparing names exactly. For C deriving from
        /// B deriving from A, where both A and B define "Price", B's property is returned.
        /// </summary>
        private CodeProperty GetBaseProperty(CodeProperty codeProperty, CodeClass definedInClass)
        {
            for (CodeClass baseClass = definedInClass.BaseClass; baseClass != null; baseClass = baseClass.BaseClass)
            {
                var baseProperty = baseClass.Properties.FirstOrDefault(p => p.Name == codeProperty.Name);
                if (baseProperty != null)
                {
                    return baseProperty;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Return-shape properties skip namespace imports and inheritance adjustment, and are added
        /// in the order the shape lists them.
        /// </summary>
        private void AddCodeProperty(Telerik.Data.Dsl.Property property, CodeClass codeClass)
        {
            EnsureNotNull(property, "property");
            EnsureNotNull(codeClass, "codeClass");

            CodeProperty codeProperty = this.GetReturnShapeProperty(property);
            
            codeProperty.DefinedIn = codeClass;
            codeClass.AddProperty(codeProperty);
        }       

        private bool IsFieldProtected(MetaMember metaMember)
        {
            // A null member or declaring type gives false.
            if (metaMember == null || metaMember.DeclaringType == null)
            {
                return false;
            }

            var isProtected = metaMember.DeclaringType.InheritanceStrategy == InheritanceStrategy.TablePerClassHierarchy;
            return isProtected;
        }

        private static MemberInheritanceModifier TranslateMemberInheritanceEnum(Telerik.OpenAccess.Metadata.MemberInheritanceModifier inheritanceModifier)
        {
            // Only Abstract and Final carry over; every other value becomes None, which later lets
            // SetInheritanceModifierIfNeeded turn it into Override or NewVirtual.
            switch (inheritanceModifier)
            {
                case Telerik.OpenAccess.Metadata.MemberInheritanceModifier.Abstract:
                    return MemberInheritanceModifier.Abstract;
                case Telerik.OpenAccess.Metadata.MemberInheritanceModifier.Final:
                    return MemberInheritanceModifier.Final;
                default:
                    return MemberInheritanceModifier.None;
            }
        }

        private static MemberAccessModifier TranslateMemberAccessEnum(Telerik.OpenAccess.Metadata.MemberAccessModifier accessModifier)
        {
            // Protected maps to Family and ProtectedInternal to FamilyOrAssembly; any value not
            // listed becomes Public.
            switch (accessModifier)
            {
                case Telerik.OpenAccess.Metadata.MemberAccessModifier.Assembly:
                    return MemberAccessModifier.Assembly;
                case Telerik.OpenAccess.Metadata.MemberAccessModifier.Private:
                    return MemberAccessModifier.Private;
                case Telerik.OpenAccess.Metadata.MemberAccessModifier.Protected:
                    return MemberAccessModifier.Family;
                case Telerik.OpenAccess.Metadata.MemberAccessModifier.ProtectedInternal:
                    return MemberAccessModifier.FamilyOrAssembly;
                default:
                    return MemberAccessModifier.Public;
            }
        }

        private bool IsInternalField(MetaMember metaMember)
        {
            var isInternalName = this.InternalMetaMemberNames.Contains(metaMember.Name);
            return isInternalName;
        }
    }
}
