/*
 * Configures the base patcher with VB patterns for the Global_asax class and its Application_Start
 * Sub, and takes the body as everything up to the next "End Sub".
 */
namespace Telerik.OpenAccess.DSW
{
    using System;

    public class GlobalAsaxPatcherVBBase : GlobalAsaxPatcherBase
    {
        public GlobalAsaxPatcherVBBase()
            : base()
        {
            this.GlobalAsaxDefinitionPattern = @"^\s+Public\sClass\sGlobal_asax\s+";
            this.PartialGlobalAsaxDefinitionPattern = @"^\s+Partial\sPublic\sClass\sGlobal_asax\s+";
            this.ApplicationStartPattern = @"\s+\w*\sSub\sApplication_Start\([^\)]*\)\s*\r\n";
            this.ApplicationStartNotFoundErrorMessage = @"'Global_asax' has no method 'Application_Start'!";
        }

        protected override string GetLanguageSpecificMethodBody(int startIndex, string content)
        {
            if (startIndex < 0)
            {
                throw new ArgumentException("The startIndex parameter should not have a negative value", "startIndex");
            }

            if (String.IsNullOrEmpty(content))
            {
                throw new ArgumentException("The content parameter has a null or empty value", "content");
            }

            // The case-insensitive search starts at the body start, so the first End Sub after the
            // signature closes the body. When none is found, IndexOf returns -1 and Substring
            // throws.
            int endSubIndex = content.IndexOf("End Sub", startIndex, StringComparison.OrdinalIgnoreCase);
            return content.Substring(startIndex, endSubIndex - startIndex);
        }
    }
}
