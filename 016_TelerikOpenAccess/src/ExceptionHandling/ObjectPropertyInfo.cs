/*
 * Named property within a SingleComplexObjectInfo whose value is itself an ObjectInfo, so
 * snapshots can nest.
 */
using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    public class ObjectPropertyInfo
    {
        [DefaultValue(null)]
        public string Name { get; set; }
        [DefaultValue(null)]
        public ObjectInfo Value { get; set; }
    }
}
