using System.Collections.Generic;
using Telerik.VS.Data.Design;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// One option per workflow, in the given order. The texts live in resources the tree does not
	/// hold; a missing lookup leaves the resource name (the workflow) as title and no details.
	/// </summary>
	internal static class DomainModelTypeOptionFactory
	{
		public static IEnumerable<DomainModelTypeOption> CreateDomainModelTypeOptions(IEnumerable<ModelGenerationWorkflow> workflows)
		{
			List<DomainModelTypeOption> options = new List<DomainModelTypeOption>();
			foreach (ModelGenerationWorkflow workflow in workflows)
			{
				options.Add(new DomainModelTypeOption(workflow, null, workflow.ToString(), string.Empty));
			}
			return options;
		}
	}
}
