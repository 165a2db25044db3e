/*
 * Two constructors that pass a name, a value and optionally a type straight to the CodeParameter
 * base.
 */
namespace Telerik.OpenAccess.CodeGeneration
{
    public class CodeConstructorParameter : CodeParameter
    {
        public CodeConstructorParameter(string name, string value)
            : base(name, value)
        {
        }

        public CodeConstructorParameter(string name, string value, string type)
            : base(name, value, type)
        {
        }
    }
}
