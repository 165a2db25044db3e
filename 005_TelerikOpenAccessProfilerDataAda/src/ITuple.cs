using System.Collections;
using System.Text;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
	/// <summary>
	/// The members every tuple of this namespace gives to its explicit implementations.
	/// </summary>
	internal interface ITuple
	{
		int GetHashCode(IEqualityComparer comparer);

		string ToString(StringBuilder sb);

		int Size { get; }
	}
}
