/*
 * Tests the workflow host and the Visual Studio solution-model service on a fresh copy of the Shop
 * sample. Workflows are built from slots of Step add-ins. host.Next finishes the current step, and
 * the workflow goes on through this thread's WPF dispatcher, so the tests pump it with
 * RunDispatcher until a condition holds or time runs out. Step and FinishEngine count their
 * finishes so the tests can assert that each runs exactly once. The last test builds the solution
 * model, adds a code file and checks that saving writes both the file and its project entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.DSW;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Extensibility
{
    public class SolutionModelTests
    {
        /// <summary>A wizard step of one page, or of none; its finishing is counted.</summary>
        private class Step : BaseViewAddIn, IViewModel, IView
        {
            /// <summary>
            /// Returned as Priority. The second test inserts steps with priorities 2 and 1 and
            /// expects priority 1 to show first.
            /// </summary>
            private readonly int priority;
            private readonly bool hasPage;
            /// <summary>
            /// Incremented with Interlocked because FinishCore can run on a background thread while
            /// the test thread reads the count.
            /// </summary>
            public int Finishes;

            public Step(int priority, bool hasPage)
            {
                this.priority = priority;
                this.hasPage = hasPage;
            }

            public override int Priority { get { return this.priority; } }

            /// <summary>
            /// The step is its own view, so host.CurrentView can be compared by reference to the
            /// step itself.
            /// </summary>
            public IView View { get { return this; } }

            public object DataContext { get; set; }

            protected override List<IViewModel> CreateViewModels()
            {
                // A step without a page supplies no view models, so the host has nothing to show
                // for it.
                return this.hasPage ? new List<IViewModel> { this } : new List<IViewModel>();
            }

            protected override bool FinishCore()
            {
                Interlocked.Increment(ref this.Finishes);
                return true;
            }
        }

        private class FinishEngine : IWorkflowFinishEngine
        {
            public int Finishes;

            public void Finish(IServiceLocator serviceLocator)
            {
                this.Finishes++;
            }
        }

        private static DswWorkflowHost Host(string folder)
        {
            ServiceContainer services = new ServiceContainer();
            // The Dte's Proxy doubles as the IServiceProvider that the solution-model service is
            // built from.
            services.AddService(typeof(ISolutionModelService), new VsSolutionModelService((IServiceProvider)new Dte(folder).Proxy));
            services.AddService(typeof(IWorkflowStateService), new WorkflowStateService());
            return new DswWorkflowHost(services);
        }

        private static InteractiveWorkflow Workflow(params AddInWorkflowSlot[] slots)
        {
            InteractiveWorkflow workflow = new InteractiveWorkflow();
            foreach (AddInWorkflowSlot slot in slots)
            {
                workflow.AddSlot(slot);
            }
            return workflow;
        }

        private static AddInWorkflowSlot Slot(AddInMultiplicity multiplicity, params Step[] steps)
        {
            AddInWorkflowSlot slot = new AddInWorkflowSlot(multiplicity);
            slot.AvailableAddIns.AddRange(steps);
            return slot;
        }

        /// <summary>Runs the dispatcher of this thread, where the workflow goes on after a step's background finish.</summary>
        private static void RunDispatcher(Func<bool> done, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Stops when done holds or the time budget runs out, whichever comes first; the
            // caller's asserts decide whether the wait succeeded.
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                DispatcherFrame frame = new DispatcherFrame();
                // The Background-priority callback ends the nested frame only after queued work of
                // higher priority has run. PushFrame blocks in a nested message loop until then.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
                Dispatcher.PushFrame(frame);
                // The sleep gives a step's background finish time to post its continuation between
                // pumps.
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void WorkflowWhoseLastStepHasNoPageFinishesThatStepOnceAndThenTheWorkflow()
        {
            string folder = Samples.CopyOfShop();
            Step first = new Step(0, true);
            Step last = new Step(0, false);
            FinishEngine engine = new FinishEngine();
            DswWorkflowHost host = Host(folder);
            using (InteractiveWorkflow workflow = Workflow(Slot(AddInMultiplicity.Single, first), Slot(AddInMultiplicity.Single, last)))
            {
                workflow.Run(host, engine);
                Assert.Same(first, host.CurrentView);

                host.Next();
                // Waits up to 5 seconds for the workflow itself to finish.
                RunDispatcher(() => engine.Finishes > 0, 5000);
                // Keeps pumping another 300 ms with a condition that never holds, so a second
                // finish of either step or the engine would be counted before the asserts.
                RunDispatcher(() => false, 300);
            }

            Assert.Equal(1, first.Finishes);
            Assert.Equal(1, last.Finishes);
            Assert.Equal(1, engine.Finishes);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void NextOnTheFirstStepOfASlotOfMultipleStepsShowsTheSecondStepOfThatSlot()
        {
            string folder = Samples.CopyOfShop();
            Step first = new Step(1, true);
            Step second = new Step(2, true);
            Step after = new Step(0, true);
            DswWorkflowHost host = Host(folder);
            // The Multiple slot holds both steps in reverse priority order; the Single slot after
            // it keeps a page ahead once the second step shows.
            using (InteractiveWorkflow workflow = Workflow(Slot(AddInMultiplicity.Multiple, second, first), Slot(AddInMultiplicity.Single, after)))
            {
                workflow.Run(host, new FinishEngine());
                Assert.Same(first, host.CurrentView);

                host.Next();
                // Returns as soon as the view leaves the first step, so the first step's finish
                // has already run.
                RunDispatcher(() => host.CurrentView != first, 5000);
                Assert.Equal(1, first.Finishes);
                Assert.Same(second, host.CurrentView);
                // Forward stays possible because the after slot has not been reached.
                Assert.True(host.CanNavigateForward);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SolutionModelIsBuiltFromTheSolutionAndAnAddedFileIsSavedToTheProject()
        {
            string folder = Samples.CopyOfShop();
            Dte dte = new Dte(folder);
            using (VsSolutionModelService service = new VsSolutionModelService((IServiceProvider)dte.Proxy))
            {
                ISolution solution = service.GetSolution();
                // The sample solution has exactly one project, so Single also asserts that count.
                VsProject project = solution.GetAllProjects<VsProject>().Single();
                Assert.Equal("Shop", project.Name);
                Assert.Contains(project.ProjectItems, i => i.Name == "Product.cs");

                project.AddProjectItem(new VsCodeFile("Order.cs", "namespace Shop { public class Order { } }"));
                // Saving must write both the new file's text and an Include entry in Shop.csproj,
                // which the asserts below read from disk.
                service.SaveSolution(solution);
            }

            string csproj = File.ReadAllText(Path.Combine(folder, "Shop", "Shop.csproj"));
            Assert.Contains("Include=\"Order.cs\"", csproj);
            Assert.Equal("namespace Shop { public class Order { } }", File.ReadAllText(Path.Combine(folder, "Shop", "Order.cs")));
            Directory.Delete(folder, true);
        }
    }
}
