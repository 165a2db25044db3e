using %ProductNamespace%;

namespace %DefaultNamespace%
{
	public class %ClassName%
	{
		// The fetch plans of the project, written by the FetchPlan browser.
	}
}
