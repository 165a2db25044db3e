using System.CodeDom;
using System.CodeDom.Compiler;
using System.Data;
using System.Linq;
using System;

namespace Telerik.OpenAccess.CodeGeneration
{
	/// <summary>
	/// Encapsulates extensions specific to OA domain methods.
	/// NOTE: This should ideally go into a separate class library so as to not include these in the OALINQCodeGen library.
	/// </summary>
	public class CodeDomainMethod : CodeFunction {
		/// <summary>
		/// Parameters are added after the base has run with an empty array, so the base constructor
		/// sees none of them.
		/// </summary>
		public CodeDomainMethod(System.Collections.Generic.IEnumerable<CodeParameter> parameters) : base(new CodeParameter[0]) {
			this.Parameters.AddRange(parameters);
		}
		/// <summary>
		/// Gets the <see cref="CodeDomainMethodParameter">CodeDomainMethodParameters</see> 
		/// from the <see cref="Parameters">list of function parameters.</see>
		/// </summary>
		public CodeDomainMethodParameter[] DomainMethodParameters {
			// Returns a new array on each call, holding only the parameters that are domain method
			// parameters, in order.
			get { return this.Parameters.OfType<CodeDomainMethodParameter>().ToArray(); }
		}
		/// <summary>
		/// Gets or sets whether this method is an SQL function or not.
		/// </summary>
		/// <value><c>true</c> if this method is an SQL function; otherwise an SQL stored procedure and <c>false</c>.</value>
		public bool IsFunction { get; set; }

		/// <summary>
		/// Gets or sets whether this method is Deterministic or not.
		/// NOTE: Used only for function-typed domain methods so as to set the scalar function flag accordingly.
		/// </summary>
		/// <value><c>true</c> if this method is Deterministic; otherwise, <c>false</c>.</value>
		public bool IsDeterministic { get; set; }


        /// <summary>
		/// Gets or sets the name of the SQL object (i.e. stored procedure or function)
		/// that this method invokes. 
		/// </summary>
		/// <value>The name of the SQL object.</value>
		public string SqlObjectName { get; set; }

        /// <summary>
        /// Gets or sets the SQL object name.
        /// </summary>
        /// <value>The name of the SQL object from database.</value>
        public string ValidSqlObjectName { get; set; }

		/// <summary>
		/// Gets or sets the order of the result set to process.
		/// Only applicable if HasMultipleResultSet=true.
		/// </summary>
		/// <value>The index of the result set.</value>
        public int? ResultSetSequence { get; set; }

		/// <summary>
		/// Gets or sets whether this method has multiple result set 
		/// generated from the SQL object. 
		/// </summary>
		/// <value><c>true</c> if this method has multiple result sets; otherwise, <c>false</c>.</value>
		public bool HasMultipleResultSet { get; set; }

		/// <summary>
		/// Gets or sets whether the generated Domain method should have a 
		/// <i>return</i> capability overloa.
		/// NOTE: If this is set along with a <see cref="ReturnParameter"/> value, 
		/// then the return method will return the output parameter.
		/// </summary>
		/// <value><c>true</c> if the generated Domain method will contain a <i>return</i> overload; otherwise, <c>false</c>.</value>
		public bool GenerateReturnValueOverload { get; set; }

		/// <summary>
		/// Gets or sets the return parameter for a function.
		/// NOTE: Will take precendence over <see cref="GenerateReturnValueOverload"/> 
		/// property if both values are set.
		/// </summary>
		/// <value>The domain method return parameter.</value>
        public CodeDomainMethodParameter ReturnParameter { get; set; }

        /// <summary>
        /// Gets or sets the type of the result.
        /// </summary>
        /// <value>The type of the result.</value>
        public string ResultType { get; set; }

    }

    /// <summary>
    /// Represents an OA-specific domain method parameter
    /// </summary>
    public class CodeDomainMethodParameter : CodeParameter {
        /// <summary>
        /// Null means not set explicitly; the getters then derive a value.
        /// </summary>
        FieldDirection? direction;
        ParameterDirection? dataDirection;
        string variableName;

        /// <summary>
        /// A null type name is passed on, so Type falls back to the CLR type's short name.
        /// </summary>
        public CodeDomainMethodParameter(string name, Type clrType)
            : base(name, null, null) {
			this.ClrType = clrType;
			// Set after construction; DataDirection is not cached yet, so it will reflect a later
			// Mode change until first read.
			this.Mode = ParameterMode.In;
		}

		/// <summary>
		/// Gets or sets the name of the SQL object (i.e. stored procedure or function)
		/// that this method invokes. 
		/// </summary>
		/// <value>The name of the SQL object.</value>
		public string SqlObjectName { get; set; }

		/// <summary>
		/// Gets or sets the underlying OpenAccess type.
		/// </summary>
		/// <value>The type of the DB.</value>
        public OpenAccessType OpenAccessType { get; set; }

		/// <summary>
		/// Gets or sets the underlying DB column data type.
		/// </summary>
		/// <value>The type of the DB.</value>
        public DbType DbType { get; set; }

		/// <summary>
		/// Gets or sets the mode of the parameter.
		/// </summary>
		/// <value>
		/// <c>In</c>,
		/// <c>Out</c> or
		/// <c>InOut</c>
		/// </value>
        public ParameterMode Mode { get; set; }

		/// <summary>
		/// Gets or sets the length of the <i>out</i> parameter.
		/// NOTE: Only applies if the parameter mode is of type
		/// <c>Out</c>.
		/// </summary>
        public int? Length { get; set; }

		/// <summary>
		/// Gets or sets whether the parameter is by value, or by reference 
		/// (ref, out, etc.).
		/// Maps to the <see cref="System.CodeDom.FieldDirection"/> enumeration.
		/// </summary>
		/// <value>The parameter direction (in, out, ref, etc.).</value>
        public override FieldDirection Direction {
            get {
                // Not cached, so this follows DataDirection changes until Direction is set
                // explicitly.
                if (!this.direction.HasValue) {
                    switch (this.DataDirection) {
                        case ParameterDirection.Output:
                        case ParameterDirection.InputOutput:
                            // Output maps to ref rather than out, so the generated call passes a
                            // value in as well.
                            return FieldDirection.Ref;
                        case ParameterDirection.ReturnValue:
                            // A ReturnValue parameter is emitted as an out parameter.
                            return FieldDirection.Out;
                        default:
                            return FieldDirection.In;
                    }
                }
                return this.direction.Value;
            }
            set { this.direction = value; }
        }

        /// <summary>
        /// Gets or sets the parameter direction (as a <see cref="ParameterDirection"/> instance).
        /// </summary>
        /// <value>The direction of this parameter.</value>
        public ParameterDirection DataDirection {
            get {
                // Cached on first read: changing Mode afterwards no longer affects DataDirection
                // or the derived Direction.
                if (!this.dataDirection.HasValue) {
                    switch (this.Mode) {
                        case ParameterMode.InOut:
                            this.dataDirection = ParameterDirection.InputOutput;
                            break;
                        case ParameterMode.Out:
                            this.dataDirection = ParameterDirection.Output;
                            break;
                        default:
                            this.dataDirection = ParameterDirection.Input;
                            break;
                    }
                }
                return this.dataDirection.Value;
            }
            set { this.dataDirection = value; }
        }

		/// <summary>
        /// Gets whether this parameters' database native type is a result set cursor.
        /// NOTE: OpenAccessType for a cursor is <c>OpenAccessType.Cursor</c>.
		/// </summary>
        /// <value><c>true</c> if this instance is a cursor; otherwise, <c>false</c>.</value>
        public bool IsCursor {
            get { return this.OpenAccessType == OpenAccessType.Cursor; }
        }

        /// <summary>
        /// Gets whether this parameter is an out parameter or not (i.e. a 
        /// value can be transferred via this parameter instance.
        /// </summary>
        /// <value><c>true</c> if this instance is an out parameter; otherwise, <c>false</c>.</value>
        public bool IsOutParameter {
            // True for both Out and InOut modes.
            get { return this.Mode != ParameterMode.In; }
        }

		/// <summary>
		/// Gets or sets the parameter prefix.
		/// </summary>
		/// <value>The parameter prefix.</value>
		public string ParameterPrefix { get; set; }

		/// <summary>
		/// Gets the name of the variable that this parameter represents. 
		/// If not explicitly set calculated from <see cref="CodeElement.Name">Name</see> property.
		/// NOTE: For example, if the parameter name is <i>param1</i> 
		/// then the variable name is <i>parameterParam1</i>.
		/// </summary>
		/// <value>The name of the variable.</value>
		public string VariableName {
			get {
				if (String.IsNullOrEmpty(variableName)) {
					// Throws on a null or empty Name. Example: "param1" becomes "parameterParam1".
					variableName = "parameter" + Char.ToUpper(this.Name[0]) + this.Name.Substring(1);
				}
				return this.variableName;
			}
			set { variableName = value; }
		}
	}
}
