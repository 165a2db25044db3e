/*
 * Fills wizard Parameters for the project Shop, marked as already enabled and set to add
 * App.config. The test then checks that GetSummary writes re-enable wording into the label and
 * numbers the chosen steps 1 to 3 in the text box.
 */
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject;
using Xunit;

namespace Tests.Workbench
{
    public class EnableProjectSummaryTests
    {
        [Fact]
        public void SummaryNumbersOnlyTheChosenStepsOfAReEnabledProject()
        {
            Parameters parameters = new Parameters("Shop");
            // Marking the project as already enabled is what brings the re-enable wording into the
            // header.
            parameters.IsProjectEnabled = true;
            parameters.AddConfigFile = true;
            parameters.ConfigName = "App.config";
            Label header = new Label();
            TextBox text = new TextBox();

            EnableWizardLibraryBase.GetSummary(parameters, header, text);

            Assert.Contains("re-enable", header.Text);
            // The config step is numbered first and names the chosen config file in quotes.
            Assert.Contains(" 1. Add or update a config file 'App.config'", text.Text);
            Assert.Contains(" 2. Add the assemblies", text.Text);
            Assert.Contains(" 3. Set or update the project properties", text.Text);
        }
    }
}
