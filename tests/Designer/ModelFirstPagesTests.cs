/*
 * Checks two parts of the model-first wizard. The first test checks the sentence a
 * NextAction_NewModelClass builds from its template, namespace and classes. The second checks how
 * a wizard page reacts to a task that ends in error. SettingsPage exposes the protected
 * TaskComplete so a test can end the page's task with a chosen status and no exceptions.
 */
using System;
using System.Drawing;
using Telerik.OpenAccess.Design.Wizard;
using Telerik.VS.Data.Design.NextStepAction;
using Telerik.VS.Data.Design.Wizard.Pages;
using Xunit;

namespace Tests.Designer
{
    public class ModelFirstPagesTests
    {
        private class CreationParams : IModelFirstCreationParams
        {
            public Uri TemplateFileName { get; set; }
        }

        private class SettingsPage : Page
        {
            public void Complete(WizardTaskStatus status)
            {
                this.TaskComplete(status, new Exception[0]);
            }
        }

        [Fact]
        public void NewModelClassActionDescribesTheTemplateTheNamespaceAndTheClasses()
        {
            var action = new NextAction_NewModelClass("Shop.Model", "Shop.rlinq", new CreationParams { TemplateFileName = new Uri("file:///templates/Entities.tt") })
            {
                ClassName = "Product",
                OtherClasses = "Category"
            };

            // Built from the template URI's path, the namespace, OtherClasses and ClassName; the
            // "Shop.rlinq" argument does not appear in the text.
            Assert.Equal("Use code generator /templates/Entities.tt to generate model (Shop.Model) and mapping Category from the model definition Product", action.GetDecription());
        }

        [Fact]
        public void PageFailedByAnErrorSkipsForwardAndKeepsTheWarningColourOnProgress()
        {
            var page = new SettingsPage();
            page.Complete(WizardTaskStatus.WTS_CancelledByError);
            // After a task cancelled by error, the next progress update marks the page to skip
            // forward and colours its message control Khaki.
            page.DoProgress(page, EventArgs.Empty);

            Assert.True(page.PageSkipForward);
            Assert.Equal(Color.Khaki, page.MessageControl.BackColor);
        }
    }
}
