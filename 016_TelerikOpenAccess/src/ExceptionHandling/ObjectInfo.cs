/*
 * Abstract root of the serializable object snapshot tree; XmlInclude registers the primitive and
 * complex branches for XmlSerializer, and both type names default to null.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    [XmlInclude(typeof(PrimitiveObjectInfo))]
    [XmlInclude(typeof(ComplexObjectInfo))]
    public abstract class ObjectInfo
    {
        [DefaultValue(null)]
        public string Type { get; set; }
        [DefaultValue(null)]
        public string AssemblyQualifiedName { get; set; }
    }
}
