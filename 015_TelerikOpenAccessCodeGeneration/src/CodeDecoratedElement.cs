using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace Telerik.OpenAccess.CodeGeneration
{
	/// <summary>
	/// Base abstract class for all code generation elements, such as classes, properties, methods, etc.
	/// </summary>
	public abstract class CodeDecoratedElement : CodeElement
	{
		/// <summary>
		/// Both lists are created in the constructor, but the public setters can replace them with
		/// null, after which GetStatement and AddAttribute would throw.
		/// </summary>
		private List<CodeComment> comments;
		private List<CodeAttribute> attributes;

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeDecoratedElement" /> class and associates it with the specified 
        /// code file context.
		/// </summary>
		/// <param name="context">the code file context to associate the element with</param>
        internal CodeDecoratedElement(LanguageContext context) : base(context) {
			this.attributes = new List<CodeAttribute>();
			this.comments = new List<CodeComment>();
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeDecoratedElement" /> class.
        /// </summary>
        public CodeDecoratedElement()
            : this(null) {
        }

		/// <summary>
		/// Gets the list of comments associated with this element.
		/// </summary>
		/// <value>The comments.</value>
		public List<CodeComment> Comments {
			get { return comments; }
			set { comments = value; }
		}

        /// <summary>
		/// Gets the attributes of this code element.
		/// </summary>
		/// <value>The attributes.</value>
		public List<CodeAttribute> Attributes {
            get { return attributes; }
            set { attributes = value; }
		}

		/// <summary>
		/// Creates a new code attribute with no parameters.
		/// </summary>
		/// <returns>A new code attribute with no parameters.</returns>
		public CodeAttribute CreateAttribute() {
			// An empty array rather than null, so the attribute always has a parameter array to
			// enumerate.
			return new CodeAttribute(this.context, new CodeParameter[0]);
		}

		/// <summary>
		/// Creates a code attribute with the specified parameters.
		/// Creates code attribute which shows as:  <c>[<i>attributeName</i>(<i>parameters</i>)]</c>.
		/// </summary>
		/// <param name="parameters">The parameters for the attribute.</param>
		/// <returns>
		/// 	<c>CodeAttribute</c>
		/// </returns>
		public CodeAttribute CreateAttribute(params CodeParameter[] parameters) {
			// The array is passed as given, so a caller passing an explicit null array passes null
			// on.
			return new CodeAttribute(this.context, parameters);
		}

		/// <summary>
		/// Adds the specified code attribute to the attribute collection of this element.
		/// </summary>
		/// <param name="attribute">The attribute to be added.</param>
		public virtual void AddAttribute(CodeAttribute attribute) {
			// No duplicate check: adding the same attribute twice emits it twice.
			attributes.Add(attribute);
		}
	}
}
