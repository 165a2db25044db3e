/*
 * Runs registered filters in order, feeding each one's output into the next and starting from an
 * empty list; Register returns the pipeline so calls can be chained.
 */
using System.Collections.Generic;


namespace Telerik.Data.Dsl.Filtering
{
	public class ModelPipelineBase<T>
	{
		private readonly List<IModelFilter<T>> operations = new List<IModelFilter<T>>();


		public ModelPipelineBase<T> Register(IModelFilter<T> operation)
		{
			operations.Add(operation);
			return this;
		}

		public void Execute()
		{
			IEnumerable<T> startingpoint = new List<T>();
			foreach (
				IModelFilter<T> filterOperation in operations)
			{
				// Each filter gets the previous filter's result, so the order of Register calls
				// sets the order in which filters run.
				startingpoint = filterOperation.Execute(startingpoint);
			}
			IEnumerator<T> enumerator = startingpoint.GetEnumerator();
		}
	}
}
