/*
 * Holds the Register and Assembly directives of one web tool page as two lists, both created empty
 * in the constructor.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Represents an <%@ WebToolPage %> file
    /// </summary>
    public class WebPageFileModel
    {
        #region Fields

        private List<RegisterDirective> registerDirectives;
        /// <summary>
        /// Lists keep order and allow duplicates. Directive equality is by value, so Contains and
        /// Remove match on the fields those types compare.
        /// </summary>
        private List<AssemblyDirective> assemblyDirectives;
        #endregion

        #region Ctors

        public WebPageFileModel()
        {
            this.registerDirectives = new List<RegisterDirective>();
            this.assemblyDirectives = new List<AssemblyDirective>();
        }

        #endregion

        #region Properties

        public List<RegisterDirective> RegisterDirectives
        {
            get
            {
                return this.registerDirectives;
            }
            // Replacing a list is internal to this assembly and ignores null, so neither list is
            // ever null. Outside code fills them in place through the getters.
            internal set
            {
                if (value != null && value != this.registerDirectives)
                {
                    this.registerDirectives = value;
                }
            }
        }

        public List<AssemblyDirective> AssemblyDirectives
        {
            get
            {
                return this.assemblyDirectives;
            }
            internal set
            {
                if (value != null && value != this.assemblyDirectives)
                {
                    this.assemblyDirectives = value;
                }
            }
        }
        #endregion
    }
}
