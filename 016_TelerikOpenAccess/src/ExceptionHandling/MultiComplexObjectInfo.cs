/*
 * Structured snapshot of a collection, holding one ObjectInfo per element; the constructor makes
 * the list start empty.
 */
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    public class MultiComplexObjectInfo : ComplexObjectInfo
    {
        public MultiComplexObjectInfo()
        {
            this.Items = new List<ObjectInfo>();
        }

        public List<ObjectInfo> Items { get; set; }
    }
}
