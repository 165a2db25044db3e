/*
 * Prepares a VB Global_asax class for Web API set-up. A non-partial class declaration is rewritten
 * as partial, and a Me.ConfigureWebApi() call is inserted at the start of Application_Start when
 * none is present. Content with no Global_asax declaration, partial or not, is returned unchanged.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;
    using System.Text.RegularExpressions;
    using Telerik.OpenAccess.Extensibility;

    public class GlobalAsaxWebApiPatcherVb : GlobalAsaxPatcherVBBase, ICodePatcher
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
                // could already be a partial class; if there is no Global_asax class at all, we should do nothing
                var partialClassRegex = this.GetGlobalAsaxDefinitionRegex(true);
                if (!partialClassRegex.IsMatch(patchedContent))
                {
                    return patchedContent;
                }
            }

            // The pattern consumes the whitespace after the class name, including the line break,
            // so the replacement ends with its own new line. An already partial class matches
            // nothing and is left as it is.
            patchedContent = nonPartialClassRegex.Replace(
                                                    patchedContent,
                                                    @"    Partial Public Class Global_asax " + Environment.NewLine);

            int bodyStart;
            // The body is taken from the patched text so that bodyStart points into the string
            // that receives the insert.
            var applicationStartMethodBody = this.GetApplicationStartMethodBody(patchedContent, out bodyStart);

            //ConfigureWebApi
            var configureCallIndex =
                new Regex(@"^\s+(Me\.)?ConfigureWebApi\(\)\s*\r\n", RegexOptions.Multiline);
            // A call counts as present only when it starts a line, with or without "Me.", and is
            // followed by CR LF.
            if (!configureCallIndex.IsMatch(applicationStartMethodBody))
            {
                // The call and a blank line are inserted one character past the end of the
                // signature match.
                patchedContent = patchedContent.Insert(bodyStart + 1, "           Me.ConfigureWebApi()" + Environment.NewLine + Environment.NewLine);
            }
            return patchedContent;
        }
    }
}
