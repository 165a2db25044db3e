using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// A file context element, which specifies the using namespace declarations/statements for a specified file.
    /// </summary>
    public class CodeFileUsingBlock : CodeFileElement
    {
		private List<string> namespaces;


		/// <summary>
		/// Initializes a new instance of the <see cref="CodeFileUsingBlock"/> class.
		/// </summary>
		/// <param name="context">The associated code context to be used.</param>
		/// <param name="parameters">The using namespaces to be added initially.</param>
		internal CodeFileUsingBlock(LanguageContext context, params string[] parameters) : base(context) {
			// Initial namespaces go through AddNamespace, so duplicates in the arguments are
			// dropped.
			namespaces = new List<string>();
			foreach (string n in parameters)
				AddNamespace(n);
		}

		/// <summary>
		/// Gets the list of using namespaces this using block contains.
		/// Does not include those that were not added by the user (such as 'System').
		/// </summary>
		/// <value>The namespaces.</value>
		public IEnumerable<string> Namespaces {
			get { return namespaces; }
		}

		/// <summary>
		/// Adds a namespace to this using block.
		/// If the namespaces already existed in this collection, it is not added.
		/// </summary>
		/// <param name="ns">The namespace to be added.</param>
        /// <returns><c>true</c> if the {ns} string was not already existing in the list; otherwise, <c>false</c>.</returns>
        public bool AddNamespace(string ns) {
            // Comparison is ordinal and case-sensitive, so "System.Linq" and "system.linq" are
            // both kept.
            if (namespaces.Contains(ns)) {
                return false;
            }
            namespaces.Add(ns);
            return true;
        }

		/// <summary>
		/// Removes a namespace from this using block.
		/// </summary>
		/// <param name="ns">The namespace to be removed.</param>
		public void RemoveNamespace(string ns) {
			namespaces.Remove(ns);
		}

		/// <summary>
        /// Gets a value indicating whether this element can be generated as a full signature on its own. In this case, always <c>false</c>.
		/// </summary>
        /// <value>true if this element can be generated as a full signature on its own; otherwise, false.</value>
        public override bool CanGenerateFullSignature {
			// A using block is emitted only through GetDeclaration, never on its own.
			get { return false; }
		}


        /// <summary>
        /// Gets a collection of the declared namespaces
        /// </summary>
        internal List<CodeNamespaceImport> GetDeclaration() {
            // Imports come out in insertion order.
            List<CodeNamespaceImport> imports = new List<CodeNamespaceImport>(namespaces.Count);
            for (int i = 0; i < namespaces.Count; i++) {
                imports.Add(new CodeNamespaceImport(namespaces[i]));
            }
            return imports;
        }


    }
}
