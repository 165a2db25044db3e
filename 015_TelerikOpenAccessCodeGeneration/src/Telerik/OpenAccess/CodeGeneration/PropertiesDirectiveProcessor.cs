/*
 * Emits one assignment into the post-initialization code of a generated template class. The
 * statement is built as a CodeDOM tree and rendered by the caller's language provider, so the text
 * appended to codeBuffer is in whatever language that provider writes.
 */
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Handles the "property" directive like MetaModelPropertiesProcessor, but fills the generated
    /// "_generated" field from the argument of the same name in TextTemplatingHost.Arguments of the
    /// current host instead of the logical call context.
    /// </summary>
    public class PropertiesDirectiveProcessor : MetaModelPropertiesProcessor
    {
        protected override string FriendlyName => "PropertiesProcessor";

        protected override void GeneratePostInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
        {
            // A directive this processor does not support, or a missing language provider, adds
            // nothing to the buffer.
            if (!this.IsDirectiveSupported(directiveName) || languageProvider == null)
            {
                return;
            }

            // requiresArguments must hold both name and type; the indexer throws when either is
            // missing.
            string name = requiresArguments["name"];
            // this._generatedName = (type)TextTemplatingHost.CurrentHost.Arguments["name"].Value;
            CodeExpression arguments = new CodePropertyReferenceExpression(
                new CodePropertyReferenceExpression(new CodeTypeReferenceExpression(typeof(TextTemplatingHost)), "CurrentHost"),
                "Arguments");
            CodeExpression value = new CodePropertyReferenceExpression(
                new CodeIndexerExpression(arguments, new CodePrimitiveExpression(name)),
                "Value");
            // For name Model and type Meta, the C# output reads roughly this._generatedModel =
            // ((Meta)(TextTemplatingHost.CurrentHost.Arguments["Model"].Value));
            CodeStatement assign = new CodeAssignStatement(
                new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_generated" + name),
                new CodeCastExpression(new CodeTypeReference(requiresArguments["type"]), value));

            // The writer appends straight to codeBuffer and uses the invariant culture.
            using (var writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
            {
                languageProvider.GenerateCodeFromStatement(assign, writer, new CodeGeneratorOptions());
            }
        }
    }
}
