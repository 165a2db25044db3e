/*
 * A concrete VsProject whose Kind reports SilverlightApplicationProject and whose assembly name
 * and default namespace both start out as the project name.
 */
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    public class VsSilverlightProject :VsProject, ISilverlightProject
    {
        /// <summary>
        /// Setting AssemblyName from name cannot hit the empty-name exception, because the
        /// VsSolutionItem constructor has already rejected empty names. Both setters raise change
        /// events during construction.
        /// </summary>
        public VsSilverlightProject(string name, string outputFileExtension, Language language, FrameworkVersion targetFrameworkVersion)
            : base(name, outputFileExtension, language, targetFrameworkVersion)
        {
            this.AssemblyName = name;
            this.DefaultNamespace = name;
        } 
        
        /// <summary>
        /// Same as the first constructor, with a template name recorded by the base class.
        /// </summary>
        public VsSilverlightProject(string name, string outputFileExtension, string templateName, Language language, FrameworkVersion targetFrameworkVersion)
            : base(name, outputFileExtension, templateName, language, targetFrameworkVersion)
        {
            this.AssemblyName = name;
            this.DefaultNamespace = name;
        }

        #region ISolutionItem Members

        public override SolutionItemKind Kind
        {
            get
            {
                return SolutionItemKind.SilverlightApplicationProject;
            }
        }

        #endregion
    }
}
