/*
 * Describes a domain method: its name, the stored procedure it calls and the shape of its result,
 * all set once by the constructor.
 */
namespace Telerik.OpenAccess.Converters.Common
{
	public class DomainMethod
	{
		public DomainMethod(string name, string storedProcedureName, DomainMethodReturnShape returnShape)
		{
			this.Name = name;
			this.StoredProcedureName = storedProcedureName;
			this.ReturnShape = returnShape;
		}

		public string Name
		{
			get;
			private set;
		}

		public string StoredProcedureName
		{
			get;
			private set;
		}

		public DomainMethodReturnShape ReturnShape
		{
			get;
			private set;
		}
	}
}
