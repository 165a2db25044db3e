using %ProductNamespace%;
using %ProductNamespace%.Util;

namespace %DefaultNamespace%
{
	/// <summary>
	/// Hands out object containers of the database that the connection %ConnectionName% names; a
	/// scope provider too, as the design-time tools list only those.
	/// </summary>
	public class %ClassName% : IObjectScopeProvider, IObjectContainerProvider
	{
		private static Database theDatabase;

		/// <summary>
		/// The database of the connection.
		/// </summary>
		static public Database Database()
		{
			if (theDatabase == null)
			{
				theDatabase = %ProductNamespace%.Database.Get("%ConnectionName%");
			}
			return theDatabase;
		}
	}
}
