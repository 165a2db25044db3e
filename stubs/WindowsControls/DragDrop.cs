// Stands in for the drag-and-drop framework of the WPF control suite: routed drag events that
// handlers are attached to, event args that carry the payload, and a payload store keyed by
// format. No drag is started here; the events only reach handlers when something raises them.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.DragDrop
{
    public class DragEventArgs : RoutedEventArgs
    {
        public object Data { get; set; }

        public Point Position { get; set; }

        public Point GetPosition(IInputElement relativeTo)
        {
            return this.Position;
        }
    }

    public class GiveFeedbackEventArgs : RoutedEventArgs
    {
        public Cursor Cursor { get; private set; }

        public void SetCursor(Cursor cursor)
        {
            this.Cursor = cursor;
        }
    }

    public class DragInitializeEventArgs : RoutedEventArgs
    {
        public object Data { get; set; }

        public object DragVisual { get; set; }

        public Point DragVisualOffset { get; set; }

        public DragDropEffects AllowedEffects { get; set; }
    }

    public class DragDropCompletedEventArgs : RoutedEventArgs
    {
        public object Data { get; set; }
    }

    public static class DragDropManager
    {
        public static readonly RoutedEvent DragOverEvent = Register<DragEventArgs>("DragOver");
        public static readonly RoutedEvent DragLeaveEvent = Register<DragEventArgs>("DragLeave");
        public static readonly RoutedEvent DropEvent = Register<DragEventArgs>("Drop");
        public static readonly RoutedEvent DragInitializeEvent = Register<DragInitializeEventArgs>("DragInitialize");
        public static readonly RoutedEvent GiveFeedbackEvent = Register<GiveFeedbackEventArgs>("GiveFeedback");
        public static readonly RoutedEvent DragDropCompletedEvent = Register<DragDropCompletedEventArgs>("DragDropCompleted");

        public static readonly DependencyProperty AllowCapturedDragProperty =
            DependencyProperty.RegisterAttached("AllowCapturedDrag", typeof(bool), typeof(DragDropManager), new PropertyMetadata(false));

        private static RoutedEvent Register<T>(string name)
        {
            return EventManager.RegisterRoutedEvent(name, RoutingStrategy.Bubble, typeof(EventHandler<T>), typeof(DragDropManager));
        }

        public static void SetAllowCapturedDrag(DependencyObject element, bool value)
        {
            element.SetValue(AllowCapturedDragProperty, value);
        }

        public static void AddDragOverHandler(UIElement element, EventHandler<DragEventArgs> handler) { element.AddHandler(DragOverEvent, handler); }
        public static void RemoveDragOverHandler(UIElement element, EventHandler<DragEventArgs> handler) { element.RemoveHandler(DragOverEvent, handler); }
        public static void AddDragLeaveHandler(UIElement element, EventHandler<DragEventArgs> handler) { element.AddHandler(DragLeaveEvent, handler); }
        public static void RemoveDragLeaveHandler(UIElement element, EventHandler<DragEventArgs> handler) { element.RemoveHandler(DragLeaveEvent, handler); }
        public static void AddDropHandler(UIElement element, EventHandler<DragEventArgs> handler) { element.AddHandler(DropEvent, handler); }
        public static void RemoveDropHandler(UIElement element, EventHandler<DragEventArgs> handler) { element.RemoveHandler(DropEvent, handler); }
        public static void AddDragInitializeHandler(UIElement element, EventHandler<DragInitializeEventArgs> handler) { element.AddHandler(DragInitializeEvent, handler); }
        public static void RemoveDragInitializeHandler(UIElement element, EventHandler<DragInitializeEventArgs> handler) { element.RemoveHandler(DragInitializeEvent, handler); }
        public static void AddGiveFeedbackHandler(UIElement element, EventHandler<GiveFeedbackEventArgs> handler) { element.AddHandler(GiveFeedbackEvent, handler); }
        public static void RemoveGiveFeedbackHandler(UIElement element, EventHandler<GiveFeedbackEventArgs> handler) { element.RemoveHandler(GiveFeedbackEvent, handler); }
        public static void AddDragDropCompletedHandler(UIElement element, EventHandler<DragDropCompletedEventArgs> handler) { element.AddHandler(DragDropCompletedEvent, handler); }
        public static void RemoveDragDropCompletedHandler(UIElement element, EventHandler<DragDropCompletedEventArgs> handler) { element.RemoveHandler(DragDropCompletedEvent, handler); }
    }
}

namespace Telerik.Windows.DragDrop.Behaviors
{
    using Telerik.Windows.DragDrop.Resources;

    public interface IDragPayload
    {
        void SetData(string format, object data);

        object GetData(string format);
    }

    public static class DragDropPayloadManager
    {
        public static IDragPayload GeneratePayload(DataConverter converter)
        {
            return new DragPayload();
        }

        public static object GetDataFromObject(object data, string format)
        {
            IDragPayload payload = data as IDragPayload;
            return payload != null ? payload.GetData(format) : null;
        }

        private class DragPayload : IDragPayload
        {
            private readonly Dictionary<string, object> data = new Dictionary<string, object>();

            public void SetData(string format, object data)
            {
                this.data[format] = data;
            }

            public object GetData(string format)
            {
                object value;
                return this.data.TryGetValue(format, out value) ? value : null;
            }
        }
    }
}

namespace Telerik.Windows.DragDrop.Resources
{
    public abstract class DataConverter
    {
    }
}
