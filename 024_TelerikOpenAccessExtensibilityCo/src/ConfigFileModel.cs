/*
 * Gathers typed configuration entries into one object, with one list per kind of entry plus a
 * single WebServerValidation. The constructor creates every list empty and the internal setters
 * refuse null, so callers can add to any list without a null check. Lists are handed out by
 * reference: adding to a list returned by a getter changes this model directly.
 * WebServerValidation is the exception, since it starts null and its public setter ignores null.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public class ConfigFileModel
    {
        #region Fields

        private List<ConfigReference> configReferences;
        private List<HttpHandler> httpHandlers;
        /// <summary>
        /// Holds the same HttpHandler type as httpHandlers but in a separate list; an entry added
        /// to one is not seen in the other.
        /// </summary>
        private List<HttpHandler> serverHandlers;
        private List<ConfigSection> configSections;
        private List<RenderExtension> renderExtensions;
        private List<ConnectionString> connectionStrings;
        private List<ServiceSection> services;
        private List<BehaviorSection> behaviors;
        /// <summary>
        /// Not created by the constructor, so it stays null until a non-null value is assigned.
        /// </summary>
        private WebServerValidation webServerValidation;
        #endregion

        #region Ctors

        /// <summary>
        /// Creates every list but not the WebServerValidation, which is what lets the list getters
        /// never return null.
        /// </summary>
        public ConfigFileModel()
        {
            this.configReferences = new List<ConfigReference>();
            this.configSections = new List<ConfigSection>();
            this.connectionStrings = new List<ConnectionString>();
            this.httpHandlers = new List<HttpHandler>();
            this.renderExtensions = new List<RenderExtension>();
            this.serverHandlers = new List<HttpHandler>();
            this.services = new List<ServiceSection>();
            this.behaviors = new List<BehaviorSection>();
        }

        #endregion

        #region Properties

        public List<ConfigReference> ConfigReferences
        {
            get
            {
                return this.configReferences;
            }
            // Replacing a list is limited to this assembly, and assigning null or the same list is
            // ignored, which keeps the list non-null.
            internal set
            {
                if (value != null && value != this.configReferences)
                {
                    this.configReferences = value;
                }
            }
        }

        public List<HttpHandler> HttpHandlers
        {
            get
            {
                return this.httpHandlers;
            }
            internal set
            {
                if (value != null && value != this.httpHandlers)
                {
                    this.httpHandlers = value;
                }
            }
        }

        public List<HttpHandler> ServerHandlers
        {
            get
            {
                return this.serverHandlers;
            }
            internal set
            {
                if (value != null && value != this.serverHandlers)
                {
                    this.serverHandlers = value;
                }
            }
        }

        public List<ConfigSection> ConfigSections
        {
            get
            {
                return this.configSections;
            }
            internal set
            {
                if (value != null && value != this.configSections)
                {
                    this.configSections = value;
                }
            }
        }

        public List<RenderExtension> RenderExtensions
        {
            get
            {
                return this.renderExtensions;
            }
            internal set
            {
                if (value != null && value != this.renderExtensions)
                {
                    this.renderExtensions = value;
                }
            }
        }

        public List<ConnectionString> ConnectionStrings
        {
            get
            {
                return this.connectionStrings;
            }
            internal set
            {
                if (value != null && value != this.connectionStrings)
                {
                    this.connectionStrings = value;
                }
            }
        }

        public List<ServiceSection> Services
        {
            get
            {
                return services;
            }
            internal set
            {
                if (value != null && value != this.services)
                {
                    this.services = value;
                }
            }
        }

        public List<BehaviorSection> Behaviors
        {
            get
            {
                return behaviors;
            }
            internal set
            {
                if (value != null && value != this.behaviors)
                {
                    this.behaviors = value;
                }
            }
        }

        public WebServerValidation WebServerValidation
        {
            get
            {
                return this.webServerValidation;
            }

            // Public, unlike the list setters. Because null is ignored, a value once set cannot be
            // cleared back to null through this property.
            set
            {
                if (value != null && value != this.webServerValidation)
                {
                    this.webServerValidation = value;
                }
            }
        }
        #endregion
    }
}
