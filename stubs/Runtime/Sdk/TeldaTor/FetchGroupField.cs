// Stands in for the older metadata core's fetch group entry (TeldaTor.metadata.FetchGroupField):
// one field of a fetch group with the groups and depth fetched behind it, written from the callers.
namespace TeldaTor.metadata
{
	public class FetchGroupField
	{
		public FieldMetaData fmd;
		public bool isCollection;
		public bool keySet;
		public bool valueSet;
		/// <summary>Next fetch groups (or paths) of the referenced or value class.</summary>
		public string[] nextFetchGroups;
		/// <summary>Next fetch groups (or paths) of a map's key class.</summary>
		public string[] nextKeyFetchGroups;
		public int depth;

		public FetchGroupField(FieldMetaData fmd, bool isCollection, bool keySet, bool valueSet, string[] nextFetchGroups, string[] nextKeyFetchGroups, int depth)
		{
			this.fmd = fmd;
			this.isCollection = isCollection;
			this.keySet = keySet;
			this.valueSet = valueSet;
			this.nextFetchGroups = nextFetchGroups;
			this.nextKeyFetchGroups = nextKeyFetchGroups;
			this.depth = depth;
		}
	}
}
