using System;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;

namespace Telerik.VS.Data.Design.Wizard.MultipleNextStepActions
{
    /// <summary>
    /// One next action offered to the user after the model-first wizard: the action, its place in
    /// the list, whether it is to run, and how it is run.
    /// </summary>
    public class UserNextAction
    {
        private readonly Action execute;

        public UserNextAction(NextStepAction_Base nextStepAction, int priority, Action execute)
        {
            this.NextStepAction = nextStepAction;
            this.Priority = priority;
            this.execute = execute;
            this.Selected = true;
        }

        public NextStepAction_Base NextStepAction { get; private set; }

        public int Priority { get; private set; }

        public bool Selected { get; set; }

        public string Description
        {
            get { return this.NextStepAction.GetDecription(); }
        }

        public void Execute()
        {
            this.execute();
        }
    }
}
