/*
 * Provides an immutable, serializable pair that compares, hashes and orders by its two items. The
 * public Equals, GetHashCode and CompareTo delegate to the structural interface methods with
 * default comparers, so both items decide the result, with the first item taking precedence when
 * ordering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
	[Serializable]
	public class Tuple<T1, T2> : IStructuralEquatable, IStructuralComparable, IComparable, ITuple
	{
		private readonly T1 m_Item1;
		private readonly T2 m_Item2;

		public Tuple(T1 item1, T2 item2)
		{
			m_Item1 = item1;
			m_Item2 = item2;
		}

		public override bool Equals(object obj)
		{
			return ((IStructuralEquatable) this).Equals(obj, EqualityComparer<object>.Default);
		}

		public override int GetHashCode()
		{
			return ((IStructuralEquatable) this).GetHashCode(EqualityComparer<object>.Default);
		}

		/// <summary>
		/// Any tuple orders after null. An object of another type throws ArgumentException. The
		/// second items are compared only when the first items tie.
		/// </summary>
		int IStructuralComparable.CompareTo(object other, IComparer comparer)
		{
			if (other == null)
			{
				return 1;
			}

			var tuple = other as Tuple<T1, T2>;
			if (tuple == null)
			{
				throw new ArgumentException("other");
			}

			int comparison = 0;
			comparison = comparer.Compare(m_Item1, tuple.m_Item1);
			if (comparison != 0)
			{
				return comparison;
			}

			return comparer.Compare(m_Item2, tuple.m_Item2);
		}

		/// <summary>
		/// An object of another type, including a pair with different type arguments, is unequal
		/// rather than an error.
		/// </summary>
		bool IStructuralEquatable.Equals(object other, IEqualityComparer comparer)
		{
			if (other == null)
			{
				return false;
			}

			var tuple = other as Tuple<T1, T2>;
			if (tuple == null)
			{
				return false;
			}

			return comparer.Equals(m_Item1, tuple.m_Item1) && comparer.Equals(m_Item2, tuple.m_Item2);
		}

		int IStructuralEquatable.GetHashCode(IEqualityComparer comparer)
		{
			return CombineHashCodes(comparer.GetHashCode(m_Item1), comparer.GetHashCode(m_Item2));
		}

		/// <summary>
		/// Multiplies h1 by 33 via shift-and-add, then XORs in h2, so swapping the items usually
		/// changes the hash. Overflow wraps in the default unchecked context.
		/// </summary>
		internal static int CombineHashCodes(int h1, int h2)
		{
			return (((h1 << 5) + h1) ^ h2);
		}

		int IComparable.CompareTo(object obj)
		{
			return ((IStructuralComparable) this).CompareTo(obj, Comparer<object>.Default);
		}

		int ITuple.GetHashCode(IEqualityComparer comparer)
		{
			return ((IStructuralEquatable) this).GetHashCode(comparer);
		}

		/// <summary>
		/// Expects the opening parenthesis to be appended already; ToString does this, producing
		/// for example "(1, 2)".
		/// </summary>
		string ITuple.ToString(StringBuilder sb)
		{
			sb.Append(m_Item1);
			sb.Append(", ");
			sb.Append(m_Item2);
			sb.Append(")");
			return sb.ToString();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("(");
			return ((ITuple)this).ToString(sb);
		}

		public T1 Item1
		{
			get { return m_Item1; }
		}

		public T2 Item2
		{
			get { return m_Item2; }
		}

		int ITuple.Size
		{
			get { return 2; }
		}
	}
}
