using System;

using Telerik.OpenAccess.Extensibility.Contracts.Extensibility;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
	using System.ComponentModel.Design;

	/// <summary>
	/// Defines the host for the gps ui.
	/// </summary>
	public interface IWorkflowHost : IServiceLocator
	{
		/// <summary>
		/// Shows the add-in ui.
		/// </summary>
		/// <param name="addInView">The add-in ui to be shown.</param>
		void ShowAddInView(object addInView);

		/// <summary>
		/// Gets or sets a value that indicates whether there is value in Navigation Forward.
		/// </summary>
		bool CanNavigateForward { get; set; }

		/// <summary>
		/// Gets or sets a value that indicates whether there is value in Navigation Back.
		/// </summary>
		bool CanNavigateBack { get; set; }

		/// <summary>
		/// Gets or sets a value that indicates whether Finish can be clicked.
		/// </summary>
		bool CanFinish { get; set; }

		/// <summary>
		/// Occurs when Navigate Back is called.
		/// </summary>
		event EventHandler NavigateBack;

		/// <summary>
		/// Occurs when Navigate Forward is called.
		/// </summary>
		event EventHandler NavigateForward;

		/// <summary>
		/// Occurs when Finish is called.
		/// </summary>
		event EventHandler RequestFinish;

		/// <summary>
		/// Occurs when Cancel is called.
		/// </summary>
		event EventHandler RequestCancel;
	}
}
