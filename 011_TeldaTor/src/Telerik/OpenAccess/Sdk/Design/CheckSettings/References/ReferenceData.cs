/*
 * Plain record that pairs a project name with an assembly name and a ConfigRequired flag; the
 * parameterless constructor leaves the strings null and the flag false.
 */
namespace Telerik.OpenAccess.Sdk.Design.CheckSettings.References
{
    public class ReferenceData
    {
        // < Fields >
        private string projectName;
        private string assemblyName;
        private bool configRequired;
        
        // < Constructor >
        public ReferenceData()
        {

        }

        // < Constructor >
        public ReferenceData(string pName, string aName, bool cReq)
        {
            // Values are stored as given, with no checks.
            projectName = pName;
            assemblyName = aName;
            configRequired = cReq;
        }

        // < Properties >
        public bool ConfigRequired
        {
            get { return configRequired; }
            set { configRequired = value; }
        }
        public string AssemblyName
        {
            get { return assemblyName; }
            set { assemblyName = value; }
        }

        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }
    }
}
