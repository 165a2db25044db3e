/*
 * A user control that swaps the template of its inner content element between a display template
 * and an edit template. Both templates are looked up as resources when the control's template is
 * applied. A left click switches to the edit template and takes focus. Losing focus switches back
 * unless the drop-down is open, and closing the drop-down also switches back. When SelectedValue
 * changes while the editor is shown, the control walks up the visual tree to the nearest
 * TreeViewItem and runs SelectionChangedCommand with that item's data context.
 */
using System.Windows;
using System.Collections;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.OpenAccess.Common.UI
{
    public partial class DropDownEditorControl : UserControl
    {
        public DropDownEditorControl()
        {
            this.InitializeComponent();

            this.LostFocus += this.DropDownEditorControl_LostFocus;
            this.MouseLeftButtonDown += this.DropDownEditorControl_MouseLeftButtonDown;
            // With the control as its own DataContext, the bindings inside both templates resolve
            // against its own properties. This value also replaces any data context the control
            // and its children would otherwise inherit.
            this.DataContext = this; 
        }
        
        private void DropDownEditorControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the click handled stops it from bubbling further up to ancestors such as the
            // enclosing tree view item.
            e.Handled = true;
            // If no edit template was found, the click is still swallowed but nothing else
            // changes.
            if (this.editTemplate != null)
            {
                this.content.Template = this.editTemplate;
                // Focus is taken so that a later LostFocus can return the control to display mode.
                this.Focus();
            }           
        }

        private void DropDownEditorControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // LostFocus bubbles, so this also runs when an element inside the editor loses focus;
            // an open drop-down keeps the editor in place.
            if (this.IsEditorShown() && !this.IsDropDownOpen)
            {
                this.HideEditor();
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // TryFindResource gives null for a missing resource, and the cast gives null for a
            // resource that is not a ControlTemplate; in either case the field stays null.
            this.displayTemplate = this.TryFindResource("displayTemplate") as ControlTemplate;
            this.editTemplate = this.TryFindResource("editTemplate") as ControlTemplate;
            
            // Every newly applied template starts out in display mode.
            this.content.Template = this.displayTemplate;
        }          

        private bool IsEditorShown()
        {
            // Guards calls made before the named content element exists.
            if (this.content == null)
            {
                return false;
            }
            return this.content.Template == this.editTemplate;
        }

        private void HideEditor()
        {
            this.content.Template = this.displayTemplate;
        }

        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register("SelectedValue", typeof(object), typeof(DropDownEditorControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSelectedValueChanged)));

        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DropDownEditorControl control = d as DropDownEditorControl; 
            if (control == null)
            {
                return;
            }

            var command = control.SelectionChangedCommand;
            // The check on the editor being shown means values set while the display template is
            // showing, for example by the initial binding, do not run the command.
            if (command != null && control.IsEditorShown())
            {
                TreeViewItem owner = null; 
                // The walk starts at the control itself and stops at the first TreeViewItem; if
                // there is none, the command is not run.
                for (DependencyObject current = control; current != null; current = VisualTreeHelper.GetParent(current))
                {
                    owner = current as TreeViewItem; 
                    if (owner != null)
                    {
                        break;
                    }
                }

                if (owner != null)
                {
                    // The parameter is the tree item's data context, not the new SelectedValue.
                    command.Execute(owner.DataContext);
                }               
            }
        }

        public static readonly DependencyProperty DropDownSourceProperty = DependencyProperty.Register("DropDownSource", typeof(IEnumerable), typeof(DropDownEditorControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDropDownSourceChanged)));

        private static void OnDropDownSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {           
        }

        public static readonly DependencyProperty SelectionChangedCommandProperty = DependencyProperty.Register("SelectionChangedCommand", typeof(ICommand), typeof(DropDownEditorControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSelectionCommandChanged)));
     
        private static void OnSelectionCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
           
        }

        public object SelectedValue
        {
            get { return this.GetValue(SelectedValueProperty); }
            set { this.SetValue(SelectedValueProperty, value); }
        }

        public IEnumerable DropDownSource
        {
            get { return this.GetValue(DropDownSourceProperty) as IEnumerable; }
            set { this.SetValue(DropDownSourceProperty, value); }
        }

        public ICommand SelectionChangedCommand
        {
            get { return this.GetValue(SelectionChangedCommandProperty) as ICommand; }
            set { this.SetValue(SelectionChangedCommandProperty, value); }
        }

        private ControlTemplate displayTemplate;
        private ControlTemplate editTemplate;

        private bool isDropDownOpen;
        /// <summary>
        /// This is a plain property with no change notification; only the transition from open to
        /// closed has an effect.
        /// </summary>
        public bool IsDropDownOpen
        {
            get { return this.isDropDownOpen; }
            set
            {             
                // Closing the drop-down hides the editor. Setting false while it is already false
                // does nothing.
                if (this.isDropDownOpen && !value)
                {
                    this.HideEditor();
                }

                this.isDropDownOpen = value;
            }
        }
    }
}
