using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.CodeGeneration {
	/// <summary>
	/// Represents a code generation element which has a type (such as property, field, etc.).
	/// </summary>
	public abstract class CodeTypeElement : CodeDecoratedElement {
		string type;

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeTypeElement" /> class and associates it with the 
		/// specified code file context.
		/// </summary>
		/// <param name="context">the code file context to associate the element with</param>
        internal CodeTypeElement(LanguageContext context) : base(context) {
        }

		/// <summary>
		/// Gets or sets the name of the type for use with this element.
		/// </summary>
		/// <value>The type of the element name.</value>
		public string Type {
			get {
				// The CLR type name is cached into the field on first read, so a later ClrType
				// change does not update Type unless Type is cleared.
				if (String.IsNullOrEmpty(type) && this.ClrType != null)
					type = this.ClrType.Name;
				return type;
			}
			set { type = value; }
		}

		/// <summary>
		/// Gets or sets the underlying <see cref="Type"/> class.
		/// </summary>
		/// <value>The <see cref="Type"/> of this element.</value>
		public Type ClrType { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this element is of type <see cref="IEnumerable" />.
		/// </summary>
		/// <value><c>true</c> if this property is of type IEnumerable; otherwise, <c>false</c>.</value>
		public bool IsIEnumerable { get; set; }

		/// <summary>
		/// Gets or sets whether this element is of type <see cref="IQueryable" />.
		/// </summary>
		/// <value><c>true</c> if this property is of type IQueryable; otherwise, <c>false</c>.</value>
        public bool IsIQueryable { get; set; }

        /// <summary>
        /// Collects namespaces needed by this element's attributes; the set drops duplicates.
        /// </summary>
        HashSet<string> importNamespaces = new HashSet<string>();

        public HashSet<string> ImportNamespaces {
            get { return this.importNamespaces; }
        }

        /// <summary>
		/// Adds an attribute for this element.
		/// </summary>
		/// <param name="attribute">the attribute to be added</param>
		public override void AddAttribute(CodeAttribute attribute) {
            base.AddAttribute(attribute);
            // Blank or whitespace namespaces are skipped, and the attribute is added to the list
            // before this check either way.
            if (!string.IsNullOrWhiteSpace(attribute.ImportNamespace))
                this.importNamespaces.Add(attribute.ImportNamespace);
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is generic.
		/// </summary>
		/// <value><c>true</c> if this instance is generic; otherwise, <c>false</c>.</value>
		public bool IsGeneric { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is nullable.
		/// </summary>
		/// <value><c>true</c> if this instance is nullable; otherwise, <c>false</c>.</value>
		public bool IsNullable { get; set; }

		/// <summary>
		/// Gets or sets the underlying type. Only applicable if IsNullable is true.
		/// </summary>
		/// <value>The underlying type.</value>
        public Type UnderlyingGenericType { get; set; }

        /// <summary>
        /// Gets the type generic arguments.
        /// </summary>
        /// <value>The type generic arguments.</value>
        public IEnumerable<Type> GenericArguments { get; set; }
	}
}
