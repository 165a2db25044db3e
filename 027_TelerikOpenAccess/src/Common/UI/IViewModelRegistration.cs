using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Provides hierarhical list of view models.
	/// </summary>
	public interface IViewModelRegistration
	{
		/// <summary>
		/// Gets the view model title.
		/// </summary>
        string Title { get; }

		/// <summary>
		/// Gets the view model.
		/// </summary>
		IPartViewModel ViewModelInstance { get; }

		/// <summary>
		/// Gets the child view models relative to this view model.
		/// </summary>
		IList<IViewModelRegistration> ChildRegistrations { get; }

		/// <summary>
		/// Gets the action run when a wizard moves forward past this view model.
		/// </summary>
		Action SequenceTransitionAction { get; }
	}
}
