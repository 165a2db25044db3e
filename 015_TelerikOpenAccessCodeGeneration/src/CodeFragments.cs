using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.CodeDom;
using System.CodeDom.Compiler;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Holds the classes and interfaces of one generated namespace plus its using list, and emits
    /// them in list order as a single compile unit.
    /// </summary>
    public class CodeNamespace : CodeDecoratedElement
    {
        #region Data members
        private List<CodeClass> classes;
        private List<CodeInterface> implementedInterfaces;
        private CodeFileUsingBlock importNamespaces;
        /// <summary>
        /// Decides duplicates in AddClass; RemoveClass does not use it and relies on the list's
        /// default equality.
        /// </summary>
        private NameComparer<CodeClass> comparer;
        protected NameComparer<CodeInterface> interfaceComparer;
        private CodeDom container;

        internal CodeNamespace(CodeDom container, LanguageContext context)
            : base(context)
        {
            classes = new List<CodeClass>();
            implementedInterfaces = new List<CodeInterface>();
            // Starts with no imports; InitializeNamespace adds the defaults right after
            // construction.
            importNamespaces = new CodeFileUsingBlock(this.context, new string[0]);
            comparer = new NameComparer<CodeClass>();
            interfaceComparer = new NameComparer<CodeInterface>();
            this.container = container;
            
            // A virtual call from the constructor, so an override in a derived class runs before
            // that class's own constructor body and can change the default imports.
            InitializeNamespace();
        }

        public CodeNamespace()
            : this(null, null)
        {
        }
        #endregion
        #region helpers

        protected virtual void InitializeNamespace()
        {
            // Every namespace added here becomes a using directive on the emitted namespace, ahead
            // of its types.
            importNamespaces.AddNamespace("System");
            importNamespaces.AddNamespace("System.Collections.Generic");
            importNamespaces.AddNamespace("System.Text");
        }

        public CodeFileUsingBlock ImportNamespaces
        {
            get { return importNamespaces; }
            set { importNamespaces = value; }
        }

        public CodeDom Container
        {
            get { return container; }
        }
        #endregion
        #region classes

        public List<CodeClass> Classes
        {
            get { return classes; }
            // Replacing the list also drops any duplicate check done so far, since AddClass only
            // checks the list present at call time.
            set { classes = value; }
        }

        /// <summary>
        /// Only builds the class with this namespace's context; it is not added until AddClass is
        /// called.
        /// </summary>
        public CodeClass CreateClass(String name)
        {
            return new CodeClass(context) { Name = name };
        }

        /// <summary>
        /// Returns false and leaves the list unchanged when the comparer finds a match already
        /// present; otherwise appends at the end, which fixes the class's position in the output.
        /// </summary>
        public bool AddClass(CodeClass codeClass)
        {
            if (classes.Contains(codeClass, comparer))
            {
                return false;
            }

            classes.Add(codeClass);

            return true;
        }

        public void RemoveClass(CodeClass codeClass)
        {
            classes.Remove(codeClass);
        }

        #endregion
        #region interfaces

        public List<CodeInterface> Interfaces
        {
            get { return implementedInterfaces; }
            set { implementedInterfaces = value; }
        }

        public CodeInterface CreateInterface(String name)
        {
            return new CodeInterface(context) { Name = name };
        }

        /// <summary>
        /// Same rule as AddClass: a match under interfaceComparer is refused with false, otherwise
        /// the interface is appended.
        /// </summary>
        public bool AddInterface(CodeInterface codeInterface)
        {
            if (implementedInterfaces.Contains(codeInterface, interfaceComparer))
            {
                return false;
            }

            implementedInterfaces.Add(codeInterface);
            return true;
        }

        public void RemoveInterface(CodeInterface codeInterface)
        {
            implementedInterfaces.Remove(codeInterface);
        }

        #endregion
        #region Interface Members

        /// <summary>
        /// Builds the unit in a fixed order: imports, namespace comments, then each class, then all
        /// interfaces. A class flagged DoubleDerived is followed at once by its BaseClass, so the
        /// base appears as a separate type right after it.
        /// </summary>
        internal CodeCompileUnit GetStatement()
        {
            CodeCompileUnit cu = new CodeCompileUnit();

            System.CodeDom.CodeNamespace m = new System.CodeDom.CodeNamespace(Name);

            cu.Namespaces.Add(m);

            List<CodeNamespaceImport> arrUsings = importNamespaces.GetDeclaration();
            foreach (CodeNamespaceImport strNamespaces in arrUsings)
            {
                m.Imports.Add(strNamespaces);
            }

            foreach (CodeComment comment in Comments)
            {
                m.Comments.Add(comment.GetStatement());
            }

            foreach (CodeClass c in classes)
            {
                m.Types.Add(c.GetStatement());
                if (c.DoubleDerived)
                {
                    m.Types.Add(c.BaseClass.GetStatement());
                }
            }

            foreach (CodeInterface c in implementedInterfaces)
            {
                m.Types.Add(c.GetStatement());
            }

            return cu;
        }

        /// <summary>
        /// Both overloads rebuild the compile unit on each call, so later edits to classes or
        /// imports show up in the next output.
        /// </summary>
        public override void GetFullSignature(StringWriter writer)
        {
            context.GenerateCodeFromCompileUnit(this.GetStatement(), writer);
        }

        public override void GetFullSignature()
        {
            context.GenerateCodeFromCompileUnit(this.GetStatement());
        }

        #endregion
    }

    /// <summary>
    /// Describes one property whose getter and setter read and write a field named by FieldName on
    /// this.
    /// </summary>
    public class CodeProperty : CodeTypeElement
    {
        #region .Ctors

        internal CodeProperty(LanguageContext context)
            : base(context)
        {
        }
        public CodeProperty()
            : this(null)
        {
        }

        #endregion
        #region Public

        public String FieldName { get; set; }

        public String ResolvedTypeString
        {
            get { return context.ResolvedTypeString(Type); }
        }

        public String DefaultValue { get; set; }

        internal MemberAttributes GetterAccessModifier { get; set; }
        public bool HasGetter { get; set; }

        internal MemberAttributes SetterAccessModifier { get; set; }
        public bool HasSetter { get; set; }

        public MemberAccessModifier PropertyAccessModifier { get; set; }
        public MemberInheritanceModifier PropertyInheritanceModifier { get; set; }

        public bool IsImmutableType { get; set; }

        public bool IsFieldProtected { get; set; }   

        #endregion
        #region generate

        /// <summary>
        /// Applies modifiers first, then copies comments and attributes; accessor bodies are added
        /// only for the flags that are set, so with both flags false the property has no accessors.
        /// </summary>
        internal CodeTypeMember GetStatement()
        {
            CodeMemberProperty p = new CodeMemberProperty();
            p.Name = Name;
            p.Type = new CodeTypeReference(Type);

            SetPropertyModifiers(p);

            foreach (CodeComment comment in Comments)
            {
                p.Comments.Add(comment.GetStatement());
            }

            foreach (CodeAttribute attr in Attributes)
            {
                p.CustomAttributes.Add(attr.GetDeclaration());
            }

            if (HasGetter)
            {
                p.HasGet = true;
                // The getter returns this.FieldName, so FieldName must name a field in the
                // generated class.
                p.GetStatements.Add(new CodeMethodReturnStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), FieldName)));
            }

            if (HasSetter)
            {
                p.HasSet = true;
                // The setter stores the incoming value into the same field the getter reads.
                p.SetStatements.Add(new CodeAssignStatement()
                {
                    Left = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), FieldName),
                    Right = new CodePropertySetValueReferenceExpression()
                });
            }

            return p;
        }

        internal CodeTypeMember GetVirtualStatement()
        {
            CodeTypeMember p = GetStatement();
            // Clearing ScopeMask removes the Final bit and any other scope value, so the member is
            // emitted virtual. Any inheritance setting chosen on the property is replaced by the
            // virtual default scope.
            p.Attributes = p.Attributes & ~MemberAttributes.ScopeMask;
            return p;
        }

        /// <summary>
        /// Leaves the property with exactly one access value and one scope value, chosen by
        /// PropertyAccessModifier and PropertyInheritanceModifier.
        /// </summary>
        private void SetPropertyModifiers(CodeMemberProperty property)
        {
            //Reset final modifier
            property.Attributes = (property.Attributes & ~MemberAttributes.ScopeMask) ^ MemberAttributes.Final;
            //Clear the current access modifier

            switch (PropertyAccessModifier)
            {
                // Each case clears the whole access mask before OR-ing in the new value, so
                // exactly one access value remains.
                case MemberAccessModifier.Assembly:
                    property.Attributes = (property.Attributes & ~MemberAttributes.AccessMask) | MemberAttributes.Assembly;
                    break;
                case MemberAccessModifier.Private:
                    property.Attributes = (property.Attributes & ~MemberAttributes.AccessMask) | MemberAttributes.Private;
                    break;
                case MemberAccessModifier.Family:
                    property.Attributes = (property.Attributes & ~MemberAttributes.AccessMask) | MemberAttributes.Family;
                    break;
                case MemberAccessModifier.FamilyOrAssembly:
                    property.Attributes = (property.Attributes & ~MemberAttributes.AccessMask) | MemberAttributes.FamilyOrAssembly;
                    break;
                // Any value without its own case is treated as Public.
                default:
                case MemberAccessModifier.Public:
                    property.Attributes = (property.Attributes & ~MemberAttributes.AccessMask) | MemberAttributes.Public;
                    break;
            }

            switch (PropertyInheritanceModifier)
            {
                case MemberInheritanceModifier.Abstract:
                    // The test needs both Private bits: Private is 0x5000 and passes, while Public
                    // (0x6000) gives 0x6000 & 0x5000 = 0x4000 and goes on to set Abstract.
                    if ((property.Attributes & MemberAttributes.Private) == MemberAttributes.Private)
                    {
                        throw new InvalidOperationException("Having both Abstract and Private modifiers set to a property will result in compilation error.");
                    }
                    else
                    {
                        property.Attributes = (property.Attributes & ~MemberAttributes.ScopeMask) | MemberAttributes.Abstract;
                    }
                    break;
                case MemberInheritanceModifier.Final:
                    property.Attributes = (property.Attributes & ~MemberAttributes.ScopeMask) | MemberAttributes.Final;
                    break;
                case MemberInheritanceModifier.Static:
                    property.Attributes = (property.Attributes & ~MemberAttributes.ScopeMask) | MemberAttributes.Static;
                    break;
                // Values such as Override and New also take this path. The scope is already Final
                // from the reset above, and Final (2) & Static (3) = 2, not 3, so the scope is
                // cleared and set to Final again.
                default:
                case MemberInheritanceModifier.None:
                    if ((property.Attributes & MemberAttributes.Static) != MemberAttributes.Static)
                    {
                        property.Attributes = (property.Attributes & ~MemberAttributes.ScopeMask) ^ MemberAttributes.Final;
                    }
                    break;
            }

        }
        #endregion
        #region Interface Members

        #region Generate from types

        public override void GetFullSignature(StringWriter writer)
        {
            context.GenerateCodeFromMember(this.GetStatement(), writer);
        }

        public override void GetFullSignature()
        {
            context.GenerateCodeFromMember(this.GetStatement());
        }
        #endregion

        #endregion

        /// <summary>
        /// Reads only the enum; the attributes actually emitted come from SetPropertyModifiers, or
        /// from GetVirtualStatement.
        /// </summary>
        public bool IsVirtual
        {
            get { return PropertyInheritanceModifier == MemberInheritanceModifier.None || PropertyInheritanceModifier == MemberInheritanceModifier.Override || PropertyInheritanceModifier == MemberInheritanceModifier.NewVirtual; }
        }

        public bool IsAbstract
        {
            get { return PropertyInheritanceModifier == MemberInheritanceModifier.Abstract || PropertyInheritanceModifier == MemberInheritanceModifier.OverrideAbstract || PropertyInheritanceModifier == MemberInheritanceModifier.NewAbstract; }
        }

        public bool IsFinal
        {
            get { return PropertyInheritanceModifier == MemberInheritanceModifier.Final || PropertyInheritanceModifier == MemberInheritanceModifier.New; }
        }

        public bool IsPrivate
        {
            get { return this.PropertyAccessModifier == MemberAccessModifier.Private; }
        }

        public bool IsExplicitInterfaceMember
        {
            // A dotted name such as "IFoo.Bar" counts as an explicit interface member, while "Bar"
            // does not.
            get { return this.Name.Contains("."); }
        }

        public bool IsNavigationProperty { get; set; }

        public string DeclaredInInterface { get; set; }

        public bool IsDeclaredInInterface { get; set; }

        public CodeInterface DefinedIn { get; set; }

    }

    /// <summary>
    /// A class carrying the settings that describe the data context to generate, with domain
    /// methods, endpoints and configuration kept as plain properties.
    /// </summary>
    public class ContextClass : CodeClass
    {
        List<CodeDomainMethod> functions = new List<CodeDomainMethod>();

        /// <summary>
        /// Built with a null context; ConnectionStringId starts empty instead of null.
        /// </summary>
        public ContextClass()
            : base(null)
        {
            this.ConnectionStringId = String.Empty;
        }

        public List<CodeDomainMethod> Functions
        {
            // Only a getter is offered: callers add to or remove from this same list instead of
            // replacing it.
            get { return functions; }
        }

        public IEnumerable<CodeDomainMethod> OldApiFunctions { get; set; }

        public string ConnectionStringId { get; set; }

        private IEnumerable<string> allowedEndpoints;
        public IEnumerable<string> AllowedEndpoints
        {
            get
            {
                // Computed once from the Type of each property and cached, so properties added
                // after the first read are not reflected. Assigning null makes the next read
                // compute it again.
                if (allowedEndpoints == null)
                {
                    allowedEndpoints = (from p in Properties
                                        select p.Type).ToArray();
                }
                return allowedEndpoints;
            }
            set
            {
                allowedEndpoints = value;
            }
        }

        public Telerik.OpenAccess.BackendConfiguration BackendConfiguration { get; set; }

        public Dictionary<string, string> BackendConfigurationSettings { get; set; }

        public Telerik.OpenAccess.Metadata.MappingDefinitionType MappingType { get; set; }

        public string RlinqResourceName { get; set; }

        public string RlinqAssemblyName { get; set; }

        public string FluentMetadataSourceName { get; set; }

        public CodeInterface IUnitOfWorkInterface { get; set; }
    }
}
