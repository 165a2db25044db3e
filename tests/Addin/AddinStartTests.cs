/*
 * Drives the OpenAccessAddin80 add-in through a Dte object from VisualStudioStandIn, connecting it
 * as if loaded after startup and then querying and executing its commands. Connect creates the
 * add-in, passes it the Dte's proxy and an AddIn object made for it, and returns it, so every test
 * starts from a connected add-in. The first two tests work on a copy of the Shop sample: one adds
 * a domain model from an item template, the other upgrades an old runtime reference and writes it
 * out when the solution closes. The last test uses Version 9.0 with no solution and expects only a
 * warning dialog. The upgrade test clears and afterwards restores the add-in's static fields
 * through reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using Extensibility;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class AddinStartTests
    {
        /// <summary>
        /// ext_cm_AfterStartup makes the add-in connect as if loaded into an IDE that is already
        /// running; custom is an empty array because OnConnection takes it by ref.
        /// </summary>
        private static OpenAccessAddin80 Connect(Dte dte)
        {
            OpenAccessAddin80 addin = new OpenAccessAddin80();
            Array custom = new object[0];
            addin.OnConnection(dte.Proxy, ext_ConnectMode.ext_cm_AfterStartup, dte.CreateAddIn(addin, "OpenAccessAddin80"), ref custom);
            return addin;
        }

        [Fact]
        public void AddDomainModelAddsTheModelFromTheInstalledItemTemplateToTheActiveProject()
        {
            string folder = Samples.CopyOfShop();
            // The item template is a folder named EntityDiagrams.zip under templates\CSharp,
            // holding a .vstemplate whose only project item is Model.rlinq, and the Model.rlinq
            // content is checked at the end.
            string template = Path.Combine(folder, "templates", "CSharp", "EntityDiagrams.zip");
            Directory.CreateDirectory(template);
            File.WriteAllText(Path.Combine(template, "EntityDiagrams.vstemplate"), "<VSTemplate><TemplateContent><ProjectItem>Model.rlinq</ProjectItem></TemplateContent></VSTemplate>");
            File.WriteAllText(Path.Combine(template, "Model.rlinq"), "<DomainModel />");
            // ItemTemplatesFolder points the Dte at the templates root, where the add-in looks for
            // the template.
            Dte dte = new Dte(folder) { ItemTemplatesFolder = Path.Combine(folder, "templates") };
            IDTCommandTarget addin = Connect(dte);
            // The command is addressed by the add-in's full type name, a dot and the command name
            // exactly as written here.
            string command = typeof(OpenAccessAddin80).FullName + ".Add_Domain_M_odel";
            // Status starts as Unsupported, so the later assertion shows that QueryStatus set it
            // to Supported and Enabled.
            vsCommandStatus status = vsCommandStatus.vsCommandStatusUnsupported;
            object text = null, varIn = null, varOut = null;
            bool handled = false;

            addin.QueryStatus(command, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref text);
            addin.Exec(command, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);

            // Connecting registers exactly 21 command names with the Dte's Commands object.
            Assert.Equal(21, dte.CommandsObject.Names.Count());
            Assert.Equal(vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled, status);
            Assert.True(handled);
            // The template's Model.rlinq is copied verbatim into the Shop project as
            // EntitiesModel.rlinq, and the project file gains an Include entry for it.
            Assert.Equal("<DomainModel />", File.ReadAllText(Path.Combine(folder, "Shop", "EntitiesModel.rlinq")));
            Assert.Contains("Include=\"EntitiesModel.rlinq\"", File.ReadAllText(Path.Combine(folder, "Shop", "Shop.csproj")));
        }

        [Fact]
        public void UpgradeReferencesRunsTheDesignerPackagesCommandThatReplacesAnOlderRuntimeReference()
        {
            string folder = Samples.CopyOfShop();
            // The runtime is named by its simple assembly name; the reference added below carries
            // no version or file, and the assertions compare against this name.
            string runtime = typeof(Telerik.OpenAccess.Database).Assembly.GetName().Name;
            string projectFile = Path.Combine(folder, "Shop", "Shop.csproj");
            // A reference to the runtime that names no assembly file is of an older version than the installed one.
            File.WriteAllText(projectFile, File.ReadAllText(projectFile).Replace("<Reference Include=\"System\" />", "<Reference Include=\"System\" /><Reference Include=\"" + runtime + "\" />"));
            // The setup's product folder for designer plug-ins, which the designer package reads at its start.
            Directory.CreateDirectory(Path.Combine(folder + "-product", "dsl2010", "Extensibility\\"));
            string installKey = @"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0";
            object installDir = Microsoft.Win32.Registry.GetValue(installKey, "OPENACCESSINSTALLDIR", null);
            // The install folder value is redirected to folder-product, the folder created just
            // above, and is restored in the finally block.
            Microsoft.Win32.Registry.SetValue(installKey, "OPENACCESSINSTALLDIR", folder + "-product");
            // A new start of Visual Studio: the add-in's process-wide DTE and solution and the package it loads
            // are not yet set; the other tests' are given back at the end, with the setup's folder.
            FieldInfo[] processWide = { typeof(OpenAccessAddin80).GetField("theDTE", BindingFlags.NonPublic | BindingFlags.Static),
                typeof(OpenAccessAddin80).Assembly.GetType("Telerik.OpenAccess.Sdk.Addin.VASolution").GetField("cachedSolution", BindingFlags.NonPublic | BindingFlags.Static),
                typeof(OpenAccessAddin80).Assembly.GetType("Telerik.OpenAccess.Sdk.Addin.VSAddin.VSHandler").GetField("package", BindingFlags.NonPublic | BindingFlags.Static),
                typeof(OpenAccessAddin80).Assembly.GetType("Telerik.OpenAccess.Sdk.Addin.VSAddin.VSHandler").GetField("provider", BindingFlags.NonPublic | BindingFlags.Static) };
            // GetValue(null) and SetValue(null, …) act on static fields; the values are captured
            // in processWide's order before being cleared, and the restore loop puts them back by
            // the same index.
            object[] before = processWide.Select(f => f.GetValue(null)).ToArray();
            Array.ForEach(processWide, f => f.SetValue(null, null));
            Dte dte = new Dte(folder);
            try
            {
                IDTCommandTarget addin = Connect(dte);
                object varIn = null, varOut = null;
                bool handled = false;

                // Only Exec is called here, and its effect is checked after the finally block on
                // the Dte's project and on the written file.
                addin.Exec(typeof(OpenAccessAddin80).FullName + ".Upgrade__References", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            }
            finally
            {
                for (int i = 0; i < processWide.Length; i++)
                {
                    processWide[i].SetValue(null, before[i]);
                }
                // The install folder value is put back if one existed, otherwise it is deleted.
                if (installDir != null)
                {
                    Microsoft.Win32.Registry.SetValue(installKey, "OPENACCESSINSTALLDIR", installDir);
                }
                else
                {
                    Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Telerik\OpenAccess\5.0", true).DeleteValue("OPENACCESSINSTALLDIR");
                }
            }

            // The reference is looked up by its simple name in the first project's VSLangProj
            // references, and its version must now equal the version of the runtime the tests are
            // built against.
            VSLangProj.Reference reference = ((VSLangProj.VSProject)dte.SolutionObject.ProjectList.First().Object).References.Find(runtime);
            Assert.Equal(typeof(Telerik.OpenAccess.Database).Assembly.GetName().Version.ToString(), reference.Version);
            // The changed project is written when the solution is closed with a yes to saving.
            dte.SolutionObject.Close(true);
            // The written project must name the runtime by its full assembly name and must no
            // longer contain the bare reference added at the start.
            string written = File.ReadAllText(projectFile);
            Assert.Contains("<Reference Include=\"" + typeof(Telerik.OpenAccess.Database).Assembly.FullName + "\">", written);
            Assert.DoesNotContain("<Reference Include=\"" + runtime + "\" />", written);
        }

        [Fact]
        public void UnderVisualStudio2008TheFreeEditionOnlyShowsAWarningAndRegistersNoCommands()
        {
            string shown = null;
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while a modal
            // dialog's message loop runs; every 100 ms it looks for the last open modal form,
            // records its caption, closes it and stops.
            Timer timer = new Timer { Interval = 100 };
            // Clicks the warning box away as a user would.
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (box != null)
                {
                    timer.Stop();
                    shown = box.Text;
                    box.Close();
                }
            };
            timer.Start();
            // No solution folder is given, and Version 9.0 selects the Visual Studio 2008 path.
            Dte dte = new Dte(null) { Version = "9.0" };

            Connect(dte);

            // shown is set only if a modal form opened while the timer was running, so a non-null
            // value shows that the warning appeared.
            Assert.NotNull(shown);
            // Under this version the add-in registers no commands and writes nothing to the status
            // bar.
            Assert.Empty(dte.CommandsObject.Names);
            Assert.Empty(dte.StatusBarObject.Texts);
        }
    }
}
