using EnvDTE;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// The fields of the dynamic data wizard that its designer half reads: the web project that gets
    /// the pages, and the project whose Global.asax is patched.
    /// </summary>
    public partial class DynamicDataWizardViewModel
    {
        private Project dynamicDataProject;

        private partial class GlobalAsaxDynamicDataPatcher
        {
            private readonly Project project;
        }
    }
}
