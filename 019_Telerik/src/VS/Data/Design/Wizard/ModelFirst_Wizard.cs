using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.OpenAccess.Design.Wizard;

namespace Telerik.VS.Data.Design.Wizard
{
	/// <summary>
	/// The model-first wizard: collects the settings its pages give, reports the progress of its
	/// tasks and hands the next-step actions to the IDE.
	/// </summary>
	public class ModelFirst_Wizard : ITaskSpawner
	{
		private readonly object[] pages;
		private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public ModelFirst_Wizard(IIDECallBack ideCallBack, params object[] pages)
		{
			this.IDECallBack = ideCallBack;
			this.pages = pages;
			this.NextStepActionHandler = new NextStepActionHandler();
		}

		public event ProgressChangedEventHandler ProgressChanged;

		public IDictionary<string, object> Parameters
		{
			get { return this.parameters; }
		}

		public IIDECallBack IDECallBack { get; private set; }

		public NextStepActionHandler NextStepActionHandler { get; private set; }

		/// <summary>
		/// Returns the first page that gives the properties of <typeparamref name="T"/>, or null.
		/// </summary>
		public T GetPropertiesFromPages<T>() where T : class
		{
			return this.pages.OfType<T>().FirstOrDefault();
		}

		public void ReportProgress(string message, int percentage)
		{
			if (this.ProgressChanged != null)
			{
				this.ProgressChanged(this, new ProgressChangedEventArgs(percentage, message));
			}
		}

		/// <summary>
		/// Hands the queued next-step actions to the IDE.
		/// </summary>
		public void SendNextActions()
		{
			this.IDECallBack.ReceiveNextActions(this.NextStepActionHandler.NextStepActions);
		}
	}
}
