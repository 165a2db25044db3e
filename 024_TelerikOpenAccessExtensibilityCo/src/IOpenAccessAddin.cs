using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
	using System.ComponentModel.Design;

	using Telerik.OpenAccess.Extensibility.Contracts.Extensibility;

	/// <summary>
    /// Defines the contract that Add-Ins can opt into by being discoverable by the Data Access Extensibility.
    /// </summary>
    public interface IOpenAccessAddin
    {
        /// <summary>
        /// Called upon the initialization of the Add-In.
        /// </summary>
		/// <param name="serviceContainer">The container of services that the Data Access Extensibility exposes to Add-In writers.</param>
		void Initialize(IServiceContainer serviceContainer);

        /// <summary>
        /// Gets a list of <see cref="ICommandGroup"/>s containing the commands that should be injected in the Data Access Extensibility menus.
        /// </summary>
		/// <param name="level">The <see cref="ContextLevels"/> that this method is called for.</param>
		IList<ICommandGroup> GetCommands(ContextLevels level);
    }
}
