/*
 * Subscribes the solution's handlers to the host's solution events and unsubscribes them. Init and
 * Deinit cover the same six events, and Deinit also clears the project cache.
 */
using EnvDTE;

namespace Telerik.OpenAccess.Sdk.Addin
{
	internal partial class VASolution
	{
		/// <summary>
		/// Routes the host's solution events to the handlers of the solution events region.
		/// </summary>
		internal void Init()
		{
			// Each call adds one more subscription and each Deinit removes one, so the two calls
			// need to be paired.
			solutionEvents.AfterClosing += new _dispSolutionEvents_AfterClosingEventHandler(SolutionAfterClosing);
			solutionEvents.BeforeClosing += new _dispSolutionEvents_BeforeClosingEventHandler(SolutionBeforeClosing);
			solutionEvents.Opened += new _dispSolutionEvents_OpenedEventHandler(SolutionOpened);
			solutionEvents.ProjectAdded += new _dispSolutionEvents_ProjectAddedEventHandler(ProjectAdded);
			solutionEvents.ProjectRemoved += new _dispSolutionEvents_ProjectRemovedEventHandler(ProjectRemoved);
			solutionEvents.ProjectRenamed += new _dispSolutionEvents_ProjectRenamedEventHandler(ProjectRenamed);
		}

		internal void Deinit()
		{
			// Removing with newly created delegates works because delegates compare equal by
			// target and method.
			solutionEvents.AfterClosing -= new _dispSolutionEvents_AfterClosingEventHandler(SolutionAfterClosing);
			solutionEvents.BeforeClosing -= new _dispSolutionEvents_BeforeClosingEventHandler(SolutionBeforeClosing);
			solutionEvents.Opened -= new _dispSolutionEvents_OpenedEventHandler(SolutionOpened);
			solutionEvents.ProjectAdded -= new _dispSolutionEvents_ProjectAddedEventHandler(ProjectAdded);
			solutionEvents.ProjectRemoved -= new _dispSolutionEvents_ProjectRemovedEventHandler(ProjectRemoved);
			solutionEvents.ProjectRenamed -= new _dispSolutionEvents_ProjectRenamedEventHandler(ProjectRenamed);
			// The cache is cleared after the handlers are detached, so no event can fill it again
			// afterwards.
			ClearProjectCache();
		}
	}
}
