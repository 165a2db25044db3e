// Stand-in for the VS DSL modeling framework's text templating part (Microsoft.VisualStudio.TextTemplating.Modeling):
// the base of the templates that a modeling directive processor serves. The code that the processor
// generates adds its domain models to the store, loads the model into it in a transaction and asks
// for the store's validation; the engine itself is the served Mono.TextTemplating.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Microsoft.VisualStudio.TextTemplating.VSHost
{
	public abstract class ModelingTextTransformation : TextTransformation
	{
		private readonly List<Type> domainModels = new List<Type>();
		private Store store;

		/// <summary>The store of the domain models added before it is first asked for.</summary>
		protected Store Store
		{
			get { return this.store ?? (this.store = new Store(this.domainModels.ToArray())); }
		}

		protected void AddDomainModel(Type domainModelType)
		{
			if (!this.domainModels.Contains(domainModelType))
			{
				this.domainModels.Add(domainModelType);
			}
		}

		/// <summary>Validates the store for the categories named (such as "open|load"); every message
		/// becomes an error or warning of the transformation.</summary>
		protected void ValidateStore(string categories, CompilerErrorCollection errors)
		{
			ValidationCategories asked = ValidationCategories.None;
			foreach (string name in categories.Split(new[] { '|', ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				asked |= (ValidationCategories)Enum.Parse(typeof(ValidationCategories), name.Trim(), true);
			}
			ValidationController controller = new ValidationController();
			MessageObserver observer = new MessageObserver(errors);
			controller.AddObserver(observer);
			controller.Validate(this.Store, asked);
		}

		/// <summary>A path given relative to the model file, made relative to the template file.</summary>
		public static string ConvertModelRelativePathToTemplateRelativePath(string modelPath, string templatePath, string path)
		{
			string full = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(modelPath), path));
			Uri from = new Uri(Path.GetDirectoryName(Path.GetFullPath(templatePath)) + Path.DirectorySeparatorChar);
			return Uri.UnescapeDataString(from.MakeRelativeUri(new Uri(full)).ToString()).Replace('/', Path.DirectorySeparatorChar);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.store != null)
			{
				this.store.Dispose();
				this.store = null;
			}
			base.Dispose(disposing);
		}

		private sealed class MessageObserver : ValidationMessageObserver
		{
			private readonly CompilerErrorCollection errors;

			public MessageObserver(CompilerErrorCollection errors) { this.errors = errors; }

			protected override void OnValidationMessageAdded(ValidationMessage addedMessage)
			{
				this.errors.Add(new CompilerError(addedMessage.File, addedMessage.Line, addedMessage.Column, addedMessage.Code, addedMessage.Description) { IsWarning = addedMessage.Type != ViolationType.Error });
			}
		}
	}
}
