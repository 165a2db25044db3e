/*
 * Inserts a ServiceStack host start-up call, with a comment line, at the top of the C#
 * Application_Start method, unless the body already contains that exact call text.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;
    using Telerik.OpenAccess.Extensibility;

    public class GlobalAsaxServiceStackPatcherCs : GlobalAsaxPatcherCSBase, ICodePatcher
    {
        public string Patch(string fileContent)
        {
            if (String.IsNullOrEmpty(fileContent))
            {
                throw new ArgumentNullException("fileContent");
            }

            // The signature is checked here first, so a missing Application_Start raises this
            // fixed message before any body is extracted.
            var applicationStartSignatureRegex = this.GetApplicationStartRegex();
            var signatureMatches = applicationStartSignatureRegex.Matches(fileContent);

            if (signatureMatches.Count == 0)
            {
                throw new ApplicationException("'Global' has no method 'Application_Start'!");
            }

            int bodyStart;
            var applicationStartMethodBody = this.GetApplicationStartMethodBody(fileContent, out bodyStart);

            var initHostCall = "new AppHost().Init();";

            // This is an exact substring test, so the same call written with different spacing
            // counts as missing and is inserted again.
            if (!applicationStartMethodBody.Contains(initHostCall))
            {
                var bodyComment = @"            //Initialize the ServiceStack service host." + Environment.NewLine;
                var bodyCall = "            " + initHostCall + Environment.NewLine;
                var bodyToInsert = bodyComment + bodyCall;

                // bodyStart lies just after the opening brace line, so the comment and call become
                // the method's first lines.
                fileContent = fileContent.Insert(bodyStart, bodyToInsert);
            }

            return fileContent;
        }
    }
}
