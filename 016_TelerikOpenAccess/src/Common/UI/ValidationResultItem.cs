/*
 * A bindable node for a tree of validation results that holds display text, an icon address and a
 * list of resolution actions. It raises PropertyChanged only for expansion and selection, so a
 * bound tree can track those two states. Reassigning Text, IconUri or the list raises no
 * notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.OpenAccess.Common.UI
{
	public class ValidationResultItem : ITreeViewItem, INotifyPropertyChanged
	{
		private bool isExpanded = false;
		private bool isSelected = false;

		public ValidationResultItem()
		{
			this.ResolutionActions = new List<ResolutionActionItem>();
		}

		public bool IsExpanded
		{
			get
			{
				return isExpanded;
			}
			set
			{
				// Notification fires only on a real change, so setting the value it already holds
				// raises nothing.
				if (isExpanded != value)
				{
					isExpanded = value;
					OnPropertyChanged("IsExpanded");
				}
			}
		}

		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				if (isSelected != value)
				{
					isSelected = value;
					OnPropertyChanged("IsSelected");
				}
			}
		}

		public string Text
		{
			get;
			set;
		}
		public System.Uri IconUri
		{
			get;
			set;
		}
		public IList<ResolutionActionItem> ResolutionActions
		{
			get; set;
		}

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		
		#region Overrides
		/// <summary>
		/// Returns Text, which is null until it is assigned.
		/// </summary>
		public override string ToString()
		{
			return Text;
		}
		#endregion
	}
}
