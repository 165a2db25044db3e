/*
 * Models one Assembly directive of a web tool page as a name and source pair, with value equality
 * over both fields and a ToString that renders the directive text. Equals(object) hands off to the
 * typed Equals. GetHashCode mixes the same two fields, so instances can serve as keys or be
 * deduplicated in hashed collections. Both fields start null and are plain settable strings.
 */
using System;
using System.Text;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Represents an <%@ Assembly %> directive in an <%@ WebToolPage %> page
    /// </summary>
    public class AssemblyDirective : IEquatable<AssemblyDirective>
    {
        #region Fields

        private string name;
        private string source;
        #endregion

        #region Ctors

        public AssemblyDirective()
        {
        }
        #endregion

        #region Properties

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                if (value != this.name)
                {
                    this.name = value;
                }
            }
        }

        public string Source
        {
            get
            {
                return this.source;
            }
            set
            {
                if (value != this.source)
                {
                    this.source = value;
                }
            }
        }

        #endregion

        #region IEquatable<AssemblyDirective> Members (IEquatable<AssemblyDirective> defines strong typed Equals(AssemblyDirective other) method for the type)

        public bool Equals(AssemblyDirective assemblyDirective)
        {
            if (object.ReferenceEquals(this, assemblyDirective))
            {
                return true;
            }
            // The cast to object makes this a plain reference check, so a null argument returns
            // false. Via Equals(object), any object that is not an AssemblyDirective also arrives
            // here as null.
            if ((object)assemblyDirective == null)
            {
                return false;
            }

            // String == compares ordinally and case-sensitively, so "Lib" and "lib" differ, and a
            // null field equals only another null.
            return (this.name == assemblyDirective.name)
                   && (this.source == assemblyDirective.source);
        }

        #endregion

        #region Object Members (Object defines weak typed Equals(object) method which is the base for strong typed calls)

        public override bool Equals(object objectInstance)
        {
            return this.Equals(objectInstance as AssemblyDirective);
        }

        #endregion

        #region Methods

        public override int GetHashCode()
        {
            int hash = 0;

            // Null and empty fields are skipped, so they add nothing to the hash. XOR ignores
            // order, so swapping name and source gives the same hash; Equals still tells the two
            // apart.
            if (!string.IsNullOrEmpty(this.name))
            {
                hash ^= this.name.GetHashCode();
            }

            if (!string.IsNullOrEmpty(this.source))
            {
                hash ^= this.source.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Each non-empty attribute is inserted unchanged and followed by a space. Name "Lib" with
        /// no source gives &lt;%@ Assembly Name="Lib" %&gt;, and two empty fields give &lt;%@
        /// Assembly %&gt;.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<%@ Assembly ");

            if (!string.IsNullOrEmpty(this.name))
            {
                sb.AppendFormat("Name=\"{0}\" ", this.name);
            }

            if (!string.IsNullOrEmpty(this.source))
            {
                sb.AppendFormat("Src=\"{0}\" ", this.source);
            }

            sb.Append("%>");

            return sb.ToString();
        }
        #endregion
    }
}
