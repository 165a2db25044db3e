using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Text;
using Microsoft.VisualStudio.TextTemplating;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Handles the "property" directive. Each use adds a private field named "_generated" plus the
    /// given name, and a public read-only property of the given type. At the end of Initialize the
    /// field is filled from the logical call context slot with the same name. Example: name="Foo"
    /// type="string" gives field _generatedFoo and property Foo, and fills the field with
    /// CallContext.LogicalGetData("Foo") cast to string.
    /// </summary>
    public class MetaModelPropertiesProcessor :
        RequiresProvidesDirectiveProcessor,
        IDisposable
    {
        private const string DirectiveTag = "property";

        public const string ProcessorName = "MetaModelPropertiesProcessor";

        private const string TypeRequiredParameterName = "type";

        private const string NameRequiredParameterName = "name";

        private const string ConverterRequiredParameterName = "converter";

        private const string EditorRequiredParameterName = "editor";

        private const string ModelProvidedParameterName = "Model";

        private const string HostServicesProvidedParameterName = "ServiceProvider";

        private const string HostProvidedParameterName = "TemplatingHost";

        private CodeDomProvider languageProvider;

        public IServiceProvider ServiceProvider => (IServiceProvider)base.Host;

        public ITextTemplatingEngineHost TemplatingHost => base.Host;

        public CompilerErrorCollection Errors => ((IDirectiveProcessor)this).Errors;

        protected override string FriendlyName => "OpenAccessModelDirectiveProcessor";

        /// <summary>
        /// These assemblies are referenced when the generated template class is compiled. The
        /// processor's own assembly is added so generated code can use the types it defines.
        /// </summary>
        public override string[] GetReferencesForProcessingRun()
        {
            var get = new System.Collections.Generic.List<string>();
            get.AddRange(base.GetReferencesForProcessingRun());
            get.Add(base.GetType().Assembly.Location);
            get.Add("System.Xml");
            get.Add("Telerik.OpenAccess");
            get.Add("Telerik.OpenAccess.Dsl.Design");
            get.Add("Microsoft.VisualStudio.TextTemplating.10.0");
            return get.ToArray();
        }

        /// <summary>
        /// These namespaces become imports of the generated class, so type and converter names
        /// given in the directive can be written without their namespace.
        /// </summary>
        public override string[] GetImportsForProcessingRun()
        {
            var get = new System.Collections.Generic.List<string>();
            get.AddRange(base.GetImportsForProcessingRun());
            get.Add("System.Xml");
            get.Add("Telerik.OpenAccess");
            get.Add("Telerik.VS.Data.Design");
            get.Add("Telerik.OpenAccess.Metadata");
            get.Add("Microsoft.VisualStudio.TextTemplating");
            return get.ToArray();
        }

        /// <summary>
        /// Post-processes the arguments to a directive.
        /// </summary>
        /// <param name="directiveName">The name of the directive to process.</param>
        /// <param name="requiresArguments">The arguments specified in the directive.</param>
        /// <param name="providesArguments">The values that should be provided by the directive.</param>
        protected override void PostProcessArguments(string directiveName, System.Collections.Generic.IDictionary<string, string> requiresArguments, System.Collections.Generic.IDictionary<string, string> providesArguments)
        {
            if (StringComparer.InvariantCultureIgnoreCase.Compare(directiveName, DirectiveTag) == 0)
            {
            }
        }

        /// <summary>
        /// The provider is kept for the rest of the run. A null provider throws only after the base
        /// class has started the run.
        /// </summary>
        public override void StartProcessingRun(CodeDomProvider languageProvider, string templateContents, CompilerErrorCollection errors)
        {
            base.StartProcessingRun(languageProvider, templateContents, errors);

            if (languageProvider == null)
            {
                throw new ArgumentNullException("languageProvider");
            }

            this.languageProvider = languageProvider;
        }

        protected override void GeneratePreInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, System.Collections.Generic.IDictionary<string, string> requiresArguments, System.Collections.Generic.IDictionary<string, string> providesArguments)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DirectiveTag) == 0)
            {
            }
        }

        /// <summary>
        /// Generates any PostInitialization code that is required at the end of the Initialize method.
        /// </summary>
        /// <param name="directiveName">The name of the directive to process.</param>
        /// <param name="codeBuffer">A <see cref="T:System.Text.StringBuilder">StringBuilder</see> that the generated code is put into.</param>
        /// <param name="languageProvider">The language provider in use for the template.</param>
        /// <param name="requiresArguments">The arguments specified in the directive.</param>
        /// <param name="providesArguments">The values that should be provided by the directive.</param>
        protected override void GeneratePostInitializationCode(
            string directiveName,
            StringBuilder codeBuffer,
            CodeDomProvider languageProvider,
            System.Collections.Generic.IDictionary<string, string> requiresArguments,
            System.Collections.Generic.IDictionary<string, string> providesArguments)
        {
            // Runs once per property directive. The emitted statement is appended to the end of
            // the generated Initialize method.
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DirectiveTag) == 0)
            {
                // InitializeRequiresDictionary seeds all three keys, so these lookups always find
                // a key.
                string name = requiresArguments[NameRequiredParameterName];
                string type = requiresArguments[TypeRequiredParameterName];

                if (languageProvider != null)
                {
                    CodeAssignStatement assignStatement;

                    // The field name is rebuilt with GetPropertyField so it matches the field
                    // emitted by GenerateTransformCode. Both use "_generated" plus the property
                    // name.
                    assignStatement = this.InitializeParamFieldStatement(GetPropertyField(type, name).Name, name, type);

                    // The writer appends straight into codeBuffer, and disposing it leaves the
                    // buffer's contents in place.
                    using (var writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                    {
                        languageProvider.GenerateCodeFromStatement(
                            assignStatement,
                            writer,
                            GetCompilerOptions());
                    }
                }
            }
        }

        /// <summary>
        /// Builds a statement that assigns a field from the value stored in the logical call context
        /// under the given name.
        /// </summary>
        /// <param name="fieldName">The name of the generated field</param>
        /// <param name="paramName">The name of the value in the logical call context</param>
        /// <param name="castType">The type the value is cast to</param>
        /// <returns></returns>
        private CodeAssignStatement InitializeParamFieldStatement(string fieldName, string paramName, string castType)
        {
            // The cast uses castType exactly as written. If the slot holds a value of another
            // type, or null for a value type, the generated Initialize throws.
            CodeAssignStatement initializeParamStatement;
            initializeParamStatement = new CodeAssignStatement(
                new CodeFieldReferenceExpression(
                    new CodeThisReferenceExpression(),
                    fieldName),
                new CodeCastExpression(
                    new CodeTypeReference(castType),
                    new CodeMethodInvokeExpression(
                        new CodeTypeReferenceExpression(typeof(CallContext)),
                        "LogicalGetData",
                        new CodePrimitiveExpression(paramName))));
            return initializeParamStatement;
        }

        /// <summary>
        /// Generates the members that the directive adds to the transformation class.
        /// </summary>
        /// <param name="directiveName">The name of the directive being processed.</param>
        /// <param name="codeBuffer">The code being generated is added to this buffer.</param>
        /// <param name="languageProvider">The language provider being used by the processor.</param>
        /// <param name="requiresArguments">The values required for this directive.</param>
        /// <param name="providesArguments">The values that this directive needs to supply as wells as the
        /// supplied names for those values. User specified names are in the name column, and the 
        /// default value is in the value column.</param>
        protected override void GenerateTransformCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, System.Collections.Generic.IDictionary<string, string> requiresArguments, System.Collections.Generic.IDictionary<string, string> providesArguments)
        {
            // The field is emitted before the property that returns it, and both go into the body
            // of the generated class.
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DirectiveTag) == 0)
            {
                string name = requiresArguments[NameRequiredParameterName];
                string type = requiresArguments[TypeRequiredParameterName];
                // The converter is read like the other required arguments. An empty value yields a
                // property with no TypeConverter attribute.
                string converter = requiresArguments[ConverterRequiredParameterName];

                if (languageProvider != null)
                {
                    CodeMemberField field = GetPropertyField(type, name);
                    CodeMemberProperty property = GetProperty(type, name, field, converter);

                    using (var writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                    {
                        languageProvider.GenerateCodeFromMember(field, writer, GetCompilerOptions());
                        languageProvider.GenerateCodeFromMember(property, writer, GetCompilerOptions());
                    }
                }
            }
        }

        /// <summary>
        /// VerbatimOrder keeps members in the order they are emitted. BracingStyle "C" puts each
        /// brace on its own line.
        /// </summary>
        private CodeGeneratorOptions GetCompilerOptions()
        {
            return new CodeGeneratorOptions()
            {
                BlankLinesBetweenMembers = true,
                IndentString = "    ",
                VerbatimOrder = true,
                BracingStyle = "C"
            };
        }

        private CodeMemberField GetPropertyField(string type, string propertyName)
        {
            // No attributes are set, so the field gets CodeDom's default member attributes.
            CodeMemberField field = new CodeMemberField(type, "_generated" + propertyName);
            return field;
        }

        private CodeMemberProperty GetProperty(string type, string propertyName, CodeMemberField field, string propertyTypeConverter)
        {
            // Only a getter is generated, so the property is read-only. Final makes it
            // non-virtual.
            CodeMemberProperty property = new CodeMemberProperty();
            property.Name = propertyName;
            property.Type = new CodeTypeReference(type);
            property.Attributes = MemberAttributes.Final | MemberAttributes.Public;
            // The converter name goes into a typeof expression as given. It must name a type the
            // generated class can resolve through its references and imports.
            if (!String.IsNullOrEmpty(propertyTypeConverter))
            {
                property.CustomAttributes.Add(new CodeAttributeDeclaration(
                 new CodeTypeReference(typeof(System.ComponentModel.TypeConverterAttribute)),
                 new CodeAttributeArgument(new CodeTypeOfExpression(propertyTypeConverter)
                 )));
            }

            CodeExpression fieldRef = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), field.Name);

            property.GetStatements.Add(new CodeMethodReturnStatement(fieldRef));

            return property;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Holds no resources. Derived classes can override it to release their own.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        protected override void InitializeProvidesDictionary(string directiveName, System.Collections.Generic.IDictionary<string, string> providesDictionary)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DirectiveTag) == 0)
            {
            }
        }

        /// <summary>
        /// Initialize the dictionary with the required arguments.
        /// </summary>
        /// <param name="directiveName">The name of the directive that needs to be initialized.</param>
        /// <param name="requiresDictionary">The dictionary to be initialized.</param>
        protected override void InitializeRequiresDictionary(string directiveName, System.Collections.Generic.IDictionary<string, string> requiresDictionary)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DirectiveTag) == 0)
            {
                // Seeding all three keys lets the generate methods index them directly, although
                // only a non-empty converter is used.
                requiresDictionary[NameRequiredParameterName] = null;
                requiresDictionary[TypeRequiredParameterName] = null;
                requiresDictionary[ConverterRequiredParameterName] = null;
            }
        }
        
        public override bool IsDirectiveSupported(string directiveName)
        {
            // Directive names match case-insensitively, so "Property" is handled too.
            return StringComparer.OrdinalIgnoreCase.Compare(directiveName, DirectiveTag) == 0;
        }
    }
}
