/*
 * Builds names for generated insert, update and delete procedures and their parameters, through a
 * shared instance that is created lazily and can be replaced.
 */
using System;

namespace Telerik.OpenAccess.Converters.Common
{
	public class CrudUtility
	{
		private const string OldSpParameterNameFormat = "OACC_{0}";

		private const string SpNameFormat = "sp_oa_{0}__{1}";

		private static CrudUtility instance;

		protected CrudUtility()
		{ 
		
		}

		/// <summary>
		/// Created on first read. The setter lets another instance, such as a subclass permitted by
		/// the protected constructor, replace it.
		/// </summary>
		public static CrudUtility Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new CrudUtility();
				}

				return instance;
			}
			set { instance = value; }
		}
		
		/// <summary>
		/// Example: "Id" gives "OACC_Id".
		/// </summary>
		public string ConstructOldParameterName(string columnName)
		{
			return string.Format(OldSpParameterNameFormat, columnName);
		}

		/// <summary>
		/// Any operation other than Delete or Update maps to ins. Example: "Customer" with Update
		/// gives "sp_oa_upd__customer".
		/// </summary>
		public string ConstructOpenAccessCRUDProcedureName(string className, CrudOperationType operationType)
		{
			if (string.IsNullOrEmpty(className))
			{
				throw new ArgumentNullException("className", "Cannot be null.");
			}

			string operation = "ins";

			if (operationType == CrudOperationType.Delete)
			{
				operation = "del";
			}
			else if (operationType == CrudOperationType.Update)
			{
				operation = "upd";
			}

			return string.Format(SpNameFormat, operation, className.ToLower());
		}
	}
}
