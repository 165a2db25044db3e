/*
 * Receives solution events from the host and forwards two of them to the add-in: opening a
 * solution calls OnSolutionOpened and closing one calls OnSolutionClosed. Every other callback
 * only returns 0, the COM success code, and leaves any cancel flag as passed in, so it never
 * vetoes closing or unloading.
 */
using Microsoft.VisualStudio.Shell.Interop;
using System;

namespace Telerik.OpenAccess.Sdk.Addin.VSAddin
{
    internal class SolutionEventsSink : IVsSolutionEvents
    {
        private OpenAccessAddin80 addin;

        /// <summary>
        /// Rejects a null add-in up front, since both forwarding callbacks call into it.
        /// </summary>
        public SolutionEventsSink(OpenAccessAddin80 openAccessAddin)
        {
            if (openAccessAddin == null)
                throw new ArgumentNullException("openAccessAddin");
            this.addin = openAccessAddin;
        }

        public int OnAfterCloseSolution(object pUnkReserved)
        {
            this.addin.OnSolutionClosed();
            return 0;
        }

        public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
        {
            return 0;
        }

        public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            return 0;
        }

        /// <summary>
        /// Forwarded once the solution is open, whether new or existing; fNewSolution is ignored.
        /// </summary>
        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            this.addin.OnSolutionOpened();
            return 0;
        }

        public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            return 0;
        }

        public int OnBeforeCloseSolution(object pUnkReserved)
        {
            return 0;
        }

        public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
        {
            return 0;
        }

        public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
        {
            return 0;
        }

        public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
        {
            return 0;
        }

        public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
        {
            return 0;
        }
    }
}
