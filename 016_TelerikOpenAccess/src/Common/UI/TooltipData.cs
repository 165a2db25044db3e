using System.Collections.Generic;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Title and text of a settings tooltip, with optional sub-entries (one per option).
    /// </summary>
    public class TooltipData
    {
        public TooltipData(string title, string description)
        {
            this.Title = title;
            this.Description = description;
        }

        public string Title { get; set; }

        public string Description { get; set; }

        public IList<TooltipData> Items { get; set; }
    }
}
