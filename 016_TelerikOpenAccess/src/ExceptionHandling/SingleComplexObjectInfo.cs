/*
 * Structured snapshot of one object as a list of named properties, each holding a nested
 * ObjectInfo; the list starts empty.
 */
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    public class SingleComplexObjectInfo : ComplexObjectInfo
    {
        public SingleComplexObjectInfo()
        {
            this.Properties = new List<ObjectPropertyInfo>();
        }

        public List<ObjectPropertyInfo> Properties { get; set; }
    }
}
