/*
 * Holds one data context's identity and metadata as plain mutable properties: a display full name,
 * its project's unique name, its metadata container and its context class info. Each setter
 * assigns only when the new value differs and raises no change notification, so bindings are not
 * refreshed by setting these.
 */
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.DSW
{
    public class Context
    {
        private string _fullName;
        private string _projectUniqueName;
        private MetadataContainer _container;
        private ContextClassInfo _contextInfo;

        /// <summary>
        /// A display name of the "name (project)" form can be built with
        /// ContextsProvider.GetContextFullName.
        /// </summary>
        public string FullName
        {
            get { return _fullName; }
            set
            {
                if (value != _fullName)
                {
                    _fullName = value;
                }
            }
        }

        public string ProjectUniqueName
        {
            get { return _projectUniqueName; }
            set
            {
                if (value != _projectUniqueName)
                {
                    _projectUniqueName = value;
                }
            }
        }

        public MetadataContainer MetadataContainer
        {
            get { return _container; }
            set
            {
                if (value != _container)
                {
                    _container = value;
                }
            }
        }

        public ContextClassInfo ContextInfo
        {
            get { return _contextInfo; }
            set
            {
                if (value != _contextInfo)
                {
                    _contextInfo = value;
                }
            }
        }
    }
}
