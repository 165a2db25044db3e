/*
 * Models a render extension entry with name, type, description and visibility strings plus a list
 * of named parameters. Identity is name plus type: Equals(object), the typed Equals and
 * GetHashCode use only those two. Description, visibility and parameters never affect equality.
 * The parameter list is created in the constructor and can be filled in place through its getter.
 */
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public class RenderExtension : IEquatable<RenderExtension>
    {
        #region Fields

        private string name;
        private string type;
        private string description;
        /// <summary>
        /// Kept as text, not a bool, and its content is not checked.
        /// </summary>
        private string visible;
        /// <summary>
        /// Never null, since it is created in the constructor and the internal setter refuses null.
        /// </summary>
        private List<ExtensionParameter> extensionParameters;
        #endregion

        #region Ctors

        public RenderExtension()
        {
            this.extensionParameters = new List<ExtensionParameter>();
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

        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                if (value != this.type)
                {
                    this.type = value;
                }
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                if (value != this.description)
                {
                    this.description = value;
                }
            }
        }

        public string Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                if (value != this.visible)
                {
                    this.visible = value;
                }
            }
        }

        public List<ExtensionParameter> ExtensionParameters
        {
            get
            {
                return this.extensionParameters;
            }
            // Only code in this assembly can swap the list, and assigning null or the same list is
            // ignored.
            internal set
            {
                if (value != null && value != this.extensionParameters)
                {
                    this.extensionParameters = value;
                }
            }
        }
        #endregion

        #region IEquatable<RenderExtension> Members (IEquatable<RenderExtension> defines strong typed Equals(RenderExtension other) method for the type)

        public bool Equals(RenderExtension renderExtension)
        {
            if (object.ReferenceEquals(this, renderExtension))
            {
                return true;
            }
            if ((object)renderExtension == null)
            {
                return false;
            }

            // Two extensions with equal name and type are equal even when their parameter lists
            // differ.
            return ((this.name == renderExtension.name)
                    && (this.type == renderExtension.type));
        }
        #endregion

        #region Object Members (Object defines weak typed Equals(object) method which is the base for strong typed calls)

        public override bool Equals(object objectInstance)
        {
            return this.Equals(objectInstance as RenderExtension);
        }
        #endregion

        #region Methods

        /// <summary>
        /// XOR of the non-empty name and type hashes. Empty and null fields add nothing, so null
        /// and "" hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;

            if (!string.IsNullOrEmpty(this.name))
            {
                hash ^= this.name.GetHashCode();
            }

            if (!string.IsNullOrEmpty(this.type))
            {
                hash ^= this.type.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Returns the name, else the type, else the empty string; name null with type "T" shows
        /// "T".
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.name))
            {
                return this.name;
            }

            if (!string.IsNullOrEmpty(this.type))
            {
                return this.type;
            }

            return string.Empty;
        }

        #endregion
    }
}
