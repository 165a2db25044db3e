// Stands in for the rest of the WPF control suite's grid view data control: part 008 holds
// pieces of GridViewDataControl; the properties, fields and helpers those pieces use are here,
// holding their values (no layout, no rendering).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView.Commands;
using Telerik.Windows.Controls.GridView.Grouping;
using Telerik.Windows.Controls.GridView.Primitives;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewDataControl
    {
    }
}

namespace Telerik.Windows.Controls.Data
{
    using System.Windows.Controls.Primitives;

    // Row details settings of the grid: template, visibility and the callbacks for its lifecycle.
    public class DetailsProvider
    {
        public DetailsProvider(DataTemplate template, Visibility visibility, DataTemplateSelector templateSelector, bool isFrozen,
            EventHandler<EventArgs> loading, EventHandler<EventArgs> unloading, EventHandler<EventArgs> visibilityChanging, EventHandler<EventArgs> visibilityChanged)
        {
            this.Template = template;
            this.Visibility = visibility;
            this.TemplateSelector = templateSelector;
            this.IsFrozen = isFrozen;
        }

        public DataTemplate Template { get; set; }

        public Visibility Visibility { get; set; }

        public DataTemplateSelector TemplateSelector { get; set; }

        public bool IsFrozen { get; set; }
    }
}

namespace Telerik.Windows.Controls.GridView.Commands
{
    public static class RadGridViewCommands
    {
        public static readonly RoutedUICommand MoveLeft = new RoutedUICommand("MoveLeft", "MoveLeft", typeof(RadGridViewCommands));
    }
}

namespace Telerik.Windows.Controls.GridView.Grouping
{
    public class GridViewColumnGroup
    {
        public string Name { get; set; }

        public object Header { get; set; }
    }
}
