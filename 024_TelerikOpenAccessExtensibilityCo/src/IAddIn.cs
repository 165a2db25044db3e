/*
 * Contract for an add-in in a stepwise workflow. It is initialized with a service locator, reports
 * a priority and moves between next and previous states returned as plain objects. It raises
 * events named for changes in whether it can navigate forward or back.
 */
using System;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public interface IAddIn
    {
        int Priority
        {
            get;
        }

        bool Initialize(IServiceLocator serviceLocator);

        bool IsInitialized
        {
            get;
        }

        bool Finish();

        bool IsFinished
        {
            get;
        }

        bool HasNextState
        {
            get;
        }

        object GetNextState();

        bool HasPreviousState
        {
            get;
        }

        object GetPreviousState();

        bool CanNavigateForward();

        event EventHandler CanNavigateForwardChanged;

        bool CanNavigateBack();

        event EventHandler CanNavigateBackChanged;
    }
}
