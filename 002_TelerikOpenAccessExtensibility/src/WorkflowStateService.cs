/*
 * Keeps workflow values in memory by string key; setting an existing key replaces its value, and
 * reading a missing key returns null instead of throwing.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    public class WorkflowStateService : IWorkflowStateService
    {
        /// <summary>
        /// Keys follow Dictionary rules, so a null key throws ArgumentNullException.
        /// </summary>
        private Dictionary<string, object> states;

        public WorkflowStateService()
        {
            this.states = new Dictionary<string, object>();
        }

        public void SetValue(string key, object value)
        {
            if (!this.states.ContainsKey(key))
            {
                this.states.Add(key, value);
            }
            else
            {
                this.states[key] = value;
            }
        }

        public object GetValue(string key)
        {
            return !this.states.ContainsKey(key) ? null : this.states[key];
        }
    }
}
