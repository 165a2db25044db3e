/*
 * A concrete VsProject whose Kind reports WcfProject and whose AssemblyName and DefaultNamespace
 * both start out equal to the project name.
 */
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
     public class VsWcfProject : VsProject, IWcfProject
    {
         /// <summary>
         /// Name is already non-empty when these setters run, so the AssemblyName check cannot
         /// throw; both setters raise change events during construction.
         /// </summary>
         public VsWcfProject(string name, string outputFileExtension, Language language, FrameworkVersion targetFrameworkVersion)
             : base(name, outputFileExtension, language, targetFrameworkVersion)
        {
             AssemblyName = name;
             DefaultNamespace = name;
        } 

         /// <summary>
         /// Same as the first constructor, with the template name recorded by the base class.
         /// </summary>
         public VsWcfProject(string name, string outputFileExtension, string templateName, Language language, FrameworkVersion targetFrameworkVersion)
             : base(name, outputFileExtension, templateName, language, targetFrameworkVersion)
        {
             AssemblyName = name;
             DefaultNamespace = name;
        }

        #region ISolutionItem Members

        public override SolutionItemKind Kind
        {
            get
            {
                return 	SolutionItemKind.WcfProject;
            }
        }

        #endregion
    }
}
