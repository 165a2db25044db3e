/*
 * Holds the configuration of one step in an add-in workflow: a multiplicity fixed at construction,
 * an optional flag, and three lists. The constructor creates the lists empty and the properties
 * hand them out by reference, so callers fill them in place. The initialization callback is only
 * stored here.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    public class AddInWorkflowSlot : IAddInWorkflowSlot
    {
        private readonly List<IAddIn> addins;
        private readonly IList<RequiresProvidesParameter> requiresParameters;
        private readonly IList<RequiresProvidesParameter> providesParameters;

        /// <summary>
        /// The ZeroOrOne default is always replaced by the value passed to the constructor.
        /// </summary>
        private AddInMultiplicity addInMultiplicity = AddInMultiplicity.ZeroOrOne;

        public AddInWorkflowSlot(AddInMultiplicity addInMultiplicity)
        {
            this.addins = new List<IAddIn>();
            this.AddInMultiplicity = addInMultiplicity;
            this.requiresParameters = new List<RequiresProvidesParameter>();
            this.providesParameters = new List<RequiresProvidesParameter>();
        }

        /// <inheritdoc />
        public bool IsOptional { get; set; }

        /// <inheritdoc />
        public AddInMultiplicity AddInMultiplicity
        {
            get { return this.addInMultiplicity; }
            private set { this.addInMultiplicity = value; }
        }

        /// <inheritdoc />
        public List<IAddIn> AvailableAddIns
        {
            // Returns the live list, not a copy, so add-ins that callers add become part of the
            // slot.
            get { return this.addins; }
        }

        /// <inheritdoc />
        public IList<RequiresProvidesParameter> RequiresParameters
        {
            get { return this.requiresParameters; }
        }

        /// <inheritdoc />
        public IList<RequiresProvidesParameter> ProvidesParameters
        {
            get { return this.providesParameters; }
        }

        /// <inheritdoc />
        public Action<IAddInWorkflowSlot, IServiceLocator> InitializeMethod
        { get; set; }
    }
}
