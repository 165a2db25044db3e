/*
 * Models a generated function (a name, return type, modifiers and parameter list) and turns it
 * into a CodeDOM method for the language chosen in its context. Parameters are kept in order and
 * de-duplicated with CodeParameter.ParameterComparer as they are added. GetDeclaration builds the
 * CodeMemberMethod, and SetMethodModifiers maps the access and inheritance settings onto
 * MemberAttributes bits. GetFullSignature hands that declaration to the context to write out code.
 * FunctionComparer treats two functions as equal when their names and ordered parameter lists
 * match.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telerik.OpenAccess.CodeGeneration
{
    public class CodeFunction : CodeDecoratedElement
    {
        private CodeParameter.ParameterComparer comparer;
        private List<CodeParameter> parameters;
        private bool @partial = true;

        /// <summary>
        /// Parameters go through AddParameter, so a duplicate in the array is dropped without an
        /// error and only its first occurrence is kept.
        /// </summary>
        internal CodeFunction(LanguageContext context, params CodeParameter[] parameters)
            : base(context)
        {
            this.comparer = new CodeParameter.ParameterComparer();
            this.parameters = new List<CodeParameter>();
            foreach (CodeParameter parameter in parameters)
            {
                this.AddParameter(parameter);
            }
        }

        public CodeFunction(params CodeParameter[] parameters)
            : this((LanguageContext)null, parameters)
        {
        }

        public MemberInheritanceModifier FunctionInheritanceModifier { get; set; }

        public MemberAccessModifier FunctionAccessModifier { get; set; }

        public string ReturnType { get; set; }

        public Telerik.Data.Dsl.DomainFunctionType FunctionType { get; set; }

        public virtual bool Partial
        {
            get
            {
                return this.@partial;
            }
            set
            {
                if (this.@partial != value)
                {
                    this.@partial = value;
                }
            }
        }

        /// <summary>
        /// This is the live list, so items added to it directly skip the duplicate check in
        /// AddParameter.
        /// </summary>
        public List<CodeParameter> Parameters
        {
            get
            {
                return this.parameters;
            }
        }

        internal List<CodeParameter> ParametersInternal
        {
            get
            {
                return this.parameters;
            }
        }

        public bool AddParameter(string name, string type)
        {
            return this.AddParameter(new CodeParameter(name, type));
        }

        /// <summary>
        /// Returns false and leaves the list unchanged when ParameterComparer finds an equal
        /// parameter already present.
        /// </summary>
        public bool AddParameter(CodeParameter parameter)
        {
            if (this.parameters.Contains(parameter, this.comparer))
            {
                return false;
            }
            this.parameters.Add(parameter);
            return true;
        }

        public void RemoveParameter(CodeParameter parameter)
        {
            // Uses the list's default equality, not ParameterComparer.
            this.parameters.Remove(parameter);
        }

        internal CodeMemberMethod GetDeclaration()
        {
            CodeMemberMethod method = new CodeMemberMethod();
            method.Name = this.Name;

            // When Partial is true, the keyword is put into the return type text, so "void"
            // becomes "partial void" in C# or "Partial void" in Visual Basic. Any other
            // SelectedLanguage gets no prefix. The context is read here whenever Partial is true.
            string returnType = string.Empty;
            if (this.Partial)
            {
                if (this.context.SelectedLanguage == "CSharp")
                {
                    returnType += "partial ";
                }
                else if (this.context.SelectedLanguage == "VisualBasic")
                {
                    returnType += "Partial ";
                }
            }
            returnType += this.ReturnType;
            method.ReturnType = new CodeTypeReference(returnType);

            this.SetMethodModifiers(method);

            foreach (CodeParameter parameter in this.Parameters)
            {
                method.Parameters.Add(parameter.GetDeclarationExpression());
            }
            foreach (CodeComment comment in this.Comments)
            {
                method.Comments.Add(comment.GetStatement());
            }
            foreach (CodeAttribute attribute in this.Attributes)
            {
                method.CustomAttributes.Add(attribute.GetDeclaration());
            }
            return method;
        }

        private void SetMethodModifiers(CodeMemberMethod temp)
        {
            // Clears the scope bits and then XORs in Final, so the scope starts as Final whatever
            // it was before.
            temp.Attributes = (temp.Attributes & ~MemberAttributes.ScopeMask) ^ MemberAttributes.Final;

            switch (this.FunctionAccessModifier)
            {
                case MemberAccessModifier.Assembly:
                    temp.Attributes = (temp.Attributes & ~MemberAttributes.AccessMask) | MemberAttributes.Assembly;
                    break;
                case MemberAccessModifier.Private:
                    temp.Attributes = (temp.Attributes & ~MemberAttributes.AccessMask) | MemberAttributes.Private;
                    break;
                case MemberAccessModifier.Family:
                    temp.Attributes = (temp.Attributes & ~MemberAttributes.AccessMask) | MemberAttributes.Family;
                    break;
                case MemberAccessModifier.FamilyOrAssembly:
                    temp.Attributes = (temp.Attributes & ~MemberAttributes.AccessMask) | MemberAttributes.FamilyOrAssembly;
                    break;
                case MemberAccessModifier.Public:
                default:
                    temp.Attributes = (temp.Attributes & ~MemberAttributes.AccessMask) | MemberAttributes.Public;
                    break;
            }

            // Each scope case first clears ScopeMask, so only one scope value is ever set.
            switch (this.FunctionInheritanceModifier)
            {
                case MemberInheritanceModifier.Abstract:
                    // Private is a value inside the access field, not a single flag. For example,
                    // Public (0x6000) & Private (0x5000) gives 0x4000, so this test matches only
                    // when Private was chosen above.
                    if ((temp.Attributes & MemberAttributes.Private) == MemberAttributes.Private)
                    {
                        throw new InvalidOperationException("Having both Abstract and Private modifiers set to a property will result in compilation error.");
                    }
                    temp.Attributes = (temp.Attributes & ~MemberAttributes.ScopeMask) | MemberAttributes.Abstract;
                    break;
                case MemberInheritanceModifier.Final:
                    temp.Attributes = (temp.Attributes & ~MemberAttributes.ScopeMask) | MemberAttributes.Final;
                    break;
                case MemberInheritanceModifier.Static:
                    temp.Attributes = (temp.Attributes & ~MemberAttributes.ScopeMask) | MemberAttributes.Static;
                    break;
                case MemberInheritanceModifier.None:
                default:
                    // After the step at the top, the scope is Final (2), and Final & Static (3)
                    // gives 2. So this branch runs and leaves the method Final, which means not
                    // overridable.
                    if ((temp.Attributes & MemberAttributes.Static) != MemberAttributes.Static)
                    {
                        temp.Attributes = (temp.Attributes & ~MemberAttributes.ScopeMask) ^ MemberAttributes.Final;
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes the generated declaration into the given writer, while the overload below lets
        /// the context pick the output.
        /// </summary>
        public override void GetFullSignature(StringWriter writer)
        {
            this.context.GenerateCodeFromMember(this.GetDeclaration(), writer);
        }

        public override void GetFullSignature()
        {
            this.context.GenerateCodeFromMember(this.GetDeclaration());
        }

        public class FunctionComparer : IEqualityComparer<CodeFunction>
        {
            /// <summary>
            /// Names must match, and the parameters must be equal one by one in the same order, so
            /// f(a, b) and f(b, a) are different.
            /// </summary>
            public bool Equals(CodeFunction x, CodeFunction y)
            {
                if (x.Name == y.Name)
                {
                    if (x.ParametersInternal.Count != y.ParametersInternal.Count)
                    {
                        return false;
                    }
                    CodeParameter.ParameterComparer parameterComparer = new CodeParameter.ParameterComparer();
                    for (int index = 0; index < x.ParametersInternal.Count; index++)
                    {
                        if (!parameterComparer.Equals(x.ParametersInternal[index], y.ParametersInternal[index]))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Hashes the name joined with the parameter types in order, leaving out parameter
            /// names. For example, Load(int, string) hashes the text "Loadintstring". A function
            /// with an empty name hashes to 0.
            /// </summary>
            public int GetHashCode(CodeFunction obj)
            {
                int hash = 0;
                if (obj == null)
                {
                    return 0;
                }
                int nameLength = obj.Name.Length;
                if (nameLength > 0)
                {
                    string signature = obj.Name;
                    foreach (CodeParameter parameter in obj.Parameters)
                    {
                        signature += parameter.Type;
                    }
                    hash = signature.GetHashCode();
                }
                return hash;
            }
        }
    }
}
