// Visual Studio's Properties window on the active project: the project's own properties and those
// of the extenders that the registered extender providers give it, each under its category, in a
// WinForms property grid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using VisualStudioStandIn;

namespace Host
{
    public static partial class Program
    {
        /// <summary>
        /// Shows the active project's Properties window and waits until it is closed; then the values
        /// shown are printed and the project is saved, as Visual Studio saves a changed project.
        /// </summary>
        private static void ShowProperties(Dte dte)
        {
            Project project = ((object[])dte.ActiveSolutionProjects).Cast<Project>().First();
            List<PropertyDescriptor> shown = new List<PropertyDescriptor>
            {
                new ShownProperty("Project File", new Attribute[] { new CategoryAttribute("Misc") }, typeof(string), () => project.Properties.Item("FileName").Value, null),
                new ShownProperty("Project Folder", new Attribute[] { new CategoryAttribute("Misc") }, typeof(string), () => project.Properties.Item("FullPath").Value, null),
            };
            foreach (string name in ((object[])project.ExtenderNames).Cast<string>())
            {
                object extender = project.get_Extender(name);
                Console.WriteLine("extender: " + name + (extender == null ? " (none)" : " " + extender.GetType().FullName));
                if (extender != null)
                {
                    shown.AddRange(TypeDescriptor.GetProperties(extender).Cast<PropertyDescriptor>()
                        .Select(p => new ShownProperty(p.Name, p.Attributes.Cast<Attribute>().ToArray(), p.PropertyType, () => p.GetValue(extender), p.IsReadOnly ? null : (Action<object>)(v => p.SetValue(extender, v)))));
                }
            }
            Form window = new Form { Text = "Properties - " + project.Name, Width = 400, Height = 500 };
            window.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = new BrowseObject(new PropertyDescriptorCollection(shown.ToArray())) });
            Application.Run(window);
            foreach (PropertyDescriptor property in shown)
            {
                Console.WriteLine("property: " + property.Category + " " + property.Name + " = " + property.GetValue(null));
            }
            project.Save("");
        }

        /// <summary>What the Properties window shows: the properties gathered for the project.</summary>
        private sealed class BrowseObject : CustomTypeDescriptor
        {
            private readonly PropertyDescriptorCollection properties;

            public BrowseObject(PropertyDescriptorCollection properties) { this.properties = properties; }

            public override PropertyDescriptorCollection GetProperties() { return this.properties; }
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return this.properties; }
            public override string GetClassName() { return "Project Properties"; }
        }

        /// <summary>A property read and written through its owner (the project or an extender); read-only without a setter.</summary>
        private sealed class ShownProperty : PropertyDescriptor
        {
            private readonly Type type;
            private readonly Func<object> get;
            private readonly Action<object> set;

            public ShownProperty(string name, Attribute[] attributes, Type type, Func<object> get, Action<object> set) : base(name, attributes)
            {
                this.type = type;
                this.get = get;
                this.set = set;
            }

            public override Type ComponentType { get { return typeof(BrowseObject); } }
            public override bool IsReadOnly { get { return this.set == null; } }
            public override Type PropertyType { get { return this.type; } }
            public override object GetValue(object component) { return this.get(); }
            public override void SetValue(object component, object value) { this.set(value); }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
