/*
 * Models service and behavior entries of a configuration file as small mutable classes. A
 * ServiceSection carries a name, a behavior configuration string and a list of endpoints. Each
 * EndPointSection may carry an IdentitySection, which may in turn carry a DnsSection. A
 * BehaviorSection groups a name with optional metadata and debug sections. Settings are stored as
 * strings, even ones that read as booleans, and every nested single object starts null, so readers
 * must check each level.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Both nested sections start null and their setters accept null, so either may be absent.
    /// </summary>
    public class BehaviorSection
    {
        #region Fields

        private string name;
        private ServiceMetadataSection metadata;
        private ServiceDebugSection debug;

        #endregion

        #region Ctors

        public BehaviorSection()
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

        /// <summary>
        /// The public setter accepts null as well, unlike the list setters elsewhere in these
        /// models.
        /// </summary>
        public ServiceMetadataSection ServiceMetadata
        {
            get
            {
                return this.metadata;
            }

            set
            {
                if (value != this.metadata)
                {
                    this.metadata = value;
                }
            }
        }

        public ServiceDebugSection ServiceDebug
        {
            get
            {
                return this.debug;
            }

            set
            {
                if (value != this.debug)
                {
                    this.debug = value;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Wraps a single string value, which is null until set.
    /// </summary>
    public class DnsSection
    {
        #region Fields

        private string value;
        #endregion

        #region Ctors

        public DnsSection()
        {
        }

        #endregion

        #region Properties

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                if (value != this.value)
                {
                    this.value = value;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Name, address, binding and contract are raw strings. The identity is optional and stays null
    /// until assigned.
    /// </summary>
    public class EndPointSection
    {
        #region Fields
        private string name;
        private string address;
        private string binding;
        private string contract;

        private IdentitySection identity;
        #endregion

        #region Ctors

        public EndPointSection()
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

        public string Address
        {
            get
            {
                return this.address;
            }
            set
            {
                if (value != this.address)
                {
                    this.address = value;
                }
            }
        }

        public string Binding
        {
            get
            {
                return this.binding;
            }
            set
            {
                if (value != this.binding)
                {
                    this.binding = value;
                }
            }
        }

        public string Contract
        {
            get
            {
                return this.contract;
            }
            set
            {
                if (value != this.contract)
                {
                    this.contract = value;
                }
            }
        }

        /// <summary>
        /// Reaching a DNS value means going through Identity, then Dns, then Value, and each of
        /// these may be null.
        /// </summary>
        public IdentitySection Identity
        {
            get
            {
                return this.identity;
            }
            set
            {
                if (value != this.identity)
                {
                    this.identity = value;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// The only level between an endpoint and its DnsSection; it starts with no Dns.
    /// </summary>
    public class IdentitySection
    {
        #region Fields

        private DnsSection dns;
        #endregion

        #region Ctors

        public IdentitySection()
        {
        }

        #endregion

        #region Properties

        public DnsSection Dns
        {
            get
            {
                return this.dns;
            }
            set
            {
                if (value != this.dns)
                {
                    this.dns = value;
                }
            }
        }
        #endregion
    }

    public class ServiceDebugSection
    {
        #region Fields
        /// <summary>
        /// Text, not a bool; nothing here checks that it holds true or false.
        /// </summary>
        private string includeExceptionDetailInFaults;
        #endregion

        #region Ctors

        public ServiceDebugSection()
        {
        }

        #endregion

        #region Properties

        public string IncludeExceptionDetailInFaults
        {
            get
            {
                return this.includeExceptionDetailInFaults;
            }
            set
            {
                if (value != this.includeExceptionDetailInFaults)
                {
                    this.includeExceptionDetailInFaults = value;
                }
            }
        }
        #endregion
    }

    public class ServiceMetadataSection
    {
        #region Fields
        /// <summary>
        /// Kept as written; nothing here parses it.
        /// </summary>
        private string httpGetEnabled;
        #endregion

        #region Ctors

        public ServiceMetadataSection()
        {
        }

        #endregion

        #region Properties

        public string HttpGetEnabled
        {
            get
            {
                return this.httpGetEnabled;
            }
            set
            {
                if (value != this.httpGetEnabled)
                {
                    this.httpGetEnabled = value;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// The only class in this file that holds a list.
    /// </summary>
    public class ServiceSection
    {
        #region Fields
        private string name;
        /// <summary>
        /// Backing field for BehaviorConfiguration: a plain string with no link to a
        /// BehaviorSection object in this code.
        /// </summary>
        private string behaviourConfig;
        private List<EndPointSection> endPoints;
        #endregion

        #region Ctors

        public ServiceSection()
        {
            // Creating the list here lets callers add endpoints through EndPoints without a null
            // check.
            endPoints = new List<EndPointSection>();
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
                    this.name= value;
                }
            }
        }

        public string BehaviorConfiguration
        {
            get
            {
                return this.behaviourConfig;
            }
            set
            {
                if (value != this.behaviourConfig)
                {
                    this.behaviourConfig = value;
                }
            }
        }

        public List<EndPointSection> EndPoints
        {
            get
            {
                return this.endPoints;
            }
            // Can be replaced only inside this assembly. Null or the same list is ignored, so
            // EndPoints is never null.
            internal set
            {
                if (value != null && value != this.endPoints)
                {
                    this.endPoints = value;
                }
            }
        }
        #endregion
    }
}
