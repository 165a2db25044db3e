using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using Telerik.OpenAccess.Data.Common;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Core.Utility;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Holds the endpoint settings of a persistent type.
	/// </summary>
	public class EndpointData : INotifyPropertyChanged
	{
		/// <summary>
		/// Initialize all variables
		/// </summary>
		public EndpointData(MetaPersistentType type, string endpointName)
		{
			// Each assignment runs its setter, but no handler can be attached yet, so these lines
			// only establish the all-off state.
			this.IsIncluded = false;
			this.IsEditable = false;
			this.CanDelete = false;
			this.CanInsert = false;
			this.persistentType = type;
			this.shouldIncludeList = false;
			this.shouldIncludeDetails = false;
			this.endpointName = endpointName;
		}
		/// <summary>
		/// Class property that should be bounded to the appropriate button to determine if the 
		/// EndPoint can be inserted. It set and gets the value of this EndPoint. 
		/// The valid values are true and false.
		/// </summary>
		public bool CanInsert
		{
			get
			{
				return canInsert;
			}
			set
			{
				canInsert = value;
				SetIsIncluded(value);
				OnPropertyChanged("CanInsert");
			}
		}

		/// <summary>
		/// Class property that should be bounded to the appropriate button to determine if the 
		/// EndPoint can be deleted. It set and gets the value of this EndPoint.
		/// The valid values are true and false.
		/// </summary>
		public bool CanDelete
		{
			get
			{
				return canDelete;
			}
			set
			{
				canDelete = value;
				// Delete only forces inclusion on, and clearing it leaves inclusion as it is.
				if(value) IsIncluded = true;
				OnPropertyChanged("CanDelete");
			}
		}
		/// <summary>
		/// Class property that should be boundet to the appropriate button to determine if the
		/// EndPoint should be included in Details. It set and gets the Value of this EndPoint.
		/// The valid values are true or false.
		/// </summary>
		public bool ShouldIncludeDetails
		{
			get
			{
				return shouldIncludeDetails;
			}
			set
			{
				// Unchanged values are skipped so no events are raised and the inclusion logic
				// does not run again.
				if (shouldIncludeDetails != value)
				{
					shouldIncludeDetails = value;
					// Going through IsIncluded also sets the other of list or details, so checking
					// Details on an empty entry checks List too.
					if (value)
					{
						this.IsIncluded = true;
						this.OnPropertyChanged("IsIncluded");
					}
					else
					{
						SetIsIncluded(false);
					}
					OnPropertyChanged("ShouldIncludeDetails");
				}
			}
		}
		/// <summary>
		/// Class property that should be boundet to the appropriate button to determine if the
		/// EndPoint should be included in List. It set and gets the Value of this EndPoint.
		/// The valid values are true or false.
		/// </summary>
		public bool ShouldIncludeList
		{
			get
			{
				return shouldIncludeList;
			}
			set
			{
				if (shouldIncludeList != value)
				{
					shouldIncludeList = value;
					// Going through IsIncluded also sets Details, so checking List on an empty
					// entry checks Details too.
					if (value)
					{
						this.IsIncluded = true;
						this.OnPropertyChanged("IsIncluded");
					}
					else
					{
						SetIsIncluded(false);
					}
					
					OnPropertyChanged("ShouldIncludeList");
				}
			}
		}
		
		/// <summary>
		/// Class property that should be bounded to the appropriate button to determine if the 
		/// EndPoint can be edited. It set and gets the value of this EndPoint. 
		/// The valid values are true and false.
		/// </summary>
		public bool IsEditable
		{
			get
			{
				return isEditable;
			}
			set
			{
				isEditable = value;
				OnPropertyChanged("IsEditable");
				SetIsIncluded(value);
			}
		}

		/// <summary>
		/// Class property that should be bounded to the appropriate button to determine if the 
		/// EndPoint should be checked. It set and gets the value of this EndPoint. 
		/// The valid values are true and false.
		/// </summary>
		public bool IsIncluded
		{
			get
			{
				return isIncluded;
			}
			set
			{
				// Backing fields are written directly because the setters of those properties call
				// back into IsIncluded or SetIsIncluded and would recurse. Turning inclusion on
				// sets list and details but leaves edit, insert and delete unchanged; turning it
				// off clears all five.
				isIncluded = value;
				this.shouldIncludeDetails = value;
				this.shouldIncludeList = value;
				if (!value)
				{
					this.isEditable = false;
					this.canDelete = false;
					this.canInsert = false;

					this.OnPropertyChanged("IsEditable");
					this.OnPropertyChanged("CanDelete");
					this.OnPropertyChanged("CanInsert");
				}
				this.OnPropertyChanged("IsIncluded");
				this.OnPropertyChanged("ShouldIncludeDetails");
				this.OnPropertyChanged("ShouldIncludeList");
			}
		}
		/// <summary>
		/// Property that allows you to set and get the value of the instance variable persistentType
		/// </summary>
		public MetaPersistentType PersistentType
		{
			get
			{
				return persistentType;
			}
			set
			{
				persistentType = value;
			}
		}
		/// <summary>
		/// Property that allows you to set and get the value of the instance variable endpiointName.
		/// </summary>
		public string EndPointName
		{
			get
			{
				return endpointName;
			}
			set
			{
				this.endpointName = value;
			}
		}

		#region Private Methods

		/// <summary>
		/// Recomputes inclusion from the edit, insert, details and list flags; delete is not
		/// counted. If isChecked is true and any of them is set, IsIncluded becomes true, which
		/// also turns on list and details. Otherwise inclusion is cleared only when all four are
		/// off, and the field is written directly so the other flags keep their values.
		/// </summary>
		private void SetIsIncluded(bool isChecked)
		{
			if(isChecked)
			{
				if (this.IsEditable || this.CanInsert || this.ShouldIncludeDetails || this.ShouldIncludeList)
				{
					this.IsIncluded = true;
					return;
				}
			}
			if (!this.IsEditable && !this.CanInsert && !this.ShouldIncludeDetails && !this.ShouldIncludeList)
			{
				isIncluded = false;
				// Need to update IsIncluded
				OnPropertyChanged("IsIncluded");
			}
		}
		#endregion

		private bool isEditable;
		private bool isIncluded;
		private MetaPersistentType persistentType;
		private string endpointName;
		private bool canDelete;
		private bool canInsert;
		private bool shouldIncludeList;
		private bool shouldIncludeDetails;

		#region INotifyPropertyChanged Members
		/// <summary>
		/// Event that is raised when data is changed
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		/// <summary>
		/// Method that is needed to use if data has changed, so the GUI is updated
		/// </summary>
		/// <param name="name">the name of sender of the event</param>
		protected void OnPropertyChanged(string name)
		{
			// The local copy keeps an unsubscribe between the null check and the call from causing
			// a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
