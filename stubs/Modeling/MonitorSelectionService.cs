// Stand-in for the VS DSL modeling framework (Microsoft.VisualStudio.Modeling.Shell): the service
// that tells which document view is current.
namespace Microsoft.VisualStudio.Modeling.Shell
{
	public interface IMonitorSelectionService
	{
		object CurrentDocumentView { get; }
	}

	/// <summary>The current document view is the modeling view that was last active.</summary>
	public class MonitorSelectionService : IMonitorSelectionService
	{
		public object CurrentDocumentView { get { return ModelingDocView.Active; } }
	}
}
