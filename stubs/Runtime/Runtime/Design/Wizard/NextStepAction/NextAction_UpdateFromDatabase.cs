// Stands in for the data-access runtime's design-time wizards (Telerik.OpenAccess.Design.Wizard.NextStepAction,
// Telerik.VS.Data.Design.Core.NextStepAction): the update-from-database action the IDE runs after the wizard, and
// the key under which the wizard keeps that action's parameters.
namespace Telerik.OpenAccess.Design.Wizard.NextStepAction
{
    public class NextAction_UpdateFromDatabase : NextStepAction_Base
    {
        public override string GetDecription()
        {
            return string.Format("Update {0} from the database", this.ClassName);
        }

        public override string GetUndoDescription()
        {
            return string.Format("Undone: update {0} from the database", this.ClassName);
        }
    }
}

namespace Telerik.VS.Data.Design.Core.NextStepAction
{
    public static class UpdateNextStepAction
    {
        public const string NextStepActionParametersKey = "NextStepActionParameters";
    }
}
