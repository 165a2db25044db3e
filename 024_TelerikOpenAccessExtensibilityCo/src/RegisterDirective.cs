/*
 * Models one Register directive of a web tool page, holding the assembly, namespace, source, tag
 * name and tag prefix as strings. Identity is source plus assembly only: the typed Equals and
 * GetHashCode both ignore namespace, tag name and tag prefix. Two registrations of the same
 * assembly with different prefixes are therefore equal. ToString renders the full directive text,
 * writing only the attributes that are set.
 */
using System;
using System.Text;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Represents a <%@ Register %> directive in an <%@ WebToolPage %> page
    /// </summary>
    public class RegisterDirective : IEquatable<RegisterDirective>
    {
        #region Fields

        private string assembly;
        /// <summary>
        /// Namespace, tag name and tag prefix are written by ToString but play no part in Equals or
        /// GetHashCode.
        /// </summary>
        private string nameSpace;
        private string source;
        private string tagName;
        private string tagPrefix;
        #endregion

        #region Ctors

        public RegisterDirective()
        {
        }
        #endregion

        #region Properties

        public string Assembly
        {
            get
            {
                return this.assembly;
            }
            set
            {
                if (value != this.assembly)
                {
                    this.assembly = value;
                }
            }
        }
	
        public string Namespace
        {
            get 
            { 
                return this.nameSpace; 
            }
            set 
            { 
                if (value != this.nameSpace)
                {
                    this.nameSpace = value; 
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

        public string TagName
        {
            get
            {
                return this.tagName;
            }
            set
            {
                if (value != this.tagName)
                {
                    this.tagName = value;
                }
            }
        }

        public string TagPrefix
        {
            get
            {
                return this.tagPrefix;
            }
            set
            {
                if (value != this.tagPrefix)
                {
                    this.tagPrefix = value;
                }
            }
        }
        #endregion

        #region IEquatable<RegisterDirective> Members (IEquatable<RegisterDirective> defines strong typed Equals(RegisterDirective other) method for the type)

        public bool Equals(RegisterDirective registerDirective)
        {
            if (object.ReferenceEquals(this, registerDirective))
            {
                return true;
            }
            // Also reached with null from Equals(object) when the argument is not a
            // RegisterDirective.
            if ((object)registerDirective == null)
            {
                return false;
            }

            // Ordinal and case-sensitive, with null matching only null. So a null assembly differs
            // from "" here, even though both are left out of the hash and of ToString.
            return (this.source == registerDirective.source)
                    && (this.assembly == registerDirective.assembly);
        }
        #endregion

        #region Object Members (Object defines weak typed Equals(object) method which is the base for strong typed calls)

        public override bool Equals(object objectInstance)
        {
            return this.Equals(objectInstance as RegisterDirective);
        }
        #endregion

        #region Methods

        /// <summary>
        /// XOR of the source and assembly hashes, skipping empty ones. This stays consistent with
        /// Equals, since equal fields give equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;

            if (!string.IsNullOrEmpty(this.source))
            {
                hash ^= this.source.GetHashCode();
            }

            if (!string.IsNullOrEmpty(this.assembly))
            {
                hash ^= this.assembly.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Attributes appear in the fixed order Assembly, Namespace, Src, TagName, TagPrefix, each
        /// inserted unchanged and followed by a space. Assembly "Lib", namespace "N" and tag prefix
        /// "t" give &lt;%@ Register Assembly="Lib" Namespace="N" TagPrefix="t" %&gt;; with nothing
        /// set the result is &lt;%@ Register %&gt;.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<%@ Register ");

            if (!string.IsNullOrEmpty(this.assembly))
            {
                sb.AppendFormat("Assembly=\"{0}\" ", this.assembly);
            }

            if (!string.IsNullOrEmpty(this.nameSpace))
            {
                sb.AppendFormat("Namespace=\"{0}\" ", this.nameSpace);
            }

            if (!string.IsNullOrEmpty(this.source))
            {
                sb.AppendFormat("Src=\"{0}\" ", this.source);
            }

            if (!string.IsNullOrEmpty(this.tagName))
            {
                sb.AppendFormat("TagName=\"{0}\" ", this.tagName);
            }

            if (!string.IsNullOrEmpty(this.tagPrefix))
            {
                sb.AppendFormat("TagPrefix=\"{0}\" ", this.tagPrefix);
            }

            sb.Append("%>");

            return sb.ToString();
        }
        #endregion
    }
}
