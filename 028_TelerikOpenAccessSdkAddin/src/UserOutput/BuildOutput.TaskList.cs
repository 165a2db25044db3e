namespace Telerik.OpenAccess.Sdk.Addin.UserOutput
{
    internal partial class BuildOutput
    {
        /// <summary>
        /// Once items are in the task list, their navigation is routed to TaskNavigated; the
        /// events are hooked on the first call only.
        /// </summary>
        private void ConfigTaskListAfterAddingItems()
        {
            if (taskListEvents != null || applicationObject == null)
                return;
            taskListEvents = applicationObject.Events.get_TaskListEvents(string.Empty);
            taskListEvents.TaskNavigated += new EnvDTE._dispTaskListEvents_TaskNavigatedEventHandler(TaskNavigated);
        }

        public void Deinit()
        {
            if (taskListEvents == null)
                return;
            taskListEvents.TaskNavigated -= new EnvDTE._dispTaskListEvents_TaskNavigatedEventHandler(TaskNavigated);
            taskListEvents = null;
        }
    }
}
