using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;

#region Using directives

#endregion
namespace Telerik.Data.Dsl
{
	/// <summary>
	/// DomainTypeMemberSortComparer : 
	/// A sort comparer for DomainTypeMember.
	/// PK's will be sorted first and then other members by name.
	/// If the identity and the member name are the same 
	/// for two different instances, the first one is treated as smaller.
	/// </summary>
	/// <typeparam name="T">The member type.</typeparam>
	public class DomainTypeMemberSortComparer<T> : IComparer<T> where T : PropertyBase
	{
		/// <summary>
		/// The sortAscending flag is stored but Compare does not read it.
		/// </summary>
		public DomainTypeMemberSortComparer() : this(true)
		{
		}

		private bool sortAscending = true;

		public DomainTypeMemberSortComparer(bool sortAscending)
		{
			this.sortAscending = sortAscending;
		}

		/// <summary>
		/// Compare DomainTypeMembers.
		/// </summary>
		public int Compare(T member1, T member2)
		{
			bool p1 = member1.Identity;
			bool p2 = member2.Identity;
			// handle cases when the identity is different
			int val = (!p1).CompareTo(!p2);
			if (val == 0)
			{
				// Names are compared ignoring case, so "id" and "ID" tie.
				val = StringComparer.InvariantCultureIgnoreCase.Compare(member1.Name, member2.Name);
				if (val == 0 && !object.ReferenceEquals(member1, member2))
				{
					// A distinct instance with the same identity and name returns -1, so
					// Compare(a, b) and Compare(b, a) both return -1. Only a comparison of an
					// instance with itself yields 0.
					val = -1;
				}
			}
			return val;
		}
	}
}
