/*
 * Prepares a C# Global class for Web API set-up. A non-partial class declaration is rewritten as
 * partial, and a this.ConfigureWebApi() call is inserted at the start of Application_Start when
 * none is present. Content with no Global class declaration, partial or not, is returned
 * unchanged.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;
    using System.Text.RegularExpressions;
    using Telerik.OpenAccess.Extensibility;

    public class GlobalAsaxWebApiPatcherCs : GlobalAsaxPatcherCSBase, ICodePatcher
    {
        public string Patch(string fileContent)
        {
            if (String.IsNullOrWhiteSpace(fileContent))
            {
                throw new ArgumentNullException("fileContent");
            }

            var patchedContent = fileContent;

            var nonPartialClassRegex = this.GetGlobalAsaxDefinitionRegex(false);
            var matches = nonPartialClassRegex.Matches(patchedContent);
            if (matches.Count == 0)
            {
                // could already be a partial class; if there is no Global class at all, we should do nothing
                var partialClassRegex = this.GetGlobalAsaxDefinitionRegex(true);
                if (!partialClassRegex.IsMatch(patchedContent))
                {
                    return patchedContent;
                }
            }

            // When the class is already partial, this Replace matches nothing and leaves the text
            // as it is. A non-partial declaration is rewritten with four spaces of indentation,
            // whatever its original indent.
            patchedContent = nonPartialClassRegex.Replace(patchedContent, @"    public partial class Global :");

            int bodyStart;
            // The body is taken from the patched text so that bodyStart points into the string
            // that receives the insert.
            var applicationStartMethodBody = this.GetApplicationStartMethodBody(patchedContent, out bodyStart);

            //ConfigureWebApi
            var configureCallIndex =
                new Regex(@"^\s+(this\.)?ConfigureWebApi\(\);", RegexOptions.Multiline);
            // A call counts as present when it starts a line of the body, with or without "this.".
            if (!configureCallIndex.IsMatch(applicationStartMethodBody))
            {
                patchedContent = patchedContent.Insert(bodyStart, "           this.ConfigureWebApi();" + Environment.NewLine + Environment.NewLine);
            }
            return patchedContent;
        }
    }
}
