// Stand-in for Visual Studio's code model (EnvDTE CodeModel, FileCodeModel, CodeElements and the
// code elements: namespaces, classes, structs, interfaces, enums, delegates, variables,
// properties, functions, parameters, attributes and type references), built from a C# project's
// source files with the served Roslyn compiler: the project's sources are compiled against its
// references, and each element answers from its symbol. Types outside the project come from the
// references (InfoLocation External). Where a caller adds an attribute, the source file's text is
// edited and the model read again, as Visual Studio does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace VisualStudioStandIn
{
    public class CodeModelStandIn
    {
        private readonly ProjectStandIn project;
        private CSharpCompilation compilation;
        private string readState;

        public CodeModelStandIn(ProjectStandIn project, string language)
        {
            this.project = project;
            this.Language = language;
            this.Proxy = StandIn.Of<CodeModel>(this, typeof(CodeModel2));
        }

        public CodeModel Proxy { get; }
        public string Language { get; }
        public Project Parent { get { return this.project.Proxy; } }
        public DTE DTE { get { return this.project.DTE; } }

        /// <summary>The project's sources compiled against its references; read again when a source changed.</summary>
        public CSharpCompilation Compilation
        {
            get
            {
                string[] files = this.SourceFiles().ToArray();
                string state = string.Join("|", files.Select(f => f + File.GetLastWriteTimeUtc(f).Ticks));
                if (this.compilation == null || state != this.readState)
                {
                    this.readState = state;
                    this.compilation = CSharpCompilation.Create(this.project.Name,
                        files.Select(f => CSharpSyntaxTree.ParseText(File.ReadAllText(f), path: f)),
                        this.References(), new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
                }
                return this.compilation;
            }
        }

        private IEnumerable<string> SourceFiles()
        {
            return this.project.Items.All().Select(i => (ProjectItemStandIn)StandIn.Target(i))
                .Where(i => i.ItemType == "Compile" && i.FullPath.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) && File.Exists(i.FullPath)).Select(i => i.FullPath);
        }

        /// <summary>
        /// The project's references as Visual Studio resolves them: the path given, else the
        /// framework's assembly of that name, else the loaded assembly of that name or, for the
        /// product's own runtime that its install provides, the loaded one that holds the namespace.
        /// </summary>
        private IEnumerable<MetadataReference> References()
        {
            string framework = System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory();
            System.Reflection.Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.Location.Length > 0).ToArray();
            List<string> paths = new List<string> { typeof(object).Assembly.Location, Path.Combine(framework, "System.dll"), Path.Combine(framework, "System.Core.dll") };
            foreach (ReferenceStandIn reference in this.project.ReferenceList.Select(r => (ReferenceStandIn)StandIn.Target(r)))
            {
                string path = reference.Path != null && File.Exists(reference.Path) ? reference.Path : Path.Combine(framework, reference.Name + ".dll");
                if (!File.Exists(path))
                {
                    System.Reflection.Assembly assembly = loaded.FirstOrDefault(a => a.GetName().Name == reference.Name) ?? loaded.FirstOrDefault(a => Namespaces(a).Contains(reference.Name));
                    path = assembly == null ? null : assembly.Location;
                }
                if (path != null)
                {
                    paths.Add(path);
                }
            }
            return paths.Distinct(StringComparer.OrdinalIgnoreCase).Select(p => MetadataReference.CreateFromFile(p));
        }

        private static IEnumerable<string> Namespaces(System.Reflection.Assembly assembly)
        {
            try
            {
                return assembly.GetExportedTypes().Select(t => t.Namespace).Distinct();
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        /// <summary>The namespaces and types that the project's sources declare at their top level (or, for a file, that file's).</summary>
        public CodeElements CodeElements { get { return this.ElementsIn(null); } }

        internal CodeElements ElementsIn(string file)
        {
            INamespaceSymbol global = this.Compilation.Assembly.GlobalNamespace;
            Func<SyntaxReference, bool> inFile = file == null ? null : (Func<SyntaxReference, bool>)(r => string.Equals(r.SyntaxTree.FilePath, file, StringComparison.OrdinalIgnoreCase));
            return this.Elements(global.GetMembers().Where(m => m.Locations.Any(l => l.IsInSource && (file == null || string.Equals(l.SourceTree.FilePath, file, StringComparison.OrdinalIgnoreCase)))), this.Proxy, inFile);
        }

        /// <summary>The elements of the symbols; given where to look (a file, a namespace's declaration), a namespace is one element per declaration there, which holds only what that declaration holds.</summary>
        internal CodeElements Elements(IEnumerable<ISymbol> symbols, object parent, Func<SyntaxReference, bool> declaredIn = null)
        {
            return StandIn.Of<CodeElements>(new CodeElementsStandIn(this, symbols.SelectMany(s => declaredIn != null && s is INamespaceSymbol
                ? s.DeclaringSyntaxReferences.Where(declaredIn).Select(this.Declared) : new[] { this.Element(s) }).Where(e => e != null).ToList(), parent));
        }

        /// <summary>The element of one namespace declaration, named as written: `namespace A.B { }`, a reference of A and of B, is B's part, named `A.B`.</summary>
        private object Declared(SyntaxReference declaration)
        {
            ISymbol symbol = this.Compilation.GetSemanticModel(declaration.SyntaxTree).GetDeclaredSymbol(declaration.GetSyntax());
            return this.Element(symbol, declaration);
        }

        public CodeType CodeTypeFromFullName(string name)
        {
            INamedTypeSymbol type = this.Compilation.GetTypeByMetadataName(name) ?? this.Compilation.GetTypeByMetadataName(name.Replace('+', '.'));
            if (type == null)
            {
                // A nested type is written with a dot: find its outer type and look inside.
                int dot = name.LastIndexOf('.');
                INamedTypeSymbol outer = dot > 0 ? this.Compilation.GetTypeByMetadataName(name.Substring(0, dot)) : null;
                type = outer == null ? null : outer.GetTypeMembers(name.Substring(dot + 1)).FirstOrDefault();
            }
            return type == null ? null : (CodeType)this.Element(type);
        }

        /// <summary>The element that stands for a symbol (or for one part of a partial type or namespace: one declaration of it), seen as the interfaces of its kind.</summary>
        internal object Element(ISymbol symbol, SyntaxReference part = null)
        {
            CodeElementStandIn element = new CodeElementStandIn(this, symbol, part);
            Type[] kinds;
            switch (element.Kind)
            {
                case vsCMElement.vsCMElementNamespace: kinds = new[] { typeof(CodeNamespace) }; break;
                case vsCMElement.vsCMElementClass: kinds = new[] { typeof(CodeType), typeof(CodeClass), typeof(CodeClass2) }; break;
                case vsCMElement.vsCMElementStruct: kinds = new[] { typeof(CodeType), typeof(CodeStruct), typeof(CodeStruct2) }; break;
                case vsCMElement.vsCMElementInterface: kinds = new[] { typeof(CodeType), typeof(CodeInterface), typeof(CodeInterface2) }; break;
                case vsCMElement.vsCMElementEnum: kinds = new[] { typeof(CodeType), typeof(CodeEnum) }; break;
                case vsCMElement.vsCMElementDelegate: kinds = new[] { typeof(CodeType), typeof(CodeDelegate), typeof(CodeDelegate2) }; break;
                case vsCMElement.vsCMElementVariable: kinds = new[] { typeof(CodeVariable), typeof(CodeVariable2) }; break;
                case vsCMElement.vsCMElementProperty: kinds = new[] { typeof(CodeProperty), typeof(CodeProperty2) }; break;
                case vsCMElement.vsCMElementFunction: kinds = new[] { typeof(CodeFunction), typeof(CodeFunction2) }; break;
                case vsCMElement.vsCMElementParameter: kinds = new[] { typeof(CodeParameter), typeof(CodeParameter2) }; break;
                case vsCMElement.vsCMElementEvent: kinds = new[] { typeof(CodeEvent) }; break;
                default: return null;
            }
            return StandIn.Of<CodeElement>(element, new[] { typeof(CodeElement2) }.Concat(kinds).ToArray());
        }

        internal CodeTypeRef TypeRef(ITypeSymbol type, object parent)
        {
            return StandIn.Of<CodeTypeRef>(new CodeTypeRefStandIn(this, type, parent), typeof(CodeTypeRef2));
        }

        /// <summary>Writes a source file that the model edited; an open editor shows the new text.</summary>
        internal void Write(string path, string text)
        {
            File.WriteAllText(path, text);
            ProjectItem item = this.project.Find(path);
            if (item != null && ((ProjectItemStandIn)StandIn.Target(item)).Buffer != null)
            {
                ((ProjectItemStandIn)StandIn.Target(item)).Buffer = text;
            }
        }

        internal ProjectItem ItemOf(Location location)
        {
            return location != null && location.IsInSource ? this.project.Find(location.SourceTree.FilePath) : null;
        }
    }

    /// <summary>The code model of one source file: the elements it declares.</summary>
    public class FileCodeModelStandIn
    {
        private readonly CodeModelStandIn model;
        private readonly ProjectItemStandIn item;

        public FileCodeModelStandIn(CodeModelStandIn model, ProjectItemStandIn item)
        {
            this.model = model;
            this.item = item;
        }

        public string Language { get { return this.model.Language; } }
        public ProjectItem Parent { get { return this.item.Proxy; } }
        public DTE DTE { get { return this.item.DTE; } }
        public CodeElements CodeElements { get { return this.model.ElementsIn(this.item.FullPath); } }
    }

    public class CodeElementsStandIn
    {
        private readonly CodeModelStandIn model;
        private readonly List<object> elements;

        public CodeElementsStandIn(CodeModelStandIn model, List<object> elements, object parent)
        {
            this.model = model;
            this.elements = elements;
            this.Parent = parent;
        }

        public object Parent { get; }
        public int Count { get { return this.elements.Count; } }
        public DTE DTE { get { return this.model.DTE; } }
        public IEnumerator GetEnumerator() { return this.elements.GetEnumerator(); }

        public CodeElement Item(object index)
        {
            return (CodeElement)(index is string ? this.elements.FirstOrDefault(e => ((CodeElement)e).Name == (string)index) : this.elements[Convert.ToInt32(index) - 1]);
        }
    }

    /// <summary>A code element: what its symbol declares, and where (its file and place in it).</summary>
    public class CodeElementStandIn
    {
        private readonly CodeModelStandIn model;
        private readonly ISymbol symbol;
        private readonly SyntaxReference part;

        public CodeElementStandIn(CodeModelStandIn model, ISymbol symbol, SyntaxReference part = null)
        {
            this.model = model;
            this.symbol = symbol;
            this.part = part;
        }

        internal ISymbol Symbol { get { return this.symbol; } }

        internal static readonly SymbolDisplayFormat FullNameFormat = new SymbolDisplayFormat(
            typeQualificationStyle: SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces,
            genericsOptions: SymbolDisplayGenericsOptions.IncludeTypeParameters,
            memberOptions: SymbolDisplayMemberOptions.IncludeContainingType);

        public vsCMElement Kind
        {
            get
            {
                switch (this.symbol.Kind)
                {
                    case SymbolKind.Namespace: return vsCMElement.vsCMElementNamespace;
                    case SymbolKind.Field: return vsCMElement.vsCMElementVariable;
                    case SymbolKind.Property: return vsCMElement.vsCMElementProperty;
                    case SymbolKind.Event: return vsCMElement.vsCMElementEvent;
                    case SymbolKind.Parameter: return vsCMElement.vsCMElementParameter;
                    case SymbolKind.Method: return ((IMethodSymbol)this.symbol).MethodKind == MethodKind.Ordinary || ((IMethodSymbol)this.symbol).MethodKind == MethodKind.Constructor
                        || ((IMethodSymbol)this.symbol).MethodKind == MethodKind.StaticConstructor || ((IMethodSymbol)this.symbol).MethodKind == MethodKind.Destructor
                        || ((IMethodSymbol)this.symbol).MethodKind == MethodKind.UserDefinedOperator ? vsCMElement.vsCMElementFunction : vsCMElement.vsCMElementOther;
                    case SymbolKind.NamedType:
                        switch (((INamedTypeSymbol)this.symbol).TypeKind)
                        {
                            case TypeKind.Struct: return vsCMElement.vsCMElementStruct;
                            case TypeKind.Interface: return vsCMElement.vsCMElementInterface;
                            case TypeKind.Enum: return vsCMElement.vsCMElementEnum;
                            case TypeKind.Delegate: return vsCMElement.vsCMElementDelegate;
                            default: return vsCMElement.vsCMElementClass;
                        }
                    default: return vsCMElement.vsCMElementOther;
                }
            }
        }

        public string Name { get { return this.part != null && this.symbol is INamespaceSymbol ? ((NamespaceDeclarationSyntax)this.part.GetSyntax()).Name.ToString() : this.symbol.Kind == SymbolKind.Method && ((IMethodSymbol)this.symbol).MethodKind == MethodKind.Constructor ? this.symbol.ContainingType.Name : this.symbol.Name; } }
        public string FullName { get { return this.symbol.ToDisplayString(FullNameFormat); } }
        public string Language { get { return this.model.Language; } }
        public DTE DTE { get { return this.model.DTE; } }
        public bool IsCodeType { get { return this.symbol is INamedTypeSymbol; } }
        public vsCMInfoLocation InfoLocation { get { return this.symbol.Locations.Any(l => l.IsInSource) ? vsCMInfoLocation.vsCMInfoLocationProject : vsCMInfoLocation.vsCMInfoLocationExternal; } }
        public ProjectItem ProjectItem { get { return this.model.ItemOf(this.part == null ? this.symbol.Locations.FirstOrDefault() : this.part.GetSyntax().GetLocation()); } }
        public CodeNamespace Namespace { get { return this.symbol.ContainingNamespace == null ? null : (CodeNamespace)this.model.Element(this.symbol.ContainingNamespace); } }

        public object Parent
        {
            get
            {
                ISymbol container = this.symbol.ContainingSymbol;
                return container == null || (container is INamespaceSymbol && ((INamespaceSymbol)container).IsGlobalNamespace) ? (object)this.model.Proxy : this.model.Element(container);
            }
        }

        /// <summary>
        /// In this stub Collection is always an empty collection, while in Visual Studio it is the
        /// collection that holds the element.
        /// </summary>
        public CodeElements Collection { get { return StandIn.Of<CodeElements>(new CodeElementsStandIn(this.model, new List<object>(), this.Parent)); } }

        /// <summary>The members: of a namespace, those the project declares (its own namespaces and types; of one declaration of it, a file's, those written inside); of a type, what it declares but the compiler's own.</summary>
        public CodeElements Members
        {
            get
            {
                IEnumerable<ISymbol> members = this.symbol is INamespaceSymbol
                    ? ((INamespaceSymbol)this.symbol).GetMembers().Where(m => m.Locations.Any(l => l.IsInSource) && (this.part == null || m.DeclaringSyntaxReferences.Any(this.InPart))).Cast<ISymbol>()
                    : ((INamespaceOrTypeSymbol)this.symbol).GetMembers().Where(m => !m.IsImplicitlyDeclared && (!(m is IMethodSymbol) || ((IMethodSymbol)m).AssociatedSymbol == null)
                        && (this.part == null || m.DeclaringSyntaxReferences.Any(this.InPart)));
                return this.model.Elements(members, this.Self, this.symbol is INamespaceSymbol && this.part != null ? this.InPart : (Func<SyntaxReference, bool>)null);
            }
        }

        public CodeElements Children { get { return this.Members; } }

        private object Self { get { return this.model.Element(this.symbol, this.part); } }

        /// <summary>For a part of a partial type or of a namespace, whether a declaration is written inside it.</summary>
        private bool InPart(SyntaxReference reference)
        {
            // A dotted namespace's outer part is its name's span; its syntax is the whole declaration.
            return reference.SyntaxTree == this.part.SyntaxTree && this.part.GetSyntax().Span.Contains(reference.Span);
        }

        public CodeElements Attributes
        {
            get
            {
                // Read from the source as it now is, as Visual Studio does: an attribute written or removed since shows so.
                CodeElementStandIn current = this.Current;
                List<object> attributes = current.symbol.GetAttributes().Where(a => a.ApplicationSyntaxReference != null && (current.part == null || current.InPart(a.ApplicationSyntaxReference)))
                    .Select(a => (object)StandIn.Of<CodeAttribute>(new CodeAttributeStandIn(this.model, this, a), typeof(CodeElement), typeof(CodeAttribute2))).ToList();
                return StandIn.Of<CodeElements>(new CodeElementsStandIn(this.model, attributes, this.Self));
            }
        }

        public vsCMAccess Access
        {
            get
            {
                switch (this.symbol.DeclaredAccessibility)
                {
                    case Accessibility.Public: return vsCMAccess.vsCMAccessPublic;
                    case Accessibility.Protected: return vsCMAccess.vsCMAccessProtected;
                    case Accessibility.Internal: return vsCMAccess.vsCMAccessProject;
                    case Accessibility.ProtectedOrInternal: return vsCMAccess.vsCMAccessProjectOrProtected;
                    default: return vsCMAccess.vsCMAccessPrivate;
                }
            }
        }

        public bool IsShared { get { return this.symbol.IsStatic; } }
        public bool IsAbstract { get { return this.symbol.IsAbstract; } }
        public bool IsConstant { get { return this.symbol is IFieldSymbol && ((IFieldSymbol)this.symbol).IsConst; } }
        public bool IsGeneric { get { return this.symbol is INamedTypeSymbol ? ((INamedTypeSymbol)this.symbol).IsGenericType : this.symbol is IMethodSymbol && ((IMethodSymbol)this.symbol).IsGenericMethod; } }
        /// <summary>A type declared partial is a partial one; its parts are its declarations, one a file.</summary>
        public vsCMDataTypeKind DataTypeKind
        {
            get { return this.symbol.DeclaringSyntaxReferences.Any(r => r.GetSyntax() is BaseTypeDeclarationSyntax d && d.Modifiers.Any(SyntaxKind.PartialKeyword)) ? vsCMDataTypeKind.vsCMDataTypeKindPartial : vsCMDataTypeKind.vsCMDataTypeKindMain; }
        }

        public CodeElements Parts { get { return StandIn.Of<CodeElements>(new CodeElementsStandIn(this.model, this.symbol.DeclaringSyntaxReferences.Select(r => this.model.Element(this.symbol, r)).ToList(), this.Self)); } }

        /// <summary>The type of a variable, property, function (its return type) or parameter.</summary>
        public CodeTypeRef Type
        {
            get
            {
                ITypeSymbol type = this.symbol is IFieldSymbol ? ((IFieldSymbol)this.symbol).Type
                    : this.symbol is IPropertySymbol ? ((IPropertySymbol)this.symbol).Type
                    : this.symbol is IMethodSymbol ? ((IMethodSymbol)this.symbol).ReturnType
                    : this.symbol is IParameterSymbol ? ((IParameterSymbol)this.symbol).Type
                    : this.symbol is IEventSymbol ? ((IEventSymbol)this.symbol).Type : null;
                return type == null ? null : this.model.TypeRef(type, this.Self);
            }
        }

        public string InitExpression
        {
            get
            {
                VariableDeclaratorSyntax declarator = this.Syntax as VariableDeclaratorSyntax;
                return declarator != null && declarator.Initializer != null ? declarator.Initializer.Value.ToString() : null;
            }
        }

        public CodeElements Bases
        {
            get
            {
                INamedTypeSymbol type = (INamedTypeSymbol)this.symbol;
                IEnumerable<ISymbol> bases = type.TypeKind == TypeKind.Interface ? type.Interfaces.Cast<ISymbol>() : type.BaseType == null ? new ISymbol[0] : new ISymbol[] { type.BaseType };
                return this.model.Elements(bases, this.Self);
            }
        }

        public CodeElements ImplementedInterfaces { get { return this.model.Elements(((INamedTypeSymbol)this.symbol).Interfaces, this.Self); } }
        public bool get_IsDerivedFrom(string fullName) { return this.BaseTypes().Any(t => t.ToDisplayString(FullNameFormat) == fullName); }

        private IEnumerable<INamedTypeSymbol> BaseTypes()
        {
            for (INamedTypeSymbol type = ((INamedTypeSymbol)this.symbol).BaseType; type != null; type = type.BaseType)
            {
                yield return type;
            }
            foreach (INamedTypeSymbol type in ((INamedTypeSymbol)this.symbol).AllInterfaces)
            {
                yield return type;
            }
        }

        public vsCMFunction FunctionKind
        {
            get
            {
                MethodKind kind = ((IMethodSymbol)this.symbol).MethodKind;
                // Property accessors fall to vsCMFunctionFunction here, so the element that Setter
                // gives reports a plain function, where Visual Studio reports
                // vsCMFunctionPropertySet.
                return kind == MethodKind.Constructor || kind == MethodKind.StaticConstructor ? vsCMFunction.vsCMFunctionConstructor
                    : kind == MethodKind.Destructor ? vsCMFunction.vsCMFunctionDestructor
                    : kind == MethodKind.UserDefinedOperator ? vsCMFunction.vsCMFunctionOperator : vsCMFunction.vsCMFunctionFunction;
            }
        }

        public CodeElements Parameters { get { return this.model.Elements(this.symbol is IMethodSymbol ? ((IMethodSymbol)this.symbol).Parameters : ((IPropertySymbol)this.symbol).Parameters, this.Self); } }
        public CodeFunction Setter { get { IMethodSymbol m = ((IPropertySymbol)this.symbol).SetMethod; return m == null ? null : StandIn.Of<CodeFunction>(new CodeElementStandIn(this.model, m), typeof(CodeElement)); } }
        public vsCMPropertyKind ReadWrite { get { IPropertySymbol p = (IPropertySymbol)this.symbol; return p.SetMethod == null ? vsCMPropertyKind.vsCMPropertyKindReadOnly : p.GetMethod == null ? vsCMPropertyKind.vsCMPropertyKindWriteOnly : vsCMPropertyKind.vsCMPropertyKindReadWrite; } }

        /// <summary>The declaration in the source: a type's, member's or variable's.</summary>
        internal SyntaxNode Syntax
        {
            get
            {
                SyntaxReference reference = this.part ?? this.symbol.DeclaringSyntaxReferences.FirstOrDefault();
                return reference == null ? null : reference.GetSyntax();
            }
        }

        public TextPoint StartPoint { get { return this.Point(true); } }
        public TextPoint EndPoint { get { return this.Point(false); } }
        /// <summary>
        /// The part argument is ignored in this stub: every part gives the start of the whole
        /// declaration, from its first attribute on, and for a field the start of its whole
        /// declaration statement. Visual Studio instead answers for the part asked, such as the
        /// header or the body.
        /// </summary>
        public TextPoint GetStartPoint(vsCMPart part) { return this.Point(true); }

        private TextPoint Point(bool start)
        {
            SyntaxNode node = this.Syntax;
            ProjectItem item = node == null ? null : this.model.ItemOf(node.GetLocation());
            if (item == null)
            {
                throw new System.Runtime.InteropServices.COMException("The element has no place in the project's sources");
            }
            ProjectItemStandIn standIn = (ProjectItemStandIn)StandIn.Target(item);
            if (standIn.Buffer == null)
            {
                standIn.Open(null);
            }
            node = node is VariableDeclaratorSyntax ? node.Parent.Parent : node;
            return StandIn.Of<EditPoint>(new PointStandIn(standIn, start ? node.SpanStart : node.Span.End), typeof(TextPoint));
        }

        /// <summary>Writes the attribute into the source above the declaration, as Visual Studio does, and gives the new attribute.</summary>
        public CodeAttribute AddAttribute(string name, string value, object position)
        {
            // The position argument is ignored in this stub. The attribute always goes in brackets
            // of its own on a new line, just before the declaration's first token, and so ahead of
            // any attribute already there. Visual Studio places it by position among the existing
            // ones.
            SyntaxNode node = this.Current.Syntax;
            node = node is VariableDeclaratorSyntax ? node.Parent.Parent : node;
            string path = node.SyntaxTree.FilePath;
            string text = File.ReadAllText(path);
            int start = node.GetFirstToken().SpanStart;
            int lineStart = text.LastIndexOf('\n', Math.Max(0, start - 1)) + 1;
            string indent = text.Substring(lineStart, start - lineStart);
            string attribute = "[" + name + (string.IsNullOrEmpty(value) ? "" : "(" + value + ")") + "]";
            this.model.Write(path, text.Substring(0, start) + attribute + Environment.NewLine + indent + text.Substring(start));
            // The model is read again from the edited source: the element's attribute of that name.
            return this.Attributes.Cast<CodeAttribute>().LastOrDefault(a => a.Name == name || a.FullName == name);
        }

        /// <summary>The same declaration in the model read again.</summary>
        private ISymbol Renewed()
        {
            string id = this.symbol.GetDocumentationCommentId();
            return id == null ? null : DocumentationCommentId.GetFirstSymbolForDeclarationId(id, this.model.Compilation);
        }

        /// <summary>The same declaration (of a part, the same part) as the source now is.</summary>
        private CodeElementStandIn Current
        {
            get
            {
                ISymbol symbol = this.Renewed() ?? this.symbol;
                return new CodeElementStandIn(this.model, symbol, this.part == null ? null : symbol.DeclaringSyntaxReferences[this.symbol.DeclaringSyntaxReferences.IndexOf(this.part)]);
            }
        }
    }

    public class CodeAttributeStandIn
    {
        private readonly CodeModelStandIn model;
        private readonly CodeElementStandIn owner;
        private readonly AttributeData attribute;

        public CodeAttributeStandIn(CodeModelStandIn model, CodeElementStandIn owner, AttributeData attribute)
        {
            this.model = model;
            this.owner = owner;
            this.attribute = attribute;
        }

        private AttributeSyntax Syntax { get { return (AttributeSyntax)this.attribute.ApplicationSyntaxReference.GetSyntax(); } }

        public vsCMElement Kind { get { return vsCMElement.vsCMElementAttribute; } }
        /// <summary>The name as written; the full name of the attribute class where it is known.</summary>
        public string Name { get { return this.Syntax.Name.ToString(); } }
        public string FullName { get { return this.attribute.AttributeClass == null || this.attribute.AttributeClass.TypeKind == TypeKind.Error ? this.Name : this.attribute.AttributeClass.ToDisplayString(CodeElementStandIn.FullNameFormat); } }
        public string Language { get { return this.model.Language; } }
        public bool IsCodeType { get { return false; } }
        public vsCMInfoLocation InfoLocation { get { return vsCMInfoLocation.vsCMInfoLocationProject; } }
        public DTE DTE { get { return this.model.DTE; } }
        public object Parent { get { return this.model.Element(this.owner.Symbol); } }
        public ProjectItem ProjectItem { get { return this.model.ItemOf(this.Syntax.GetLocation()); } }

        /// <summary>The arguments as written between the brackets.</summary>
        public string Value
        {
            get { return this.Syntax.ArgumentList == null ? "" : string.Join(", ", this.Syntax.ArgumentList.Arguments.Select(a => a.ToString())); }
            set { this.Replace(this.Syntax.Name + (string.IsNullOrEmpty(value) ? "" : "(" + value + ")")); }
        }

        public CodeElements Arguments
        {
            get
            {
                return StandIn.Of<CodeElements>(new CodeElementsStandIn(this.model, (this.Syntax.ArgumentList == null ? Enumerable.Empty<AttributeArgumentSyntax>() : this.Syntax.ArgumentList.Arguments)
                    .Select(a => (object)StandIn.Of<CodeAttributeArgument>(new CodeAttributeArgumentStandIn(a), typeof(CodeElement))).ToList(), null));
            }
        }

        public void Delete() { this.Replace(null); }

        /// <summary>Edits the attribute in its source file (null removes it, and its brackets when it stood alone).</summary>
        private void Replace(string text)
        {
            AttributeSyntax syntax = this.Syntax;
            SyntaxNode node = syntax;
            if (text == null && ((AttributeListSyntax)syntax.Parent).Attributes.Count == 1)
            {
                node = syntax.Parent;
            }
            string path = syntax.SyntaxTree.FilePath;
            string source = File.ReadAllText(path);
            int end = node.Span.End;
            if (text == null && node == syntax.Parent)
            {
                while (end < source.Length && (source[end] == ' ' || source[end] == '\t' || source[end] == '\r' || source[end] == '\n'))
                {
                    end++;
                }
            }
            this.model.Write(path, source.Substring(0, node.SpanStart) + text + source.Substring(end));
        }
    }

    public class CodeAttributeArgumentStandIn
    {
        private readonly AttributeArgumentSyntax argument;

        public CodeAttributeArgumentStandIn(AttributeArgumentSyntax argument) { this.argument = argument; }

        public string Name { get { return this.argument.NameEquals != null ? this.argument.NameEquals.Name.ToString() : this.argument.NameColon != null ? this.argument.NameColon.Name.ToString() : ""; } }
        public string Value { get { return this.argument.Expression.ToString(); } }
    }

    /// <summary>A type as a declaration names it.</summary>
    public class CodeTypeRefStandIn
    {
        private readonly CodeModelStandIn model;
        private readonly ITypeSymbol type;

        public CodeTypeRefStandIn(CodeModelStandIn model, ITypeSymbol type, object parent)
        {
            this.model = model;
            this.type = type;
            this.Parent = parent;
        }

        public object Parent { get; }
        public string AsFullName { get { return this.type.ToDisplayString(CodeElementStandIn.FullNameFormat); } }
        public string AsString { get { return this.type.ToDisplayString(); } }
        public bool IsGeneric { get { return this.type is INamedTypeSymbol && ((INamedTypeSymbol)this.type).IsGenericType; } }
        public int Rank { get { return this.type is IArrayTypeSymbol ? ((IArrayTypeSymbol)this.type).Rank : 0; } }
        public CodeTypeRef ElementType { get { return this.type is IArrayTypeSymbol ? this.model.TypeRef(((IArrayTypeSymbol)this.type).ElementType, this.Parent) : null; } }
        public CodeType CodeType { get { return this.type is INamedTypeSymbol ? (CodeType)this.model.Element(this.type) : null; } }

        public vsCMTypeRef TypeKind
        {
            get
            {
                switch (this.type.SpecialType)
                {
                    case SpecialType.System_String: return vsCMTypeRef.vsCMTypeRefString;
                    case SpecialType.System_Int32: return vsCMTypeRef.vsCMTypeRefInt;
                    case SpecialType.System_Int64: return vsCMTypeRef.vsCMTypeRefLong;
                    case SpecialType.System_Int16: return vsCMTypeRef.vsCMTypeRefShort;
                    case SpecialType.System_Byte: return vsCMTypeRef.vsCMTypeRefByte;
                    case SpecialType.System_Boolean: return vsCMTypeRef.vsCMTypeRefBool;
                    case SpecialType.System_Char: return vsCMTypeRef.vsCMTypeRefChar;
                    case SpecialType.System_Single: return vsCMTypeRef.vsCMTypeRefFloat;
                    case SpecialType.System_Double: return vsCMTypeRef.vsCMTypeRefDouble;
                    case SpecialType.System_Decimal: return vsCMTypeRef.vsCMTypeRefDecimal;
                    case SpecialType.System_Void: return vsCMTypeRef.vsCMTypeRefVoid;
                    case SpecialType.System_Object: return vsCMTypeRef.vsCMTypeRefObject;
                }
                return this.type is IArrayTypeSymbol ? vsCMTypeRef.vsCMTypeRefArray : this.type is IPointerTypeSymbol ? vsCMTypeRef.vsCMTypeRefPointer : vsCMTypeRef.vsCMTypeRefCodeType;
            }
        }
    }
}
