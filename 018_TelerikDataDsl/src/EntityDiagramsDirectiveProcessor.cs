namespace Telerik.Data.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.CodeDom;
	using System.CodeDom.Compiler;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.IO;
	using System.Text;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.TextTemplating;

	/// <content>
	/// Custom code for the EntityDiagramsDirectiveProcessor class.
	/// </content>
	public class EntityDiagramsDirectiveProcessorBase : RequiresProvidesDirectiveProcessor
	{
		/// <summary>
		/// Expose the data as constants for use in code of the partial class.
		/// </summary>
		public const string EntityDiagramsDirectiveProcessorName = "EntityDiagramsDirectiveProcessor";
		/// <summary>
		/// Parameter names used in the template directive; they are matched by the base class when
		/// the directive is parsed.
		/// </summary>
		private const string requiresFileParameter = "FileName";
		private const string requiresValidationParameter = "Validation";
		private const string providesModelParameter = "DomainModel";
		private const string defaultProvidesModelParameter = "DomainModel";

		private const string supportedDirectiveName = "EntityDiagrams";

		/// <summary>
		/// Use these fields to store data from the directive that must be used in the custom code.
		/// </summary>
		private bool oneTimeCodeGenerated;

		/// <summary>
		/// Initializes a new instance of the EntityDiagramsDirectiveProcessor class.
		/// </summary>
		public EntityDiagramsDirectiveProcessorBase()
		{
		}

		/// <summary>
		/// Gets the friendly name of the directive processor.
		/// </summary>
		/// <value>The friendly name of the directive processor.</value>
		protected override string FriendlyName
		{
			get { return EntityDiagramsDirectiveProcessorName; }
		}

		/// <summary>
		/// Returns true if the specified directive is supported by this directive processor.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <returns>True if the given name is a supported directive; false otherwise.</returns>
		public override bool IsDirectiveSupported(string directiveName)
		{
			// Directive names compare ordinally and ignore case, so "entitydiagrams" is accepted
			// as well.
			return StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0;
		}

		/// <summary>
		/// Invoked once before any directives or code generation activities if this directive
		/// processor is being used.
		/// </summary>
		/// <param name="languageProvider">The CodeDom provider for supported language.</param>
		/// <param name="templateContents">String containing the .tt file being processed.</param>
		/// <param name="errors">Errors collection which can get parsing errors.</param>
		public override void StartProcessingRun(CodeDomProvider languageProvider, string templateContents, CompilerErrorCollection errors)
		{
			// Reset on each run so the one-time helper is emitted again for the next template.
			this.oneTimeCodeGenerated = false;
			base.StartProcessingRun(languageProvider, templateContents, errors);
		}

		/// <summary>
		/// Initializes the requires dictionary.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="requiresDictionary">The requires dictionary.</param>
		protected override void InitializeRequiresDictionary(string directiveName, IDictionary<string, string> requiresDictionary)
		{
			if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				// A null default marks FileName as required, so the base class reports an error
				// when it is absent; an empty default makes Validation optional.
				requiresDictionary[requiresFileParameter] = null; // Required file parameter
				requiresDictionary[requiresValidationParameter] = string.Empty; // Optional parameter
			}
		}

		/// <summary>
		/// Initializes the provides dictionary.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="providesDictionary">The provides dictionary.</param>
		protected override void InitializeProvidesDictionary(string directiveName, IDictionary<string, string> providesDictionary)
		{
			if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				// The provided member name defaults to "DomainModel" and may be renamed by the
				// template, which changes every generated identifier built from it.
				providesDictionary[providesModelParameter] = defaultProvidesModelParameter;
			}
		}

		/// <summary>
		/// Generates transform code.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="codeBuffer">The code buffer.</param>
		/// <param name="languageProvider">The language provider.</param>
		/// <param name="requiresArguments">The requires arguments.</param>
		/// <param name="providesArguments">The provides arguments.</param>
		[SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Generated code is not meant for normalization purpose.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		protected override void GenerateTransformCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				if (languageProvider != null)
				{
					// Backing field name is the provided name in lowercase with "Value" added,
					// e.g. "DomainModel" gives "domainmodelValue"; post-initialization code
					// assigns the same name, so the two rules must stay alike.
					var domainModelProperty = new CodeMemberField
					{
						Name = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value",
						Type = new CodeTypeReference(typeof(DomainModel)),
						Attributes = MemberAttributes.Private
					};

					var domainModel = new CodeMemberProperty
					{
						Name = providesArguments[providesModelParameter],
						Type = new CodeTypeReference(typeof(DomainModel)),
						Attributes = MemberAttributes.Private,
						HasSet = false,
						HasGet = true
					};

					domainModel.GetStatements.Add(
						new CodeMethodReturnStatement(
							new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), domainModelProperty.Name)));

					CodeMemberMethod convertPath = null;
					// The helper is only emitted when the template exists on disk, since its path
					// is baked in as a literal.
					if (!this.oneTimeCodeGenerated && File.Exists(this.Host.TemplateFile))
					{
						convertPath = new CodeMemberMethod
						{
							Name = "ConvertDomainModelRelativePathToTemplateRelativePath",
							ReturnType = new CodeTypeReference(typeof(string)),
							Attributes = MemberAttributes.Public
						};
						convertPath.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "path"));

						// The model path was already resolved in PostProcessArguments, so the
						// literal is the full path.
						var pathModelVariable = new CodeVariableDeclarationStatement(typeof(string), "modelPath", new CodePrimitiveExpression(requiresArguments[requiresFileParameter]));
						convertPath.Statements.Add(pathModelVariable);
						var pathTemplateVariable = new CodeVariableDeclarationStatement(typeof(string), "templatePath", new CodePrimitiveExpression(this.Host.TemplateFile));
						convertPath.Statements.Add(pathTemplateVariable);
						var result = new CodeMethodReturnStatement(new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeTypeReferenceExpression("Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation"), "ConvertModelRelativePathToTemplateRelativePath"), new CodeExpression[] { new CodeVariableReferenceExpression("modelPath"), new CodeVariableReferenceExpression("templatePath"), new CodeVariableReferenceExpression("path") }));
						convertPath.Statements.Add(result);
					}

					var options = new CodeGeneratorOptions
					{
						BlankLinesBetweenMembers = true,
						IndentString = "    ",
						VerbatimOrder = true,
						BracingStyle = "C"
					};

					using (var writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
					{
						languageProvider.GenerateCodeFromMember(domainModelProperty, writer, options);
						languageProvider.GenerateCodeFromMember(domainModel, writer, options);
						if (convertPath != null)
						{
							languageProvider.GenerateCodeFromMember(convertPath, writer, options);
						}
					}

					// Set even when no helper was written (template file missing), so later
					// directives in the run never emit it.
					this.oneTimeCodeGenerated = true;
				}
			}
		}

		/// <summary>
		/// Generates pre initialization code.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="codeBuffer">The code buffer.</param>
		/// <param name="languageProvider">The language provider.</param>
		/// <param name="requiresArguments">The requires arguments.</param>
		/// <param name="providesArguments">The provides arguments.</param>
		protected override void GeneratePreInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				if (languageProvider != null)
				{
					// Each listed domain model is registered with the store before the model is
					// loaded.
					var domainClasses = new[] { "Telerik.Data.Dsl.EntityDiagramsDomainModel" };
					var options = new CodeGeneratorOptions
					{
						BlankLinesBetweenMembers = true,
						IndentString = "    ",
						VerbatimOrder = true,
						BracingStyle = "C"
					};

					using (var writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
					{
						// Import the domain models used by this domain model.
						foreach (var type in domainClasses)
						{
							var addDomainModelStatement = new CodeExpressionStatement(
								new CodeMethodInvokeExpression(
									new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "AddDomainModel"),
									new CodeExpression[] { new CodeTypeOfExpression(type) }));
							languageProvider.GenerateCodeFromStatement(addDomainModelStatement, writer, options);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the diagram data should be loaded.
		/// </summary>
		protected virtual bool LoadDiagramData
		{
			get
			{
				// Off by default; subclasses override it to load the .diagram file alongside the
				// model.
				return false;
			}
		}

		/// <summary>
		/// Generates post initialization code.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="codeBuffer">The code buffer.</param>
		/// <param name="languageProvider">The language provider.</param>
		/// <param name="requiresArguments">The requires arguments.</param>
		/// <param name="providesArguments">The provides arguments.</param>
		[SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Generated code is not meant for normalization purpose.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		protected override void GeneratePostInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				// FileName has been resolved to a full path by PostProcessArguments before this
				// runs.
				var file = requiresArguments[requiresFileParameter];
				if (!string.IsNullOrEmpty(file) && File.Exists(file))
				{
					// Output encoding follows the model file's encoding when that file exists;
					// otherwise the host default stays.
					this.Host.SetOutputEncoding(EncodingHelper.GetEncoding(file), false);
				}

				if (languageProvider != null)
				{
					// Transaction variable name, e.g. "domainmodelTransaction" for the default
					// provided name.
					var transactionVariableName = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Transaction";

					var transactionVariable = new CodeVariableDeclarationStatement(
						new CodeTypeReference(typeof(Transaction)),
						transactionVariableName,
						new CodePrimitiveExpression(null));

					// Dispose in finally runs on every path, so a failed load rolls back an
					// uncommitted transaction instead of leaving it open.
					var disposeStatement = new CodeConditionStatement(
						new CodeBinaryOperatorExpression(
							new CodeVariableReferenceExpression(transactionVariableName),
							CodeBinaryOperatorType.IdentityInequality,
							new CodePrimitiveExpression(null)),
						new CodeStatement[]
						{
							new CodeExpressionStatement(
								new CodeMethodInvokeExpression(
									new CodeVariableReferenceExpression(transactionVariableName),
									"Dispose"))
						});

					var tryStatements = new List<CodeStatement>();
					var serializationResultVariable = new CodeVariableDeclarationStatement(typeof(SerializationResult), "serializationResult", new CodeObjectCreateExpression(typeof(SerializationResult)));

					CodeMethodInvokeExpression subscribeLoadAdded = null;
					if (LoadDiagramData)
					{
						// Diagram rules are enabled only when the diagram is loaded, so shape-sync
						// rules do not run for a model-only load.
						subscribeLoadAdded = new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(new CodeTypeReferenceExpression("EntityDiagramsDomainModel"), "EnableDiagramRules"),
							new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"));
					}

					CodeVariableDeclarationStatement diagramFileNameVar = null;
					CodeAssignStatement diagramFileNameVarAssign = null;
					CodeMethodInvokeExpression loadModelStatement;
					if (LoadDiagramData)
					{
						diagramFileNameVar = new CodeVariableDeclarationStatement(new CodeTypeReference("System.String"), "diagramFileName");
						// The diagram file is expected next to the model, named after it with
						// ".diagram" appended, e.g. "Model.edm" gives "Model.edm.diagram".
						diagramFileNameVarAssign = new CodeAssignStatement(new CodeVariableReferenceExpression("diagramFileName"),
							new CodeBinaryOperatorExpression(new CodePrimitiveExpression(requiresArguments[requiresFileParameter]), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(".diagram")));

						loadModelStatement = new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(EntityDiagramsSerializationHelper)), "Instance"), "LoadModelAndDiagram"),
							new CodeVariableReferenceExpression("serializationResult"),
							new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"),
							new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
							new CodeVariableReferenceExpression("diagramFileName"),
							new CodePrimitiveExpression(null),
							new CodePrimitiveExpression(null),
							new CodePrimitiveExpression(null));
					}
					else
					{
						loadModelStatement = new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(EntityDiagramsSerializationHelper)), "Instance"), "LoadModel"),
							new CodeVariableReferenceExpression("serializationResult"),
							new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Store"),
							new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
							new CodePrimitiveExpression(null),
							new CodePrimitiveExpression(null),
							new CodePrimitiveExpression(null));
					}

					var domainModelAssignment = new CodeAssignStatement(
							new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value"),
							loadModelStatement);

					tryStatements.Add(serializationResultVariable);
					// The second argument marks the transaction as serializing, which the modeling
					// store expects while a model is being loaded.
					tryStatements.Add(new CodeAssignStatement(
								new CodeVariableReferenceExpression(transactionVariableName),
								new CodeMethodInvokeExpression(
									new CodePropertyReferenceExpression(
										new CodePropertyReferenceExpression(
											new CodeThisReferenceExpression(),
											"Store"),
										"TransactionManager"),
									"BeginTransaction",
									new CodePrimitiveExpression("Load"),
									new CodePrimitiveExpression(true))));

					tryStatements.Add(domainModelAssignment);

					// A failed load throws before Commit, so the finally block disposes the
					// uncommitted transaction and the load is not kept.
					CodeConditionStatement conditionStatement =
						new CodeConditionStatement(
							new CodePropertyReferenceExpression(
								new CodeVariableReferenceExpression("serializationResult"), "Failed"),
							new CodeStatement[]{
									new CodeThrowExceptionStatement(
										new CodeObjectCreateExpression(typeof(SerializationException), new CodeVariableReferenceExpression("serializationResult")))});

					tryStatements.Add(conditionStatement);
					tryStatements.Add(
						new CodeExpressionStatement(
						new CodeMethodInvokeExpression(
							new CodeVariableReferenceExpression(transactionVariableName), "Commit")));

					var tryCatch = new CodeTryCatchFinallyStatement(tryStatements.ToArray(), new CodeCatchClause[] { }, new[] { disposeStatement });

					var validationArgument = requiresArguments[requiresValidationParameter];
					CodeMethodInvokeExpression validateMethod = null;
					// Validation only runs when the template gives a non-empty Validation
					// argument, and only after the load has committed.
					if (!string.IsNullOrEmpty(validationArgument))
					{
						validateMethod = new CodeMethodInvokeExpression(
								new CodeThisReferenceExpression(),
								"ValidateStore",
								new CodePrimitiveExpression(validationArgument),
								new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Errors"));
					}

					var options = new CodeGeneratorOptions
					{
						BlankLinesBetweenMembers = true,
						IndentString = "    ",
						VerbatimOrder = true,
						BracingStyle = "C"
					};

					using (var writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
					{
						// Output order matters: rules are enabled and the diagram path is declared
						// before the try block that loads.
						if (subscribeLoadAdded != null)
						{
							languageProvider.GenerateCodeFromStatement(new CodeExpressionStatement(subscribeLoadAdded), writer, options);
						}

						if (diagramFileNameVar != null)
						{
							languageProvider.GenerateCodeFromStatement(diagramFileNameVar, writer, options);
							languageProvider.GenerateCodeFromStatement(diagramFileNameVarAssign, writer, options);
						}

						languageProvider.GenerateCodeFromStatement(transactionVariable, writer, options);
						languageProvider.GenerateCodeFromStatement(tryCatch, writer, options);

						if (validateMethod != null)
						{
							languageProvider.GenerateCodeFromStatement(new CodeExpressionStatement(validateMethod), writer, options);
						}
					}
				}
			}
		}

		/// <summary>
		/// Postprocess the specified name of the directive.
		/// </summary>
		/// <param name="directiveName">Name of the directive.</param>
		/// <param name="requiresArguments">The requires arguments.</param>
		/// <param name="providesArguments">The provides arguments.</param>
		protected override void PostProcessArguments(string directiveName, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if (StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				// Resolving the path here makes every later step (File.Exists, embedded literals)
				// work with the full path rather than one relative to the template.
				requiresArguments[requiresFileParameter] = this.Host.ResolvePath(requiresArguments[requiresFileParameter]);
			}
		}

		/// <summary>
		/// Get the imports that will be used by the processing run
		/// </summary>
		/// <returns>An array of imports for the processing run</returns>
		public override string[] GetImportsForProcessingRun()
		{
			var processingRunImports = new List<string>(base.GetImportsForProcessingRun());
			processingRunImports.Add("Microsoft.VisualStudio.Modeling");
			processingRunImports.Add("System.CodeDom.Compiler");
			processingRunImports.Add("Telerik.Data.Dsl");
			return processingRunImports.ToArray();
		}

		/// <summary>
		/// Generates a list of assemblies that this processor will need for its processing run.
		/// </summary>
		/// <returns>An array containing the assemblies needed for the processing run</returns>
		public override string[] GetReferencesForProcessingRun()
		{
			var processingRunReferences = new List<string>(base.GetReferencesForProcessingRun());
			// The generated template code refers to types in this assembly and the modeling
			// assemblies, so their locations must be referenced.
			processingRunReferences.Add(this.GetType().Assembly.Location);
			processingRunReferences.Add(typeof(Microsoft.VisualStudio.Modeling.Diagrams.Diagram).Assembly.Location);
			processingRunReferences.Add(typeof(Microsoft.VisualStudio.Modeling.Store).Assembly.Location);
			processingRunReferences.Add("Microsoft.VisualStudio.TextTemplating.Modeling.12.0");
			return processingRunReferences.ToArray();
		}
	}

	/// <summary>
	/// Custom directive processor for EntityDiagramsDirectiveProcessor directive.
	/// </summary>
	public sealed class EntityDiagramsDirectiveProcessor : EntityDiagramsDirectiveProcessorBase
	{
		/// <summary>
		/// Initializes a new instance of the EntityDiagramsDirectiveProcessor class.
		/// </summary>
		public EntityDiagramsDirectiveProcessor()
		{
		}
	}
}
