using %ProductNamespace%;
using %ProductNamespace%.Util;

namespace %DefaultNamespace%
{
	/// <summary>
	/// Hands out the object scopes of the database that the connection %ConnectionName% names.
	/// </summary>
	public class %ClassName% : IObjectScopeProvider
	{
		private static Database theDatabase;
		private static IObjectScope theObjectScope;

		/// <summary>
		/// Forgets the database and the scope, so that the next call opens them again with the
		/// classes as they are loaded now.
		/// </summary>
		static public void AdjustForDynamicLoad()
		{
			theObjectScope = null;
			theDatabase = null;
		}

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

		/// <summary>
		/// The scope shared by the callers.
		/// </summary>
		static public IObjectScope ObjectScope()
		{
			if (theObjectScope == null)
			{
				theObjectScope = GetNewObjectScope();
			}
			return theObjectScope;
		}

		/// <summary>
		/// A new scope of the database.
		/// </summary>
		static public IObjectScope GetNewObjectScope()
		{
			return Database().GetObjectScope();
		}
	}
}
