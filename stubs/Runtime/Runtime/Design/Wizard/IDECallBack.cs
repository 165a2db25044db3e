// Stands in for the data-access runtime's wizard framework, namespace Telerik.OpenAccess.Design.Wizard: the IDE side
// a wizard talks back to, and the queue of next-step actions a wizard hands it.
using System.Collections.Generic;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;

namespace Telerik.OpenAccess.Design.Wizard
{
    public interface IIDECallBack
    {
        void SetReverseMappingEnabled(bool enabled);

        void ReceiveNextActions(IList<NextStepAction_Base> nextStepActions);
    }

    public class NextStepActionHandler
    {
        private readonly List<NextStepAction_Base> nextStepActions = new List<NextStepAction_Base>();

        public IList<NextStepAction_Base> NextStepActions
        {
            get { return this.nextStepActions; }
        }

        public void AddNextStepAction(NextStepAction_Base nextStepAction)
        {
            this.nextStepActions.Add(nextStepAction);
        }
    }
}
