/*
 * Handles a "dom" template directive, matched case-insensitively, that turns an XML configuration
 * file into a metadata model inside the generated transformation class. PostProcessArguments
 * resolves the required ConfigFile path through the host. StartProcessingRun stores the host in
 * the logical call context under "host" and "provider". GenerateTransformCode emits a document
 * field, fixed-name model, host and provider fields, and read-only public properties over the last
 * three. GeneratePostInitializationCode emits statements that fill those fields from the call
 * context and load the model from the file; both methods name the fields through the same helper
 * methods.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.TextTemplating;

namespace Telerik.OpenAccess.CodeGeneration
{
    public class MetaModelDirectiveProcessor : RequiresProvidesDirectiveProcessor, IDisposable
    {
        /// <summary>
        /// Every directive-specific override compares against this tag ignoring case, so "DOM" and
        /// "Dom" are handled too.
        /// </summary>
        private const string DirectiveTag = "dom";

        /// <summary>
        /// Also returned as FriendlyName.
        /// </summary>
        public const string ProcessorName = "OpenAccessModelDirectiveProcessor";

        /// <summary>
        /// Required argument; PostProcessArguments replaces its value with the host-resolved path
        /// before the code-generating methods read it.
        /// </summary>
        private const string ConfigFileRequiredParameterName = "ConfigFile";

        /// <summary>
        /// Keys of the provides dictionary; the value stored under each key becomes the name of a
        /// generated public property.
        /// </summary>
        private const string ModelProvidedParameterName = "Model";

        private const string HostServicesProvidedParameterName = "ServiceProvider";

        private const string HostProvidedParameterName = "TemplatingHost";

        private CodeDomProvider languageProvider;

        private StringWriter codeWriter;

        /// <summary>
        /// A direct cast, so this throws InvalidCastException if the host does not implement
        /// IServiceProvider.
        /// </summary>
        public IServiceProvider ServiceProvider => (IServiceProvider)base.Host;

        public ITextTemplatingEngineHost TemplatingHost => base.Host;

        protected override string FriendlyName => ProcessorName;

        public override string[] GetReferencesForProcessingRun()
        {
            var get = new System.Collections.Generic.List<string>();
            get.AddRange(base.GetReferencesForProcessingRun());
            // base.GetType() still returns the runtime type, so this adds the assembly that
            // contains this processor class or a subclass, letting the compiled template use its
            // types.
            get.Add(base.GetType().Assembly.Location);
            get.Add("System.Xml");
            get.Add("Telerik.OpenAccess");
            get.Add("Telerik.OpenAccess.Dsl.Design");
            get.Add("Microsoft.VisualStudio.TextTemplating.10.0");
            return get.ToArray();
        }

        public override string[] GetImportsForProcessingRun()
        {
            var get = new System.Collections.Generic.List<string>();
            get.AddRange(base.GetImportsForProcessingRun());
            get.Add("System.Xml");
            get.Add("Telerik.OpenAccess.Metadata");
            get.Add("Telerik.VS.Data.Design");
            get.Add("Telerik.OpenAccess.Metadata");
            get.Add("Microsoft.VisualStudio.TextTemplating");
            return get.ToArray();
        }

        /// <summary>
        /// Resolving the path here means both the File.Exists check and the path literal written
        /// into the generated code use the host-resolved location rather than the raw directive
        /// text.
        /// </summary>
        protected override void PostProcessArguments(
            string directiveName,
            System.Collections.Generic.IDictionary<string, string> requiresArguments,
            System.Collections.Generic.IDictionary<string, string> providesArguments)
        {
            if (StringComparer.InvariantCultureIgnoreCase.Compare(
                directiveName,
                DirectiveTag) == 0)
            {
                requiresArguments[ConfigFileRequiredParameterName] =
                    Host.ResolvePath(
                        requiresArguments[ConfigFileRequiredParameterName]);
            }
        }

        /// <summary>
        /// The base call runs first; the host is then stored under "host" and "provider", the keys
        /// the generated code reads with LogicalGetData, so those strings must match the ones
        /// passed to InitializeParamFieldStatement.
        /// </summary>
        public override void StartProcessingRun(CodeDomProvider languageProvider, string templateContents, CompilerErrorCollection errors)
        {
            base.StartProcessingRun(languageProvider, templateContents, errors);

            if (languageProvider == null)
            {
                throw new ArgumentNullException("languageProvider");
            }

            this.codeWriter = new StringWriter(CultureInfo.CurrentCulture);
            this.languageProvider = languageProvider;

            CallContext.LogicalSetData("host", this.TemplatingHost);
            // The as-cast stores null under "provider" when the host is not an IServiceProvider,
            // and the generated field then ends up null.
            CallContext.LogicalSetData("provider", this.TemplatingHost as IServiceProvider);
        }

        /// <summary>
        /// Emits nothing for this directive; all generated statements come from
        /// GeneratePostInitializationCode.
        /// </summary>
        protected override void GeneratePreInitializationCode(
            string directiveName,
            StringBuilder codeBuffer,
            CodeDomProvider languageProvider,
            System.Collections.Generic.IDictionary<string, string> requiresArguments,
            System.Collections.Generic.IDictionary<string, string> providesArguments)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DirectiveTag) == 0)
            {
            }
        }

        /// <summary>
        /// Emits into the Initialize code: assign host and provider from the call context, create
        /// the document field, load it from the resolved ConfigFile path, then deserialize the
        /// model from it.
        /// </summary>
        protected override void GeneratePostInitializationCode(
            string directiveName,
            StringBuilder codeBuffer,
            CodeDomProvider languageProvider,
            System.Collections.Generic.IDictionary<string, string> requiresArguments,
            System.Collections.Generic.IDictionary<string, string> providesArguments)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DirectiveTag) == 0)
            {
                // Present because InitializeRequiresDictionary declares it; already resolved by
                // PostProcessArguments.
                string fileName = requiresArguments[ConfigFileRequiredParameterName];
                // A missing file stops generation here instead of failing later when the generated
                // code runs.
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("Unable to load ConfigFile", fileName);
                }
                this.Host.SetOutputEncoding(EncodingHelper.GetEncoding(fileName), false);

                // With no resolver, external references in the file are not fetched; Load throws
                // on malformed XML, so a bad file also fails at generation time.
                var document = new System.Xml.XmlDocument();
                document.XmlResolver = null;
                document.Load(fileName);
                // When no language provider is passed, no code is emitted and only the checks
                // above run.
                if (languageProvider != null)
                {
                    // With the default provides name "Model" this field is called "modelValue".
                    CodeMemberField documentField = this.GetDocumentField(providesArguments);

                    CodeMemberField modelField = this.GetModelField();

                    CodeExpression field = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), documentField.Name);
                    CodeExpression model = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), modelField.Name);

                    // Generates, for the default name, this.modelValue = new
                    // System.Xml.XmlDocument();
                    CodeStatement assignCustomFieldStatement = new CodeAssignStatement(
                        field,
                        new CodeObjectCreateExpression("System.Xml.XmlDocument"));

                    System.CodeDom.CodeCastExpression castExpression = new CodeCastExpression("IServiceProvider",
                        new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), providesArguments[HostProvidedParameterName]));

                    CodeMethodInvokeExpression loadDocMethod = new CodeMethodInvokeExpression(
                        field,
                        "Load", // this refers to the Load() method of custom field generated in GenerateTransformcode method, not the Load() method of document field
                        new CodePrimitiveExpression(fileName));
                    // The resolved path is written into the generated code as a string literal.
                    CodeExpressionStatement statement = new CodeExpressionStatement(loadDocMethod);

                    // The model is read from the loaded document's "orm" element.
                    CodeStatement assignModelStatement = new CodeAssignStatement(
                        model,
                        new CodeMethodInvokeExpression(
                            new CodePropertyReferenceExpression(new CodeTypeReferenceExpression(typeof(Telerik.OpenAccess.Metadata.MetadataXmlSerializer)), "Instance"),
                            "DeserializeFromReader",
                            new CodeObjectCreateExpression(typeof(XmlNodeReader), new CodeMethodInvokeExpression(field, "SelectSingleNode", new CodePrimitiveExpression("//*[local-name()='orm']")))));

                    // Produces this.host =
                    // (ITextTemplatingEngineHost)CallContext.LogicalGetData("host");
                    // typeof(...).Name gives the unqualified type name, so it relies on the
                    // namespace imports for that name to resolve.
                    CodeStatement assignHostStatement = this.InitializeParamFieldStatement(this.GetTemplatingHostField().Name, "host", typeof(ITextTemplatingEngineHost).Name);
                    CodeStatement assignServiceStatement = this.InitializeParamFieldStatement(this.GetServiceProviderField().Name, "provider", typeof(IServiceProvider).Name);

                    // The order of these statements matters. Host and provider fields are set
                    // first, the document field is created before Load is called on it, and the
                    // model is read from it after the load.
                    CodeGeneratorOptions compilerOptions = GetCompilerOptions();
                    // Writing through a StringWriter wrapped around codeBuffer appends straight
                    // into the caller's buffer; disposing the writer leaves the builder intact.
                    using (var writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
                    {
                        languageProvider.GenerateCodeFromStatement(assignHostStatement, writer, compilerOptions);
                        languageProvider.GenerateCodeFromStatement(assignServiceStatement, writer, compilerOptions);
                        languageProvider.GenerateCodeFromStatement(assignCustomFieldStatement, writer, compilerOptions);
                        languageProvider.GenerateCodeFromStatement(statement, writer, compilerOptions);
                        languageProvider.GenerateCodeFromStatement(assignModelStatement, writer, compilerOptions);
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
            CodeAssignStatement initializeParamStatement;
            // LogicalGetData returns null for a key that was never set, and the cast lets null
            // through, so the field is then null rather than the statement throwing.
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
        /// Emits, in this order, the document field, the model, host and provider fields, and the
        /// Model, ServiceProvider and TemplatingHost properties. Each property only returns its
        /// field.
        /// </summary>
        protected override void GenerateTransformCode(
            string directiveName,
            StringBuilder codeBuffer,
            CodeDomProvider languageProvider,
            System.Collections.Generic.IDictionary<string, string> requiresArguments,
            System.Collections.Generic.IDictionary<string, string> providesArguments)
        {
            CodeMemberField documentField = this.GetDocumentField(providesArguments);
            CodeMemberField modelField = this.GetModelField();
            CodeMemberField hostField = this.GetTemplatingHostField();
            CodeMemberField serviceField = this.GetServiceProviderField();

            CodeExpression model = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), modelField.Name);
            CodeMemberProperty modelProperty = new CodeMemberProperty();
            modelProperty.Type = modelField.Type;
            // The provides value for "Model" names the property; with the default it is a public
            // Model property returning this.model.
            modelProperty.Name = providesArguments["Model"];
            modelProperty.HasGet = true;
            modelProperty.Attributes = MemberAttributes.Final | MemberAttributes.Public;
            modelProperty.GetStatements.Add(new CodeMethodReturnStatement(model));

            CodeExpression service = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), serviceField.Name);
            CodeMemberProperty serviceProperty = new CodeMemberProperty();
            // Type given by name, matching the unqualified names used in the casts of the
            // initialization code.
            serviceProperty.Type = new CodeTypeReference("IServiceProvider");
            serviceProperty.Name = providesArguments["ServiceProvider"];
            serviceProperty.HasGet = true;
            serviceProperty.Attributes = MemberAttributes.Final | MemberAttributes.Public;
            serviceProperty.GetStatements.Add(new CodeMethodReturnStatement(service));

            CodeExpression host = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), hostField.Name);
            CodeMemberProperty hostProperty = new CodeMemberProperty();
            hostProperty.Type = new CodeTypeReference("ITextTemplatingEngineHost");
            hostProperty.Name = providesArguments["TemplatingHost"];
            hostProperty.HasGet = true;
            hostProperty.Attributes = MemberAttributes.Final | MemberAttributes.Public;
            hostProperty.GetStatements.Add(new CodeMethodReturnStatement(host));

            CodeGeneratorOptions compilerOptions = GetCompilerOptions();
            using (var writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
            {
                languageProvider.GenerateCodeFromMember(documentField, writer, compilerOptions);
                languageProvider.GenerateCodeFromMember(modelField, writer, compilerOptions);
                languageProvider.GenerateCodeFromMember(hostField, writer, compilerOptions);
                languageProvider.GenerateCodeFromMember(serviceField, writer, compilerOptions);
                languageProvider.GenerateCodeFromMember(modelProperty, writer, compilerOptions);
                languageProvider.GenerateCodeFromMember(serviceProperty, writer, compilerOptions);
                languageProvider.GenerateCodeFromMember(hostProperty, writer, compilerOptions);
            }
        }

        /// <summary>
        /// VerbatimOrder keeps members in the order they are emitted; "C" bracing puts braces on
        /// their own lines.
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

        private CodeMemberField GetDocumentField(System.Collections.Generic.IDictionary<string, string> providesArguments)
        {
            CodeMemberField field = new CodeMemberField();
            field.Type = new CodeTypeReference(typeof(System.Xml.XmlDocument));
            // The whole provided name is lowercased before the suffix, e.g. "Model" gives
            // "modelValue" and "MyModel" gives "mymodelValue".
            field.Name = providesArguments["Model"].ToLowerInvariant() + "Value";
            
            return field;
        }

        private CodeMemberField GetModelField()
        {
            // Field names here are fixed, and both generating methods call these helpers, so the
            // names in the declarations and in the initialization statements always agree.
            CodeMemberField field = new CodeMemberField(typeof(Telerik.OpenAccess.Metadata.MetadataContainer), "model");
            return field;
        }

        private CodeMemberField GetServiceProviderField()
        {
            CodeMemberField field = new CodeMemberField(typeof(IServiceProvider), "provider");
            return field;
        }

        private CodeMemberField GetTemplatingHostField()
        {
            CodeMemberField field = new CodeMemberField(typeof(ITextTemplatingEngineHost), "host");
            return field;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases nothing; a subclass can override it to clean up its own resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Each provided value defaults to its own key, so the generated properties are named
        /// Model, ServiceProvider and TemplatingHost unless the template supplies other names.
        /// </summary>
        protected override void InitializeProvidesDictionary(string directiveName, System.Collections.Generic.IDictionary<string, string> providesDictionary)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DirectiveTag) == 0)
            {
                providesDictionary[ModelProvidedParameterName] = ModelProvidedParameterName;
                providesDictionary[HostServicesProvidedParameterName] = HostServicesProvidedParameterName;
                providesDictionary[HostProvidedParameterName] = HostProvidedParameterName;
            }
        }

        /// <summary>
        /// A null value means no default is given for ConfigFile here.
        /// </summary>
        protected override void InitializeRequiresDictionary(string directiveName, System.Collections.Generic.IDictionary<string, string> requiresDictionary)
        {
            if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, DirectiveTag) == 0)
            {
                requiresDictionary[ConfigFileRequiredParameterName] = null;
            }
        }

        public override bool IsDirectiveSupported(string directiveName)
        {
            return System.StringComparer.OrdinalIgnoreCase.Compare(directiveName, DirectiveTag) == 0;
        }
    }
}
