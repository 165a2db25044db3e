/*
 * Holds the names of the default C# and Visual Basic template files, a placeholder T4 template
 * body, and the labels and descriptions for a choice between copying over a file and leaving it
 * alone.
 */
namespace Telerik.OpenAccess.CodeGeneration
{
    public static class TemplateConstants
    {   
        public const string DefaultTtCsFileName = "DefaultTemplateCS.tt";
        public const string DefaultTtVbFileName = "DefaultTemplateVB.tt";


        /// <summary>
        /// A verbatim string: each doubled quote becomes one quote, and its line breaks and tab are
        /// part of the value.
        /// </summary>
        public const string ValidTemplateContent = @"<#@ template  debug=""true"" hostSpecific=""true"" #>
<#@ output extension="".cs"" #>
<#@ Assembly Name=""System.Core"" #>
<#@ Assembly Name=""System.Windows.Forms"" #>
<#@ import namespace=""System"" #>
<#
	// This is temporary content in order to be a valid T4 for the default Custom Tool which is set for each new template file in the project.
#>
";
		public const string CodeGenTemplatesCopyAndReplaceText = "Copy and Replace";
		public const string CodeGenTemplatesCopyAndReplaceDescription = "Replace the file in the solution with the file you are copying.";
		public const string CodeGenTemplatesDontCopyAndReplaceText = "Do not Copy";
		public const string CodeGenTemplatesDontCopyAndReplaceDescription = "Leave the file in the solution unchanged.";
		
    }
}
