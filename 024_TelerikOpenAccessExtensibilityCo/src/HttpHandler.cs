/*
 * Models one HTTP handler entry of a configuration file with nine string attributes, all stored as
 * raw text. Identity is name, type and action: the typed Equals and GetHashCode use only these
 * three and ignore path, verb and the rest. Two entries that differ only in path are therefore
 * equal. Equals(object) forwards to the typed Equals, and ToString shows the name, or the type
 * when the name is empty.
 */
using System;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public class HttpHandler : IEquatable<HttpHandler>
    {
        #region Fields

        /// <summary>
        /// Action, name and type are the only fields compared in Equals and mixed into the hash.
        /// </summary>
        private string action;
        private string name;
        private string type;
        private string path;
        private string verb;
        /// <summary>
        /// Validate and the fields after it are strings, not bools, so values are kept as written
        /// and never checked.
        /// </summary>
        private string validate;
        private string preCondition;
        private string resourceType;
        private string allowPathInfo;

        #endregion

        #region Ctors

        public HttpHandler()
        {
        }
        #endregion

        #region Properties

        public string Action
        {
            get
            {
                return this.action;
            }
            set
            {
                if (value != this.action)
                {
                    this.action = value;
                }
            }
        }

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

        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                if (value != this.path)
                {
                    this.path = value;
                }
            }
        }

        public string Verb
        {
            get
            {
                return this.verb;
            }
            set
            {
                if (value != this.verb)
                {
                    this.verb = value;
                }
            }
        }

        public string Validate
        {
            get
            {
                return this.validate;
            }
            set
            {
                if (value != this.validate)
                {
                    this.validate = value;
                }
            }
        }

        public string PreCondition
        {
            get
            {
                return this.preCondition;
            }
            set
            {
                if (value != this.preCondition)
                {
                    this.preCondition = value;
                }
            }
        }

        public string ResourceType
        {
            get
            {
                return this.resourceType;
            }
            set
            {
                if (value != this.resourceType)
                {
                    this.resourceType = value;
                }
            }
        }

        public string AllowPathInfo
        {
            get
            {
                return this.allowPathInfo;
            }
            set
            {
                if (value != this.allowPathInfo)
                {
                    this.allowPathInfo = value;
                }
            }
        }
        #endregion

        #region IEquatable<HttpHandler> Members (IEquatable<HttpHandler> defines strong typed Equals(HttpHandler other) method for the type)

        public bool Equals(HttpHandler httpHandler)
        {
            if (object.ReferenceEquals(this, httpHandler))
            {
                return true;
            }
            if ((object)httpHandler == null)
            {
                return false;
            }

            // Names count as the same when both are null or empty, so a null name equals "".
            // Otherwise they must match ordinally.
            bool nameSame = false;
            bool namesAreEmptyStrings = string.IsNullOrEmpty(this.name) && string.IsNullOrEmpty(httpHandler.name);
            if (namesAreEmptyStrings)
            {
                nameSame = namesAreEmptyStrings;
            }
            else
            {
                nameSame = this.name == httpHandler.name;
            }

            // Type and action use plain ==, so for them null and "" differ. Example: names null
            // and "", types "T" and "T", and actions both null give true, while action "add"
            // against a null action gives false.
            return nameSame
                && (this.type == httpHandler.type)
                && (this.action == httpHandler.action);
        }
        #endregion

        #region Object Members (Object defines weak typed Equals(object) method which is the base for strong typed calls)

        public override bool Equals(object objectInstance)
        {
            return this.Equals(objectInstance as HttpHandler);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Skips empty fields, matching the name rule in Equals, so handlers with null and "" names
        /// hash alike. XOR ignores order: name "A" with type "B" hashes like name "B" with type
        /// "A", which Equals still tells apart.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;

            if (!string.IsNullOrEmpty(this.action))
            {
                hash ^= this.action.GetHashCode();
            }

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
        /// Tries the name first, then the type, then falls back to the empty string, so it never
        /// returns null.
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
