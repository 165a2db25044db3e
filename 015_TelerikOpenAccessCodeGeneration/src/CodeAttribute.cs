using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Linq;

namespace Telerik.OpenAccess.CodeGeneration
{
    public class CodeAttribute : CodeElement
    {
        private System.Collections.Generic.List<CodeParameter> parameters;

        private CodeParameter.ParameterComparer comparer = new CodeParameter.ParameterComparer();
        /// <summary>
        /// Creates a new instance of <see cref="CodeAttribute"/> with the given <see cref="LanguageContext"/> and parameters.
        /// </summary>
        internal CodeAttribute(LanguageContext context, params CodeParameter[] parameters)
            : base(context)
        {
            this.parameters = new List<CodeParameter>();
            // Parameters go through AddParameter so the no-duplicates rule also holds for
            // constructor input. For a list of three where the third duplicates the first, the
            // attribute keeps two.
            foreach (CodeParameter parameter in parameters)
            {
                this.AddParameter(parameter);
            }
        }
        /// <summary>
        /// Creates a new instance of <see cref="CodeAttribute"/> with the given <see cref="LanguageContext"/> and parameters.
        /// </summary>
        public CodeAttribute(params CodeParameter[] parameters)
            : this(null, parameters)
        {

        }

        /// <summary>
        /// Gets a collection of <see cref="CodeParameter"/> that represent the attributes parameters
        /// </summary>
        public IList<CodeParameter> Parameters
        {
            // This returns the internal list itself. Adding through it bypasses the duplicate
            // check in AddParameter.
            get { return this.parameters; }
        }

        /// <summary>
        /// Gets the namespace to import, containing an AttributeUsageAttribute on it
        /// </summary>
        public string ImportNamespace { get; set; }

        /// <summary>
        /// Gets the code representation of the attribute for the target <see cref="System.CodeDom.Compiler.CodeDomProvider"/>.
        /// </summary>
        public CodeAttributeDeclaration Declaration
        {
            // The declaration is rebuilt on every read, so it reflects the current parameter list.
            get { return this.GetDeclaration(); }
        }

        /// <summary>
        /// Adds a named paramater to the collection of parameters, if it does not already exist in it
        /// </summary>
        /// <param name="name">The name of the parameter</param>
        /// <param name="type">The parameter type</param>
        /// <returns>A boolean value indicating whether the parameter was added to the collection</returns>
        public bool AddParameter(string name, string type)
        {
            return this.AddParameter(new CodeParameter(name, type));
        }


        /// <summary>
        /// Adds the named paramater instance to the collection of parameters, if it does not already exist in it
        /// </summary>
        /// <param name="parameter">The parameter instance to add</param>
        /// <returns>A boolean value indicating whether the parameter was added to the collection</returns>
        public bool AddParameter(CodeParameter parameter)
        {
            // Duplicates are detected with ParameterComparer, not with reference equality. An
            // equal parameter that is a different instance is still rejected, and the method
            // returns false.
            if (this.parameters.Contains(parameter, this.comparer))
            {
                return false;
            }

            this.parameters.Add(parameter);
            return true;
        }

        /// <summary>
        /// Removes a named paramater from the collection of parameters
        /// </summary>
        /// <param name="parameter">The parameter instance to remove</param>
        public void RemoveParameter(CodeParameter parameter)
        {
            // Remove uses the list's default equality, not the comparer that AddParameter uses.
            // Passing an instance that the comparer treats as equal may therefore remove nothing.
            this.parameters.Remove(parameter);
        }

        /// <summary>
        /// Gets a value indicating whether the current element can generate it's full signature through model driven interactions.
        ///  false in case of an <see cref="CodeAttribute"/>.
        /// </summary>
        public override bool CanGenerateFullSignature
        {
            get { return false; }
        }

        internal CodeAttributeDeclaration GetDeclaration()
        {
            // The capacity is an upper bound, since only constructor parameters are kept.
            List<CodeAttributeArgument> arguments = new List<CodeAttributeArgument>(this.parameters.Count);
            for(int i = 0; i < this.parameters.Count; i++)
            {
                // Only constructor parameters become arguments. Any other kind of CodeParameter in
                // the list is left out of the declaration, so a parameter that is in the list can
                // still be absent from the generated attribute.
                if(this.parameters[i] is CodeConstructorParameter)
                {
                     // Each argument is emitted as a named argument whose value is a primitive
                     // expression. The argument keeps the parameter's Name and takes its Value, in
                     // list order.
                     arguments.Add(new CodeAttributeArgument(this.parameters[i].Name, new CodePrimitiveExpression(this.parameters[i].Value)));
                }
                
            }
            CodeAttributeDeclaration declaration = new CodeAttributeDeclaration(this.Name, arguments.ToArray());
            return declaration;
        }
    }
}
