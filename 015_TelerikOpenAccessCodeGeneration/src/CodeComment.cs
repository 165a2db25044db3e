using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;

namespace Telerik.OpenAccess.CodeGeneration
{
	/// <summary>
	/// Represents a code generation element, which is a comment.
    /// Provides some internal "hooks" to library functionality for hiding the CodeDom, 
    /// while still allowing modifications by the library consumer.
	/// </summary>
    public class CodeComment : CodeElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CodeComment" /> class.
		/// </summary>
		internal CodeComment(LanguageContext context) : base(context)
		{
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeComment" /> class associated 
		/// with a code file context.
		/// </summary>
        internal CodeComment(LanguageContext context, string text)
            : this(context) {
            this.Text = text;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeComment"/> class.
        /// </summary>
        public CodeComment()
            : base(null) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeComment"/> class.
        /// </summary>
        /// <param name="text">The text string of the comment.</param>
        public CodeComment(string text)
            : this(null, text) {
        }

		/// <summary>
		/// Gets or sets the text string of this comment.
		/// </summary>
		/// <value>The text.</value>
		public string Text { get; set; }

		#region Code Generation

		/// <summary>
		/// Gets the full statement for this comment.
		/// NOTE: This is only an internal function for hooking to CodeDom capabilities.
		/// </summary>
		/// <returns>The CodeDom comment statement.</returns>
		internal CodeCommentStatement GetStatement() {
			// False marks this as a plain comment rather than a documentation comment, so no ///
			// prefix is emitted.
			System.CodeDom.CodeComment comment = new System.CodeDom.CodeComment(this.Text, false);
			return new CodeCommentStatement(comment);
		}

        /// <summary>
        /// Gets the full signature of this comment.
        /// </summary>
        public override void GetFullSignature(StringWriter writer) {
            // Needs a non-null context; comments built with the public constructors have none.
            this.context.GenerateCodeFromStatement(this.GetStatement(), writer);
        }

        /// <summary>
        /// Gets the full signature of this comment.
        /// </summary>
        public override void GetFullSignature() {
            this.context.GenerateCodeFromStatement(this.GetStatement());
        }
		#endregion
	}
}
