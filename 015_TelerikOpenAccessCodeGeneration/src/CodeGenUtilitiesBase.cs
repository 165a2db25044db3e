/*
 * Gives code-generation templates a base for language-specific text helpers, with each instance
 * helper passing a code model element to the LanguageContext given at construction and returning
 * the string it produces. GetOperationParameters instead calls a static LanguageContext member, so
 * its result does not involve the stored context.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.CodeGeneration;

namespace Telerik.OpenAccess.CodeGeneration
{
    public abstract class CodeGenUtilitiesBase
    {
        /// <summary>
        /// Modifier keywords for templates to emit; nothing in this class reads them.
        /// </summary>
        public const string AbstractClassModifier = "abstract";

        public const string SealedClassModifier = "sealed";

        /// <summary>
        /// Set only by the constructor; the instance helpers reach it through Context.
        /// </summary>
        LanguageContext context;

        public CodeGenUtilitiesBase(LanguageContext context)
        {
            this.context = context;
        }

        public LanguageContext Context
        {
            get { return context; }
        }

        public string GetImplementedTypes(CodeClass codeClass)
        {
            return Context.GetImplementedTypes(codeClass);
        }

        public string GetImplementedInterfaces(CodeInterface codeInterface)
        {
            return Context.GetImplementedInterfaces(codeInterface);
        }

        public string GetInterfaceOperationSignature(CodeFunction function)
        {
            return Context.GetInterfaceOperationSignature(function);
        }


        public string GetOperationSignature(CodeFunction function)
        {
            return Context.GetOperationSignature(function);
        }

        public string GetPartialOperationSignature(CodeFunction function)
        {
            return Context.GetPartialOperationSignature(function);
        }

        public string GetOperationParameters(IEnumerable<CodeParameter> parameters)
        {
            // Static call on the type, so the stored context is not passed along.
            return LanguageContext.GetOperationParameters(parameters);
        }
    }
}
