using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;

namespace Telerik.OpenAccess.CodeGeneration
{
	/// <summary>
	/// Represents a code generation element, which is a parameter.
    /// Provides some internal "hooks" to library functionality for hiding the CodeDom, 
    /// while still allowing modifications by the library consumer.
	/// </summary>
    public class CodeParameter : CodeTypeElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CodeParameter" /> class.
		/// </summary>
		/// <param name="name">The name identifier for this parameter.</param>
		/// <param name="value">The parameter value.</param>
		/// <param name="typeName">Name of the parameter type.</param>
		/// <param name="context">the code context this element would be associated with</param>
        internal CodeParameter(string name, string value, string typeName, LanguageContext context)
            : base(context) {
            // Type is set through the property, so a null typeName leaves it to fall back to
            // ClrType when read.
            this.Type = typeName;
			this.Value = value;
			this.Name = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeParameter" /> class.
		/// </summary>
		/// <param name="name">The name identifier for this parameter.</param>
		/// <param name="value">The parameter value.</param>
		/// <param name="typeName">Name of the parameter type.</param>
        public CodeParameter(string name, string value, string typeName)
            : this(name, value, typeName, null) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CodeParameter" /> class.
		/// </summary>
		/// <param name="name">The name identifier for this parameter.</param>
		/// <param name="value">The parameter value.</param>
        public CodeParameter(string name, string value)
            : this(name, value, "System.String", null) {
		}


        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        /// <value>The parameter value.</value>
        public string Value { get; set; }

		/// <summary>
		/// Gets or sets whether the parameter is by value, or by reference 
		/// (ref, out, etc.).
		/// Maps to the <see cref="System.CodeDom.FieldDirection"/> enumeration.
		/// </summary>
		/// <value>The parameter direction (in, out, ref, etc.).</value>
		public virtual FieldDirection Direction { get; set; }

		#region Code Generation

		/// <summary>
		/// Gets the full statement for this parameter.
		/// NOTE: This is only an internal function for hooking to CodeDom capabilities.
		/// </summary>
		/// <returns>The CodeDom declaration statement.</returns>
		internal CodeParameterDeclarationExpression GetDeclarationExpression() {
			CodeParameterDeclarationExpression parameter = new CodeParameterDeclarationExpression(
				this.Type, this.Name);
			// Read through the virtual property, so a subclass's derived direction is what gets
			// emitted.
			parameter.Direction = this.Direction;
			return parameter;
		}

        /// <summary>
        /// Gets the full signature of this parameter.
        /// </summary>
        public override void GetFullSignature(StringWriter writer) {
            this.context.GenerateCodeFromExpression(this.GetDeclarationExpression(), writer);
        }

        /// <summary>
        /// Gets the full signature of this parameter.
        /// </summary>
        public override void GetFullSignature() {
            this.context.GenerateCodeFromExpression(this.GetDeclarationExpression());
        }

        public class ParameterComparer : IEqualityComparer<CodeParameter> {

            public bool Equals(CodeParameter x, CodeParameter y) {
                // Equality is by name only; two parameters with the same name but different types
                // are treated as equal.
                return x.Name == y.Name;
            }

            public int GetHashCode(CodeParameter obj) {
                int result = 0;
                if (obj == null) return 0;

                // Throws for a non-null parameter whose Name is null.
                int strLength = obj.Name.Length;
                if (strLength > 0) obj.Name.GetHashCode();
                return result;
            }
        }

		#endregion
	}
}
