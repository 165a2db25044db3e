// Stand-in for the VS DSL modeling framework (Microsoft.VisualStudio.Modeling.Shell): a menu
// command shown only while a document of the given editor is active.
using System;
using System.ComponentModel.Design;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	public class CommandContextBoundMenuCommand : DynamicStatusMenuCommand
	{
		public CommandContextBoundMenuCommand(IServiceProvider serviceProvider, EventHandler invokeHandler, CommandID id, Guid editorFactoryId)
			: base(OnStatus, invokeHandler, id)
		{
			this.EditorFactoryId = editorFactoryId;
		}

		public Guid EditorFactoryId { get; private set; }

		private static void OnStatus(object sender, EventArgs e)
		{
			var command = (CommandContextBoundMenuCommand)sender;
			ModelingDocView view = ModelingDocView.Active;
			command.Visible = command.Enabled = view != null && view.DocData != null && view.DocData.EditorFactoryId == command.EditorFactoryId;
		}
	}
}
