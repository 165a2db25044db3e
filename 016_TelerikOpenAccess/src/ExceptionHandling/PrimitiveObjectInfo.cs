/*
 * Leaf snapshot that stores a value as a string, null by default.
 */
using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    public class PrimitiveObjectInfo : ObjectInfo
    {
        [DefaultValue(null)]
        public string Value { get; set; }
    }
}
