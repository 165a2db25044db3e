/*
 * Inserts a ServiceStack host start-up call, with a comment line, at the top of the VB
 * Application_Start Sub, unless the body already contains that exact call text.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;
    using Telerik.OpenAccess.Extensibility;

    public class GlobalAsaxServiceStackPatcherVb : GlobalAsaxPatcherVBBase, ICodePatcher
    {
        public string Patch(string fileContent)
        {
            if (String.IsNullOrEmpty(fileContent))
            {
                throw new ArgumentNullException("fileContent");
            }

            // The signature is checked first, so a missing Application_Start raises the configured
            // message before the body is extracted.
            var applicationStartSignatureRegex = this.GetApplicationStartRegex();
            var signatureMatches = applicationStartSignatureRegex.Matches(fileContent);

            if (signatureMatches.Count == 0)
            {
                throw new ApplicationException(ApplicationStartNotFoundErrorMessage);
            }

            int bodyStart;
            var applicationStartMethodBody = this.GetApplicationStartMethodBody(fileContent, out bodyStart);

            var initHostCall = "CType(New AppHost(), AppHost).Init()";

            // This is an exact substring test, so the same call written differently, for example
            // without CType, counts as missing and is inserted.
            if (!applicationStartMethodBody.Contains(initHostCall))
            {
                var bodyComment = @"        'Initialize the ServiceStack service host." + Environment.NewLine;
                var bodyCall = "        " + initHostCall + Environment.NewLine;
                var bodyToInsert = bodyComment + bodyCall;

                // bodyStart lies just past the signature line, so the comment and call become the
                // Sub's first lines.
                fileContent = fileContent.Insert(bodyStart, bodyToInsert);
            }

            return fileContent;
        }
    }
}
