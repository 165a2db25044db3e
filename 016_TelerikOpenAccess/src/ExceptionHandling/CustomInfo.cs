/*
 * Serializable container of named custom items; the constructor creates the list, so Items starts
 * empty, not null.
 */
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    public class CustomInfo
    {
        public CustomInfo()
        {
            this.Items = new List<CustomItemInfo>();
        }

        public List<CustomItemInfo> Items { get; set; }
    }
}
