// Stands in for the data-access runtime's design-time wizards, namespace Telerik.OpenAccess.Design.Wizard.NextStepAction:
// the base of an action the IDE runs after a wizard completes.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.OpenAccess.Design.Wizard.NextStepAction
{
    public abstract class NextStepAction_Base
    {
        public string ClassName { get; set; }

        public string OtherClasses { get; set; }

        public ReadOnlyCollection<KeyValuePair<string, string>> ParametersList { get; set; }

        public abstract string GetDecription();

        public abstract string GetUndoDescription();
    }
}
