// Stands in for the data-access runtime's keyed data store that wizard steps share (a session).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Metadata
{
    public interface IStoreDataContainer
    {
        T GetData<T>(string key);

        void SetData<T>(string key, T value);

        bool ContainsKey(string key);
    }

    public class StoreDataContainer : IStoreDataContainer
    {
        private readonly Dictionary<string, object> data = new Dictionary<string, object>();

        /// <summary>The value stored under the key, or the type's default when none is.</summary>
        public T GetData<T>(string key)
        {
            object value;
            return this.data.TryGetValue(key, out value) && value is T ? (T)value : default(T);
        }

        public void SetData<T>(string key, T value)
        {
            this.data[key] = value;
        }

        public bool ContainsKey(string key)
        {
            return this.data.ContainsKey(key);
        }
    }
}
