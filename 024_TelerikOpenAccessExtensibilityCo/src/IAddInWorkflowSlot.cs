/*
 * Contract for a workflow slot: required and provided parameters, accepted add-in count, available
 * add-ins, and a settable initializer that takes the slot and a service locator.
 */
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// ExactlyOne and Multiple share values with Single and OneOrMany, so they cannot be separate
    /// cases in one switch.
    /// </summary>
    public enum AddInMultiplicity
    {
        Single,
        OneOrMany,
        ZeroOrOne,

        // Names the workflow engine of part 002 uses for the same values.
        ExactlyOne = Single, Multiple = OneOrMany
    }

    public interface IAddInWorkflowSlot
    {
        bool IsOptional
        {
            get;
            set;
        }

        IList<RequiresProvidesParameter> RequiresParameters
        {
            get;
        }

        IList<RequiresProvidesParameter> ProvidesParameters
        {
            get;
        }

        AddInMultiplicity AddInMultiplicity
        {
            get;
        }

        Action<IAddInWorkflowSlot, IServiceLocator> InitializeMethod
        {
            get;
            set;
        }

        List<IAddIn> AvailableAddIns
        {
            get;
        }
    }
}
