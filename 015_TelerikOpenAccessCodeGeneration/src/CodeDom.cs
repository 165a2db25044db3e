using System.CodeDom;
using System.CodeDom.Compiler;
using System.Linq;
using System.Collections.Generic;

namespace Telerik.OpenAccess.CodeGeneration
{
	/// <summary>
	/// Represents a code generation element based on a CodeDom compile unit.
	/// Provides some internal "hooks" to library functionality for hiding the CodeDom, 
	/// while still allowing modifications by the library consumer.
	/// </summary>
	public class CodeDom : CodeDecoratedElement
	{
		private List<CodeNamespace> namespaces;

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeDom" /> class and associates it with the specified
        /// context.
		/// </summary>
        internal CodeDom(LanguageContext context) : base(context) {
			this.namespaces = new List<CodeNamespace>();
		}

		#region Namespace members

		/// <summary>
		/// Gets or sets the namespaces for this CodeDom generator.
		/// </summary>
		/// <value>The namespaces.</value>
		public List<CodeNamespace> Namespaces {
			get { return this.namespaces; }
			set { this.namespaces = value; }
		}


		/// <summary>
		/// Creates a new namespace and adds it to the namespaces.
		/// No need for Add methods for namespaces as they are automatically added.
		/// </summary>
		public CodeNamespace CreateNamespace() {
			return new CodeNamespace(this, context);
		}

		/// <summary>
		/// Adds the given namespace to the collection of namespaces to be generated.
		/// </summary>
		/// <param name="codeNamespace">The code namespace.</param>
		public void AddNamespace(CodeNamespace codeNamespace) {
			namespaces.Add(codeNamespace);
		}

		/// <summary>
		/// Removes the given namespace from the collection of namespaces to be generated.
		/// </summary>
		/// <param name="codeNamespace">The code namespace.</param>
		public void RemoveNamespace(CodeNamespace codeNamespace) {
			namespaces.Remove(codeNamespace);
		}

		#endregion
	}
}
