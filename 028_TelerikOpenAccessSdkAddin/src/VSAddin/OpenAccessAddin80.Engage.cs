/*
 * Attaches the add-in to the host. It creates the build output and shares it through a static
 * field, then wraps four methods of the build event handler in delegates kept on the instance, so
 * the same delegates can be removed later. When the host offers the solution service, it also
 * registers a solution events sink and keeps the returned cookie.
 */
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;

namespace Telerik.OpenAccess.Sdk.Addin.VSAddin
{
    public partial class OpenAccessAddin80
    {
        /// <summary>
        /// Hooks the add-in to the host: the build output, the build events and the solution
        /// events. Disengage undoes each step.
        /// </summary>
        internal void Engage()
        {
            this.buildOutput = new BuildOutput(this.applicationObject);
            // The static copy lets static code reach the same output as the instance.
            OpenAccessAddin80.staticBuildOutput = this.buildOutput;
            // The events object is kept in a field, because an EnvDTE events object held only in a
            // local variable can be collected, which stops its events.
            this.buildEvents = this.applicationObject.Events.BuildEvents;
            this.buildEventHandler = this.CreateBuildEventHandler(this.applicationObject, this.buildOutput);
            // The delegates are stored in fields because removing a handler needs a delegate equal
            // to the one that was added.
            this.buildBeginHandler = new _dispBuildEvents_OnBuildBeginEventHandler(this.buildEventHandler.OnBuildBegin);
            this.buildDoneHandler = new _dispBuildEvents_OnBuildDoneEventHandler(this.buildEventHandler.OnBuildDone);
            this.buildProjConfigBeginEventHandler = new _dispBuildEvents_OnBuildProjConfigBeginEventHandler(this.buildEventHandler.OnBuildProjConfigBegin);
            this.buildProjConfigDoneEventHandler = new _dispBuildEvents_OnBuildProjConfigDoneEventHandler(this.buildEventHandler.OnBuildProjConfigDone);
            ((_dispBuildEvents_Event)this.buildEvents).OnBuildBegin += this.buildBeginHandler;
            ((_dispBuildEvents_Event)this.buildEvents).OnBuildDone += this.buildDoneHandler;
            ((_dispBuildEvents_Event)this.buildEvents).OnBuildProjConfigBegin += this.buildProjConfigBeginEventHandler;
            ((_dispBuildEvents_Event)this.buildEvents).OnBuildProjConfigDone += this.buildProjConfigDoneEventHandler;
            // Without the solution service, no sink is created and no cookie is set.
            IVsSolution vsSolution = this.GetVsSolution();
            if (vsSolution != null)
            {
                this.solutionEvents = new SolutionEventsSink(this);
                // The cookie identifies this registration for the later unadvise call.
                vsSolution.AdviseSolutionEvents(this.solutionEvents, out this.eventsSinkCookie);
            }
        }
    }
}
