/*
 * Holds a list of AssemblyName entries, created empty by the constructor.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public class ResourceFileModel
    {
        #region Fields

        private List<AssemblyName> assemblyNames;
        #endregion

        #region Ctors

        public ResourceFileModel()
        {
            this.assemblyNames = new List<AssemblyName>();
        }

        #endregion

        #region Properties

        public List<AssemblyName> AssemblyNames
        {
            get
            {
                return this.assemblyNames;
            }
            // Public, unlike the internal list setters of the other models. Null is ignored, so
            // the list is never null.
            set
            {
                if (value != null && value != this.assemblyNames)
                {
                    this.assemblyNames = value;
                }
            }
        }
        #endregion
    }
}
