using System;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// A value handed to a template through TextTemplatingHost.Arguments, with the type the
    /// template reads it as. Serializable, so a template running in another AppDomain gets a copy.
    /// </summary>
    [Serializable]
    public class PropertyData
    {
        public PropertyData(object value, Type type)
        {
            this.Value = value;
            this.Type = type;
        }

        public object Value { get; private set; }

        public Type Type { get; private set; }
    }
}
