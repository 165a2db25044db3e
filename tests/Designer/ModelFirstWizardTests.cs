/*
 * Checks the model-first wizard's preview page. Settings implements both creation-parameter
 * interfaces, Ide records what the wizard passes back, and PreviewPage sets the protected task
 * spawner to the wizard. With settings, an update enables reverse mapping, hands the IDE one
 * new-model-class action and reports progress 0 and then 100. Without settings, it sends no
 * actions and fails the page with a message.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Design.Wizard;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;
using Telerik.VS.Data.Design.NextStepAction;
using Telerik.VS.Data.Design.Wizard;
using Telerik.VS.Data.Design.Wizard.Pages;
using Xunit;

namespace Tests.Designer
{
    public class ModelFirstWizardTests
    {
        private class Settings : IDomainClassCreationParams, IModelFirstCreationParams
        {
            public string ModelNamespace { get { return "Shop.Model"; } }
            public string DesignerSurfaceName { get { return "Shop.rlinq"; } }
            public Uri TemplateFileName { get; set; }
        }

        private class Ide : IIDECallBack
        {
            /// <summary>
            /// Set only by the wizard's callbacks; Actions stays null if ReceiveNextActions is
            /// never called.
            /// </summary>
            public bool ReverseMapping;
            public IList<NextStepAction_Base> Actions;
            public void SetReverseMappingEnabled(bool enabled) { this.ReverseMapping = enabled; }
            public void ReceiveNextActions(IList<NextStepAction_Base> nextStepActions) { this.Actions = nextStepActions; }
        }

        private class PreviewPage : Preview_Page2
        {
            /// <summary>
            /// The page hands its work to the task spawner, so it is set to the wizard whose
            /// callbacks and progress are checked.
            /// </summary>
            public PreviewPage(ITaskSpawner wizard) { this.m_taskSpawner = wizard; }
        }

        [Fact]
        public void PreviewSendsANewModelClassActionForThePageSettingsAndEnablesReverseMapping()
        {
            var ide = new Ide();
            var wizard = new ModelFirst_Wizard(ide, new Settings { TemplateFileName = new Uri("file:///templates/Entities.tt") });
            var progress = new List<int>();
            // Percentages are recorded in the order they are reported.
            wizard.ProgressChanged += (s, e) => progress.Add(e.ProgressPercentage);

            new PreviewPage(wizard).DoUpdate(null, EventArgs.Empty);

            Assert.True(ide.ReverseMapping);
            Assert.IsType<NextAction_NewModelClass>(Assert.Single(ide.Actions));
            Assert.Equal(new[] { 0, 100 }, progress);
        }

        [Fact]
        public void PreviewWithoutModelFirstSettingsFailsThePage()
        {
            var ide = new Ide();
            // This wizard is built without creation settings, so the preview has no model-first
            // details to work from.
            var page = new PreviewPage(new ModelFirst_Wizard(ide));

            page.DoUpdate(null, EventArgs.Empty);

            Assert.Null(ide.Actions);
            Assert.Equal("No model-first details found.", page.EndingFailureMessage);
        }
    }
}
