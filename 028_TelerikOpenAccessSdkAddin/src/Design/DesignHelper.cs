using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Telerik.OpenAccess.Sdk.Addin.Design
{
    /// <summary>
    /// Lists the components of a designed form for the designers' and wizards' drop-downs.
    /// </summary>
    public class DesignHelper
    {
        /// <summary>
        /// The components of the host's container that are of the given type, in container order;
        /// the component being designed (exclude) is left out.
        /// </summary>
        public static ArrayList GetFilteredComponents(IDesignerHost host, object exclude, Type type)
        {
            ArrayList list = new ArrayList();
            foreach (IComponent component in host.Container.Components)
            {
                if (component != exclude && type.IsInstanceOfType(component))
                {
                    list.Add(component);
                }
            }
            return list;
        }

        /// <summary>
        /// One entry per component, keyed by its site name; a null list gives an empty one.
        /// </summary>
        public static ArrayList BuildKeyDataList(ArrayList components)
        {
            ArrayList list = new ArrayList();
            if (components != null)
            {
                foreach (IComponent component in components)
                {
                    list.Add(new KeyDataAsStringAndObject(component.Site != null ? component.Site.Name : component.ToString(), component));
                }
            }
            return list;
        }
    }

    /// <summary>
    /// A drop-down entry: the text shown (Key) and the object it stands for (Value).
    /// </summary>
    public class KeyDataAsStringAndObject
    {
        private readonly string key;
        private readonly object value;

        public KeyDataAsStringAndObject(string key, object value)
        {
            this.key = key;
            this.value = value;
        }

        public string Key
        {
            get { return this.key; }
        }

        public object Value
        {
            get { return this.value; }
        }

        public override string ToString()
        {
            return this.key;
        }
    }
}
