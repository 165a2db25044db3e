/*
 * Tests the add-in's Enable Project and Add Context Provider commands on copies of the sample.
 * Each test removes the Shop.rlinq items from the project file, switches on the old menu through
 * an ExtensibilityGlobals section in the .sln, opens the solution, and runs a command through
 * IDTCommandTarget.Exec. RunEnableProjectWizard drives the modal wizard from a timer: it fills
 * each page through a callback, presses Next or Finish, and returns the titles of any other modal
 * forms it dismissed. All walks the whole control tree so that buttons and boxes nested in panels
 * are found. The assertions then read the files the command saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.Data.Framework;
using Microsoft.VisualStudio.Data.Services;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class EnableProjectTests
    {
        /// <summary>
        /// With Config ticked, enabling a plain project must add the openaccess section and
        /// connection to App.config and record the config file and connection id in the project
        /// file.
        /// </summary>
        [Fact]
        public void EnablingAPlainProjectWithConfigTickedWritesTheConfigSectionAndTheProjectProperties()
        {
            string folder = Samples.CopyOfShop();
            // A plain project: no domain model, and the old menu switched on for the solution.
            string projectFile = Path.Combine(folder, "Shop", "Shop.csproj");
            // Removes each element whose Include starts with Shop.rlinq, together with its content
            // up to the matching closing tag; \1 refers back to the tag's name, and Singleline
            // lets .*? cross line breaks.
            File.WriteAllText(projectFile, Regex.Replace(File.ReadAllText(projectFile), "<(\\w+) Include=\"Shop.rlinq[^>]*>.*?</\\1>", "", RegexOptions.Singleline));
            string solutionFile = Path.Combine(folder, "Shop.sln");
            // Inserted after a "\nGlobal\n" line; if the .sln has no such line, Replace leaves the
            // file as it was and the old menu stays off.
            File.WriteAllText(solutionFile, File.ReadAllText(solutionFile).Replace("\nGlobal\n",
                "\nGlobal\n\tGlobalSection(ExtensibilityGlobals) = postSolution\n\t\tOpenAccess.Options.ShowOldMenu = True\n\tEndGlobalSection\n"));
            NewStart start = new NewStart();
            Dte dte = start.Dte;
            dte.SolutionObject.Open(solutionFile);

            // Config is ticked and the connection named on the wizard's pages.
            List<string> others = RunEnableProjectWizard(start, form =>
            {
                // The callback runs on every page, so only visible Config boxes are ticked, on
                // whichever page shows them.
                foreach (CheckBox config in All(form).OfType<CheckBox>().Where(c => c.Text == "Config" && c.Visible))
                    config.Checked = true;
                // Null on pages that do not show the connection fields, which are then left alone.
                TextBox connectionId = form.Controls.Find("textBoxConnectionId", true).OfType<TextBox>().FirstOrDefault(t => t.Visible);
                if (connectionId != null)
                {
                    connectionId.Text = "ShopConnection";
                    // [0] assumes the database name box exists wherever a visible connection id
                    // box does.
                    form.Controls.Find("textBoxDataBaseName", true)[0].Text = "shop";
                }
            });
            // Save All already ran inside RunEnableProjectWizard, so the files below are on disk.
            start.Dispose();

            Assert.Empty(others);
            string config = File.ReadAllText(Path.Combine(folder, "Shop", "App.config"));
            Assert.Contains("<section name=\"openaccess\"", config);
            Assert.Contains("<connection id=\"ShopConnection\">", config);
            Assert.Contains("<databasename>shop</databasename>", config);
            string project = File.ReadAllText(projectFile);
            Assert.Contains("OpenAccess_ConfigFile=\"App.config\"", project);
            Assert.Contains("OpenAccess_ConnectionId=\"ShopConnection\"", project);
        }

        [Fact]
        public void EnablingWithAStandardConnectionStringAddsItBesideAnEntryThatNamesNoProvider()
        {
            string folder = Samples.CopyOfShop();
            // A plain project whose App.config already holds a connection string without a provider
            // name, and the old menu switched on for the solution.
            string projectFile = Path.Combine(folder, "Shop", "Shop.csproj");
            File.WriteAllText(projectFile, Regex.Replace(File.ReadAllText(projectFile), "<(\\w+) Include=\"Shop.rlinq[^>]*>.*?</\\1>", "", RegexOptions.Singleline));
            File.WriteAllText(Path.Combine(folder, "Shop", "App.config"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <connectionStrings>\n" +
                "    <add name=\"LegacyConnection\" connectionString=\"Server=localhost;Database=legacy\" />\n  </connectionStrings>\n</configuration>\n");
            string solutionFile = Path.Combine(folder, "Shop.sln");
            File.WriteAllText(solutionFile, File.ReadAllText(solutionFile).Replace("\nGlobal\n",
                "\nGlobal\n\tGlobalSection(ExtensibilityGlobals) = postSolution\n\t\tOpenAccess.Options.ShowOldMenu = True\n\tEndGlobalSection\n"));
            NewStart start = new NewStart();
            Dte dte = start.Dte;
            // The database's connection in Server Explorer.
            ((IVsDataExplorerConnectionManager)dte.GetService(typeof(IVsDataExplorerConnectionManager))).AddConnection("ShopData", DataConnectionServices.MySqlConnectorProvider, MariaDb.ConnectionString("shop"), false);
            dte.SolutionObject.Open(solutionFile);

            // Standard connection strings chosen, Server Explorer's connection picked with its backend
            // and the connection named on the wizard's pages.
            List<string> others = RunEnableProjectWizard(start, form =>
            {
                TextBox connectionId = form.Controls.Find("textBoxConnectionId", true).OfType<TextBox>().FirstOrDefault(t => t.Visible);
                if (connectionId != null)
                {
                    RadioButton standard = (RadioButton)form.Controls.Find("radioButtonConnectionStrings", true)[0];
                    // Clicked only when not already checked.
                    if (!standard.Checked)
                        standard.PerformClick();
                    ComboBox connections = (ComboBox)form.Controls.Find("dataSourceComboBox", true)[0];
                    // The first entry is picked only when nothing is selected and the list is not
                    // empty.
                    if (connections.SelectedIndex < 0 && connections.Items.Count > 0)
                        connections.SelectedIndex = 0;
                    ComboBox backend = (ComboBox)form.Controls.Find("comboBoxDBBackend", true)[0];
                    // IndexOf gives -1 if MySql is not listed, and setting -1 clears the
                    // selection.
                    backend.SelectedIndex = backend.Items.IndexOf("MySql");
                    connectionId.Text = "ShopConnection";
                }
            });
            start.Dispose();

            Assert.Empty(others);
            string config = File.ReadAllText(Path.Combine(folder, "Shop", "App.config"));
            // The new entry gets the provider name, while the existing LegacyConnection entry is
            // kept and is not given an empty providerName attribute.
            Assert.Contains("<add name=\"ShopConnection\"", config);
            Assert.Contains("providerName=\"MySqlConnector\"", config);
            Assert.Contains("<add name=\"LegacyConnection\"", config);
            Assert.DoesNotContain("providerName=\"\"", config);
        }

        [Fact]
        public void AConnectionStringTheConfigCannotTakeIsReportedAndTheProjectIsNotEnabled()
        {
            string folder = Samples.CopyOfShop();
            // A plain project, and the old menu switched on for the solution.
            string projectFile = Path.Combine(folder, "Shop", "Shop.csproj");
            File.WriteAllText(projectFile, Regex.Replace(File.ReadAllText(projectFile), "<(\\w+) Include=\"Shop.rlinq[^>]*>.*?</\\1>", "", RegexOptions.Singleline));
            string solutionFile = Path.Combine(folder, "Shop.sln");
            File.WriteAllText(solutionFile, File.ReadAllText(solutionFile).Replace("\nGlobal\n",
                "\nGlobal\n\tGlobalSection(ExtensibilityGlobals) = postSolution\n\t\tOpenAccess.Options.ShowOldMenu = True\n\tEndGlobalSection\n"));
            NewStart start = new NewStart();
            Dte dte = start.Dte;
            ((IVsDataExplorerConnectionManager)dte.GetService(typeof(IVsDataExplorerConnectionManager))).AddConnection("ShopData", DataConnectionServices.MySqlConnectorProvider, MariaDb.ConnectionString("shop"), false);
            dte.SolutionObject.Open(solutionFile);

            // PostgreSQL's connection string typed by hand, its last key without a value.
            List<string> others = RunEnableProjectWizard(start, form =>
            {
                TextBox connectionId = form.Controls.Find("textBoxConnectionId", true).OfType<TextBox>().FirstOrDefault(t => t.Visible);
                if (connectionId != null)
                {
                    RadioButton standard = (RadioButton)form.Controls.Find("radioButtonConnectionStrings", true)[0];
                    if (!standard.Checked)
                        standard.PerformClick();
                    ComboBox connections = (ComboBox)form.Controls.Find("dataSourceComboBox", true)[0];
                    if (connections.SelectedIndex < 0 && connections.Items.Count > 0)
                        connections.SelectedIndex = 0;
                    ComboBox backend = (ComboBox)form.Controls.Find("comboBoxDBBackend", true)[0];
                    backend.SelectedIndex = backend.Items.IndexOf("PostgreSQL");
                    form.Controls.Find("textBoxConnectionString", true)[0].Text = "Host=localhost;Database";
                    // A connection id other than the one the test asserts against, so a partly
                    // enabled project would still show up as a property below.
                    connectionId.Text = "StoreConnection";
                }
            });
            start.Dispose();

            // The wizard shows the error, and the project is not enabled.
            Assert.NotEmpty(others);
            Assert.DoesNotContain("OpenAccess_ConnectionId", File.ReadAllText(projectFile));
        }

        [Fact]
        public void AddingAContextProviderWithTheContainerBoxTickedAddsAHelperThatBuildsAndImplementsIObjectContainerProvider()
        {
            string folder = Samples.CopyOfShop();
            // An enabled classic project that references the runtime, with the old menu.
            string projectFile = Path.Combine(folder, "Shop", "Shop.csproj");
            // Besides removing the model, the System reference is swapped for the runtime assembly
            // by HintPath, and UserProperties mark the project as already enabled with App.config
            // and ShopConnection.
            File.WriteAllText(projectFile, Regex.Replace(File.ReadAllText(projectFile), "<(\\w+) Include=\"Shop.rlinq[^>]*>.*?</\\1>", "", RegexOptions.Singleline)
                .Replace("<Reference Include=\"System\" />", "<Reference Include=\"Runtime\"><HintPath>" + typeof(Telerik.OpenAccess.Database).Assembly.Location + "</HintPath></Reference>")
                .Replace("</Project>", "<ProjectExtensions><VisualStudio><UserProperties OpenAccess_ConfigFile=\"App.config\" OpenAccess_ConnectionId=\"ShopConnection\" /></VisualStudio></ProjectExtensions></Project>"));
            string solutionFile = Path.Combine(folder, "Shop.sln");
            File.WriteAllText(solutionFile, File.ReadAllText(solutionFile).Replace("\nGlobal\n",
                "\nGlobal\n\tGlobalSection(ExtensibilityGlobals) = postSolution\n\t\tOpenAccess.Options.ShowOldMenu = True\n\tEndGlobalSection\n"));
            NewStart start = new NewStart();
            start.Dte.SolutionObject.Open(solutionFile);

            // The modal wizard: the name typed and the container box ticked on its second page, Next, then
            // Finish once; any other dialog shown (an error) is noted and closed.
            List<string> others = new List<string>();
            bool finished = false;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // Every modal form other than the provider wizard is recorded and closed on each
                // tick.
                Form[] forms = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray();
                Form form = forms.FirstOrDefault(f => f.Text.Contains("Provider Wizard"));
                foreach (Form other in forms.Where(f => f != form))
                {
                    others.Add(other.Text);
                    other.Close();
                }
                // The wizard is driven only when it is the sole modal form and Finish has not been
                // pressed yet.
                if (finished || form == null || forms.Length > 1)
                    return;
                form.Controls.Find("textBoxCreateNew", true)[0].Text = "ShedContainer";
                ((CheckBox)form.Controls.Find("checkBoxUseContainer", true)[0]).Checked = true;
                Button[] buttons = All(form).OfType<Button>().ToArray();
                Button next = buttons.First(b => b.Text == "&Next >");
                // A disabled Next means the last page; finished then stops later ticks from
                // pressing Finish a second time.
                finished = !next.Enabled;
                // Clicked after the tick, so that the timer ticks again while the click runs.
                form.BeginInvoke((Action)(next.Enabled ? next : buttons.First(b => b.Text == "&Finish")).PerformClick);
            };
            timer.Start();
            object varIn = null, varOut = null;
            bool handled = false;
            ((IDTCommandTarget)start.Addin).Exec(typeof(OpenAccessAddin80).FullName + ".Add__Context_Provider", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            timer.Dispose();
            start.Dispose();

            Assert.Empty(others);
            Assert.Contains("<Compile Include=\"ShedContainer.cs\" />", File.ReadAllText(projectFile));
            // The wizard builds the project.
            System.Type helper = System.Reflection.Assembly.Load(File.ReadAllBytes(Path.Combine(folder, "Shop", "bin", "Debug", "Shop.dll"))).GetType("Shop.ShedContainer");
            // IsAssignableFrom is false for a null Type, so a missing Shop.ShedContainer fails
            // here too.
            Assert.True(typeof(Telerik.OpenAccess.Util.IObjectContainerProvider).IsAssignableFrom(helper));
        }

        /// <summary>
        /// Runs the add-in's Enable Project command. Its wizard is modal: each page is filled by
        /// fillPage and left by Next, the last by Finish; any other modal form shown (an error) is
        /// noted and dismissed, while a tool window left open by an earlier command is not. Then Visual Studio's Save All, as closing the solution with a yes does.
        /// </summary>
        private static List<string> RunEnableProjectWizard(NewStart start, Action<Form> fillPage)
        {
            List<string> others = new List<string>();
            // Remembers the first modal form whose title contains "Enable Project Wizard"; any
            // other modal form is treated as an error.
            Form wizard = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (form == null)
                    return;
                // && binds tighter than ||. A form is dismissed when a wizard is known and this
                // form is another one, or when none is known yet and this title is not the
                // wizard's.
                if (wizard != null && form != wizard || wizard == null && !form.Text.Contains("Enable Project Wizard"))
                {
                    others.Add(form.Text);
                    // Setting DialogResult on a form shown modally closes it.
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
                wizard = form;
                // fillPage runs on each tick while the wizard is the newest modal form, so it can
                // run more than once on the same page.
                fillPage(form);
                Button[] buttons = All(form).OfType<Button>().ToArray();
                // First throws if the page has no "&Next >" button; the & marks the mnemonic in
                // the button's text.
                Button next = buttons.First(b => b.Text == "&Next >");
                // Clicked after the tick, so that the timer ticks again while a dialog the click shows is open.
                form.BeginInvoke((Action)(next.Enabled ? next : buttons.First(b => b.Text == "&Finish")).PerformClick);
            };
            timer.Start();
            object varIn = null, varOut = null;
            bool handled = false;
            ((IDTCommandTarget)start.Addin).Exec(typeof(OpenAccessAddin80).FullName + ".Enable_Project_to_use_ORM", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            // Save All after Exec returns writes the changed project and config to disk before the
            // callers' assertions read them.
            start.Dte.SolutionObject.SaveAll();
            timer.Dispose();
            return others;
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Depth-first: each control comes before its own children, recursing through nested
            // containers.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
