// Stand-in for Visual Studio's Windows Forms designer, the designer view of a form item
// (ProjectItem.Open(vsViewKindDesigner) on a .cs with its .Designer.cs beside it): the window's
// Object is the designer host of a System.ComponentModel.Design.DesignSurface. Its loader makes the
// root form as the .Designer.cs sets it (the class's name, and the root's own property settings in
// InitializeComponent); saving the document writes the designer's components back into the
// .Designer.cs as Visual Studio does: a field per component and the InitializeComponent body,
// serialized through CodeDom by the root component's serializer and written by the C# code provider.
// The designer's type resolution service adds references to the project; writing the form references
// the assemblies that its code names (the components' types and the types of their values).
// Mono's CodeDom serializers lack three things that Visual Studio's have, given here: a Type value
// (typeof), a data binding (new Binding(...)) and a component made with its container's constructor;
// and its System.Design lacks the designer of a DataGridView column (the plain component designer here).
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using EnvDTE;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;
using VSLangProj;

namespace VisualStudioStandIn
{
    public sealed class FormsDesigner
    {
        private static readonly ConditionalWeakTable<ProjectItemStandIn, FormsDesigner> Opened = new ConditionalWeakTable<ProjectItemStandIn, FormsDesigner>();
        private readonly ProjectItemStandIn item;
        private readonly Loader loader;

        /// <summary>Without a designer (Mono has none for it) the host destroys a DataGridView column it creates.</summary>
        static FormsDesigner() { TypeDescriptor.AddAttributes(typeof(System.Windows.Forms.DataGridViewColumn), new DesignerAttribute(typeof(ComponentDesigner))); }

        private FormsDesigner(ProjectItemStandIn item)
        {
            this.item = item;
            this.DesignerFile = Path.ChangeExtension(item.FullPath, ".Designer.cs");
            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(ITypeResolutionService), StandIn.Of<ITypeResolutionService>(this));
            services.AddService(typeof(INameCreationService), StandIn.Of<INameCreationService>(this));
            DesignSurface surface = new DesignSurface(services);
            this.loader = new Loader(this);
            surface.BeginLoad(this.loader);
            this.Host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            // Mono's designer cannot be disposed: the finalizers of its host and of the view that holds the form would unload the form's disposed controls at exit.
            GC.SuppressFinalize(this.Host);
            GC.SuppressFinalize(surface.View);
            this.Window = StandIn.Of<Window>(new WindowStandIn(this.Host) { Item = item });
        }

        public IDesignerHost Host { get; }
        public Window Window { get; }
        public string DesignerFile { get; }

        /// <summary>The designer view of the item, one while the solution is open; null where the item is no C# form with a .Designer.cs beside it.</summary>
        internal static FormsDesigner Of(ProjectItemStandIn item, bool open)
        {
            FormsDesigner designer;
            if (Opened.TryGetValue(item, out designer) || !open)
            {
                return designer;
            }
            if (!item.FullPath.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) || item.FullPath.EndsWith(".Designer.cs", StringComparison.OrdinalIgnoreCase) || !File.Exists(Path.ChangeExtension(item.FullPath, ".Designer.cs")))
            {
                return null;
            }
            return Opened.GetValue(item, i => new FormsDesigner(i));
        }

        /// <summary>Writes the designer's components into the .Designer.cs, as saving the form's document does.</summary>
        internal void Flush() { this.loader.Flush(); }

        /// <summary>As Visual Studio's designer: adds a reference to the assembly to the project (a framework assembly by its name).</summary>
        public void ReferenceAssembly(AssemblyName name)
        {
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == name.FullName);
            this.Reference(assembly);
            if (assembly == null)
            {
                ((VSProject)this.item.ContainingProject.Object).References.Add(name.Name);
            }
        }

        private void Reference(Assembly assembly)
        {
            if (assembly != null && assembly != typeof(object).Assembly && !assembly.IsDynamic)
            {
                ((VSProject)this.item.ContainingProject.Object).References.Add(assembly.GlobalAssemblyCache ? assembly.GetName().Name : assembly.Location);
            }
        }

        /// <summary>A type by its name, from the assemblies loaded.</summary>
        public Type GetType(string name)
        {
            return Type.GetType(name) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
        }

        /// <summary>As Visual Studio names a new component: its type's name, camel-cased, with the first free number.</summary>
        public string CreateName(IContainer container, Type type)
        {
            string name = char.ToLowerInvariant(type.Name[0]) + type.Name.Substring(1);
            return name + Enumerable.Range(1, int.MaxValue).First(i => container.Components[name + i] == null);
        }

        public bool IsValidName(string name) { return SyntaxFacts.IsValidIdentifier(name); }

        public void ValidateName(string name)
        {
            if (!this.IsValidName(name))
            {
                throw new ArgumentException("'" + name + "' is not a valid identifier.");
            }
        }

        private static ClassDeclarationSyntax FormClass(string text)
        {
            return CSharpSyntaxTree.ParseText(text).GetRoot().DescendantNodes().OfType<ClassDeclarationSyntax>().First();
        }

        private static MethodDeclarationSyntax InitializeComponent(ClassDeclarationSyntax form)
        {
            return form.Members.OfType<MethodDeclarationSyntax>().FirstOrDefault(m => m.Identifier.Text == "InitializeComponent");
        }

        /// <summary>
        /// The root form: the class of the .Designer.cs, named after it, with the values that its
        /// InitializeComponent gives the root's properties (a literal, or a value made from literals
        /// such as a Size).
        /// </summary>
        private void Load(IDesignerLoaderHost host)
        {
            ClassDeclarationSyntax form = FormClass(File.ReadAllText(this.DesignerFile));
            IComponent root = host.CreateComponent(typeof(System.Windows.Forms.Form), form.Identifier.Text);
            this.Reference(root.GetType().Assembly);
            MethodDeclarationSyntax initialize = InitializeComponent(form);
            foreach (AssignmentExpressionSyntax assignment in initialize == null ? Enumerable.Empty<AssignmentExpressionSyntax>() : initialize.Body.Statements.OfType<ExpressionStatementSyntax>().Select(s => s.Expression).OfType<AssignmentExpressionSyntax>())
            {
                MemberAccessExpressionSyntax target = assignment.Left as MemberAccessExpressionSyntax;
                PropertyDescriptor property = target != null && target.Expression is ThisExpressionSyntax ? TypeDescriptor.GetProperties(root)[target.Name.Identifier.Text] : null;
                ObjectCreationExpressionSyntax made = assignment.Right as ObjectCreationExpressionSyntax;
                if (property == null)
                {
                    continue;
                }
                if (assignment.Right is LiteralExpressionSyntax)
                {
                    property.SetValue(root, ((LiteralExpressionSyntax)assignment.Right).Token.Value);
                }
                else if (made != null && made.Type.ToString().Split('.').Last() == property.PropertyType.Name && made.ArgumentList.Arguments.All(a => a.Expression is LiteralExpressionSyntax))
                {
                    property.SetValue(root, Activator.CreateInstance(property.PropertyType, made.ArgumentList.Arguments.Select(a => ((LiteralExpressionSyntax)a.Expression).Token.Value).ToArray()));
                }
            }
        }

        /// <summary>
        /// Writes the components into the .Designer.cs: the root's serializer gives the form's type
        /// with a field per component and InitializeComponent; these replace the method and the
        /// fields that an earlier save wrote, in the file's indentation.
        /// </summary>
        private void Write(IDesignerSerializationManager manager)
        {
            Type root = typeof(CodeDomSerializer).Assembly.GetType("System.ComponentModel.Design.Serialization.RootCodeDomSerializer");
            CodeTypeDeclaration type = (CodeTypeDeclaration)((CodeDomSerializer)manager.GetSerializer(this.Host.RootComponent.GetType(), root)).Serialize(manager, this.Host.RootComponent);
            string text = File.ReadAllText(this.DesignerFile);
            ClassDeclarationSyntax form = FormClass(text);
            MethodDeclarationSyntax initialize = InitializeComponent(form);
            CodeMemberMethod method = type.Members.OfType<CodeMemberMethod>().First(m => m.Name == "InitializeComponent");
            if (form.Members.OfType<FieldDeclarationSyntax>().Any(f => f.Declaration.Variables.Any(v => v.Identifier.Text == "components")))
            {
                method.Statements.Insert(0, new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "components"), new CodeObjectCreateExpression(typeof(Container))));
            }
            string indent = initialize.GetLeadingTrivia().LastOrDefault(t => t.IsKind(SyntaxKind.WhitespaceTrivia)).ToString();
            string newLine = text.Contains("\r\n") ? "\r\n" : "\n";
            string written = Generate(method, indent, newLine) + newLine + string.Concat(type.Members.OfType<CodeMemberField>().Select(f => newLine + Generate(f, indent, newLine)));
            HashSet<string> components = new HashSet<string>(this.Host.Container.Components.Cast<IComponent>().Select(c => c.Site.Name));
            List<KeyValuePair<TextSpan, string>> edits = form.Members.OfType<FieldDeclarationSyntax>()
                .Where(f => f.Declaration.Variables.Any(v => components.Contains(v.Identifier.Text)))
                .Select(f => new KeyValuePair<TextSpan, string>(f.FullSpan, ""))
                .Concat(new[] { new KeyValuePair<TextSpan, string>(initialize.Span, written.TrimStart()) })
                .OrderByDescending(e => e.Key.Start).ToList();
            foreach (KeyValuePair<TextSpan, string> edit in edits)
            {
                text = text.Substring(0, edit.Key.Start) + edit.Value + text.Substring(edit.Key.End);
            }
            File.WriteAllText(this.DesignerFile, text);
            foreach (IComponent component in this.Host.Container.Components)
            {
                this.Reference(component.GetType().Assembly);
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(component).Cast<PropertyDescriptor>().Where(p => p.SerializationVisibility != DesignerSerializationVisibility.Hidden && p.ShouldSerializeValue(component)))
                {
                    object value = property.GetValue(component);
                    if (value != null && !(value is Type))
                    {
                        this.Reference(value.GetType().Assembly);
                    }
                }
            }
        }

        private static string Generate(CodeTypeMember member, string indent, string newLine)
        {
            StringWriter writer = new StringWriter { NewLine = newLine };
            new Microsoft.CSharp.CSharpCodeProvider().GenerateCodeFromMember(member, writer, new CodeGeneratorOptions { BracingStyle = "C", IndentString = "\t" });
            return string.Join(newLine, writer.ToString().Trim('\r', '\n').Split('\n').Select(l => indent + l.TrimEnd('\r')));
        }

        /// <summary>Loads the root form from the .Designer.cs and writes the components back, through the serializers of Mono's System.Design and the ones given below.</summary>
        private sealed class Loader : BasicDesignerLoader
        {
            private readonly FormsDesigner designer;
            private bool serializers;

            public Loader(FormsDesigner designer) { this.designer = designer; }

            protected override void PerformLoad(IDesignerSerializationManager serializationManager)
            {
                this.designer.Load(this.LoaderHost);
            }

            protected override void PerformFlush(IDesignerSerializationManager serializationManager)
            {
                if (!this.serializers)
                {
                    IDesignerSerializationProvider codeDom = (IDesignerSerializationProvider)Activator.CreateInstance(typeof(CodeDomSerializer).Assembly.GetType("System.ComponentModel.Design.Serialization.CodeDomSerializationProvider"), true);
                    serializationManager.AddSerializationProvider(new Serializers(codeDom));
                    serializationManager.AddSerializationProvider(codeDom);
                    this.serializers = true;
                }
                this.designer.Write(serializationManager);
            }
        }

        /// <summary>The serializers that Mono's CodeDom serialization lacks, asked before its own.</summary>
        private sealed class Serializers : IDesignerSerializationProvider
        {
            private readonly IDesignerSerializationProvider codeDom;
            /// <summary>A new component of each type, whose values are the defaults.</summary>
            private readonly Dictionary<Type, object> made = new Dictionary<Type, object>();

            public Serializers(IDesignerSerializationProvider codeDom) { this.codeDom = codeDom; }

            public object GetSerializer(IDesignerSerializationManager manager, object currentSerializer, Type objectType, Type serializerType)
            {
                if (serializerType == typeof(MemberCodeDomSerializer) && typeof(PropertyDescriptor).IsAssignableFrom(objectType))
                {
                    return new PropertySerializer((MemberCodeDomSerializer)this.codeDom.GetSerializer(manager, currentSerializer, objectType, serializerType), this.made);
                }
                if (serializerType != typeof(CodeDomSerializer) || objectType == null)
                {
                    return null;
                }
                if (typeof(Type).IsAssignableFrom(objectType))
                {
                    return new TypeSerializer();
                }
                if (objectType == typeof(System.Windows.Forms.Binding))
                {
                    return new BindingSerializer();
                }
                if (typeof(IComponent).IsAssignableFrom(objectType) && !typeof(System.Windows.Forms.Control).IsAssignableFrom(objectType) && objectType.GetConstructor(new[] { typeof(IContainer) }) != null)
                {
                    return new ContainedSerializer((CodeDomSerializer)this.codeDom.GetSerializer(manager, currentSerializer, objectType, serializerType));
                }
                return null;
            }
        }

        /// <summary>
        /// A property is written where its value is not its type's default, as Visual Studio's
        /// controls say (by ShouldSerialize methods that Mono's lack): the value of a new
        /// component of the same type is the default.
        /// </summary>
        private sealed class PropertySerializer : MemberCodeDomSerializer
        {
            private readonly MemberCodeDomSerializer serializer;
            private readonly Dictionary<Type, object> made;

            public PropertySerializer(MemberCodeDomSerializer serializer, Dictionary<Type, object> made)
            {
                this.serializer = serializer;
                this.made = made;
            }

            public override bool ShouldSerialize(IDesignerSerializationManager manager, object value, MemberDescriptor descriptor)
            {
                return this.serializer.ShouldSerialize(manager, value, descriptor) && !this.IsDefault(value, (PropertyDescriptor)descriptor);
            }

            public override void Serialize(IDesignerSerializationManager manager, object value, MemberDescriptor descriptor, CodeStatementCollection statements)
            {
                this.serializer.Serialize(manager, value, descriptor, statements);
            }

            private bool IsDefault(object value, PropertyDescriptor property)
            {
                object made;
                if (!this.made.TryGetValue(value.GetType(), out made))
                {
                    made = this.made[value.GetType()] = value.GetType().GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(value.GetType()) : null;
                }
                try
                {
                    return made != null && Equals(property.GetValue(value), property.GetValue(made));
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>A Type value: typeof(T).</summary>
        private sealed class TypeSerializer : CodeDomSerializer
        {
            public override object Serialize(IDesignerSerializationManager manager, object value)
            {
                return new CodeTypeOfExpression((Type)value);
            }
        }

        /// <summary>A data binding: new Binding(property, data source, data member[, formatting enabled]).</summary>
        private sealed class BindingSerializer : CodeDomSerializer
        {
            public override object Serialize(IDesignerSerializationManager manager, object value)
            {
                System.Windows.Forms.Binding binding = (System.Windows.Forms.Binding)value;
                List<CodeExpression> arguments = new List<CodeExpression> { new CodePrimitiveExpression(binding.PropertyName), this.SerializeToExpression(manager, binding.DataSource), new CodePrimitiveExpression(binding.BindingMemberInfo.BindingMember) };
                if (binding.FormattingEnabled)
                {
                    arguments.Add(new CodePrimitiveExpression(true));
                }
                return new CodeObjectCreateExpression(typeof(System.Windows.Forms.Binding), arguments.ToArray());
            }
        }

        /// <summary>A component that its constructor adds to a container: made with the form's container, new T(this.components).</summary>
        private sealed class ContainedSerializer : CodeDomSerializer
        {
            private readonly CodeDomSerializer serializer;

            public ContainedSerializer(CodeDomSerializer serializer) { this.serializer = serializer; }

            public override object Serialize(IDesignerSerializationManager manager, object value)
            {
                object statements = this.serializer.Serialize(manager, value);
                foreach (CodeAssignStatement made in ((CodeStatementCollection)statements).OfType<CodeAssignStatement>().Where(s => s.Left is CodeFieldReferenceExpression && ((CodeFieldReferenceExpression)s.Left).FieldName == ((IComponent)value).Site.Name))
                {
                    made.Right = new CodeObjectCreateExpression(value.GetType(), new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "components"));
                }
                return statements;
            }
        }
    }

    public partial class DocumentStandIn
    {
        /// <summary>Saves the document; a form open in the designer view first writes its components into its .Designer.cs.</summary>
        public vsSaveStatus Save(string fileName)
        {
            FormsDesigner designer = FormsDesigner.Of(this.item, false);
            if (designer != null)
            {
                designer.Flush();
            }
            this.item.Save(fileName);
            return vsSaveStatus.vsSaveSucceeded;
        }
    }
}
