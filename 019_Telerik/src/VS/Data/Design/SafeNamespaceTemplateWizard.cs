/*
 * Adds a $safemodelname$ replacement: when the template supplies $Language$, the safe project name
 * is turned into a valid C# or VB identifier.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Telerik.OpenAccess.Metadata;
using SolutionFileType = Telerik.OpenAccess.Common.UI.SolutionFileType;
using StringSplitOptions = System.StringSplitOptions;

namespace Telerik.VS.Data.Design
{
    public class SafeNamespaceTemplateWizard : MultiProjectTemplateWizardBase
    {
        internal const string Language = "$Language$";
        internal const string SafeModelName = "$safemodelname$";

        protected override void RunStartedAction(Dictionary<string, string> replacementsDictionary)
        {
            if(replacementsDictionary.ContainsKey(Language))
            {
                string language = replacementsDictionary[Language];
                // The SafeProjectName key must be present whenever $Language$ is. A language other
                // than exactly 'CS' or 'VB' leaves $safemodelname$ unset.
                string safeProjectName = replacementsDictionary[SafeProjectName];

                if(string.Equals(language, "CS"))
                    replacementsDictionary[SafeModelName] = Inflector.CreateValidCSharpIdentifier(safeProjectName);
                else if(string.Equals(language, "VB"))
                    replacementsDictionary[SafeModelName] = Inflector.CreateValidVBIdentifier(safeProjectName);                
            }   
        }
    }
}
