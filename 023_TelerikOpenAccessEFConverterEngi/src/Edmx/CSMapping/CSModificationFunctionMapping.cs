/*
 * Three independent flags for the insert, update and delete functions of a mapping; they are set
 * at construction and only code in this assembly can change them.
 */
namespace Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping
{
	public class CSModificationFunctionMapping
    {
		internal CSModificationFunctionMapping(bool insertFunction, bool updateFunction, bool deleteFunction)
		{
			InsertFunction = insertFunction;
			UpdateFunction = updateFunction;
			DeleteFunction = deleteFunction;
		}

		public bool InsertFunction
		{
			get;
			internal set;
		}

		public bool UpdateFunction
		{
			get;
			internal set;
		}

		public bool DeleteFunction
		{
			get;
			internal set;
		}
	}
}
