/*
 * One serializable name-and-description pair, as held in CustomInfo.Items; both strings default to
 * null.
 */
using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    public class CustomItemInfo
    {
        [DefaultValue(null)]
        public string Name { get; set; }
        [DefaultValue(null)]
        public string Description { get; set; }
    }
}
