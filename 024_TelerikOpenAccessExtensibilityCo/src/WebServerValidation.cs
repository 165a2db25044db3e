/*
 * Represents the validation setting of a web server configuration. The element and attribute names
 * are fixed constants, and only the attribute value varies. Equality and hashing both use that
 * value alone.
 */
using System;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public class WebServerValidation : IEquatable<WebServerValidation>
    {
        #region Constants

        private const string xmlElement = "validation";
        private const string validateIntegratedModeConfigurationAttribute = "validateIntegratedModeConfiguration";

        #endregion

        #region Properties

        public string XmlElement
        {
            get
            {
                return WebServerValidation.xmlElement;
            }
        }

        public string ValidateIntegratedModeConfigurationAttribute
        {
            get
            {
                return WebServerValidation.validateIntegratedModeConfigurationAttribute;
            }
        }

        public string ValidateIntegratedModeConfigurationValue
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Ordinal comparison, so "True" and "true" differ. Two instances with null values are
        /// equal, and a null argument gives false.
        /// </summary>
        public bool Equals(WebServerValidation other)
        {
            if (other != null)
            {
                bool isValidate = String.Equals(this.ValidateIntegratedModeConfigurationValue,
                    other.ValidateIntegratedModeConfigurationValue,
                    StringComparison.Ordinal);

                return isValidate;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A null value hashes to 0, otherwise the string's own hash is used, matching the ordinal
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ValidateIntegratedModeConfigurationValue != null ?
                this.ValidateIntegratedModeConfigurationValue.GetHashCode() : 0;
        }

        public override bool Equals(object obj)
        {
            WebServerValidation target = obj as WebServerValidation;

            if (target != null)
            {
                return this.Equals(target);
            }
            else
            {
                // Here obj is null or of another type, so base reference equality returns false.
                return base.Equals(obj);
            }
        }

        #endregion
    }
}
