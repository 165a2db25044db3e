/*
 * Abstract base for structured object snapshots; XmlInclude lets XmlSerializer handle its single
 * and multi subclasses.
 */
using System;
using System.Xml.Serialization;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    [XmlInclude(typeof(SingleComplexObjectInfo))]
    [XmlInclude(typeof(MultiComplexObjectInfo))]
    public abstract class ComplexObjectInfo : ObjectInfo
    {
    }
}
