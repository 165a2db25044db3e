using System;
using System.IO;
using System.Linq;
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
            string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "samples", "Shop"));
            string folder = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(folder, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            string template = Path.Combine(folder, "templates", "CSharp", "EntityDiagrams.zip");
            Directory.CreateDirectory(template);
            File.WriteAllText(Path.Combine(template, "EntityDiagrams.vstemplate"), "<VSTemplate><TemplateContent><ProjectItem>Model.rlinq</ProjectItem></TemplateContent></VSTemplate>");
            File.WriteAllText(Path.Combine(template, "Model.rlinq"), "<DomainModel />");
            Dte dte = new Dte(folder) { ItemTemplatesFolder = Path.Combine(folder, "templates") };
            IDTCommandTarget addin = Connect(dte);
            string command = typeof(OpenAccessAddin80).FullName + ".Add_Domain_M_odel";
            vsCommandStatus status = vsCommandStatus.vsCommandStatusUnsupported;
            object text = null, varIn = null, varOut = null;
            bool handled = false;

            addin.QueryStatus(command, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref text);
            addin.Exec(command, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);

            Assert.Equal(21, dte.CommandsObject.Names.Count());
            Assert.Equal(vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled, status);
            Assert.True(handled);
            Assert.Equal("<DomainModel />", File.ReadAllText(Path.Combine(folder, "Shop", "EntitiesModel.rlinq")));
            Assert.Contains("Include=\"EntitiesModel.rlinq\"", File.ReadAllText(Path.Combine(folder, "Shop", "Shop.csproj")));
        }

        [Fact]
        public void UnderVisualStudio2008TheFreeEditionOnlyShowsAWarningAndRegistersNoCommands()
        {
            string shown = null;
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
            Dte dte = new Dte(null) { Version = "9.0" };

            Connect(dte);

            Assert.NotNull(shown);
            Assert.Empty(dte.CommandsObject.Names);
            Assert.Empty(dte.StatusBarObject.Texts);
        }
    }
}
