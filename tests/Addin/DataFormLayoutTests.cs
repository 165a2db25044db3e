using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.OpenAccess;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class DataFormLayoutTests
    {
        public class Order
        {
            public bool Paid { get; set; }
            public List<string> Lines { get; set; }
            public string Customer { get; set; }
            public Uri Link { get; set; }
        }

        // The designer names its components through their site.
        private static Control Named(Form form, string name)
        {
            foreach (Control c in form.Controls)
                if (c.Site.Name == name)
                    return c;
            return null;
        }

        [Fact]
        public void OneObjectPerPageFormGetsARowPerMemberAndAGridOfFiveRowsForACollection()
        {
            Type layouter = typeof(Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu.MenuOperations).Assembly.GetType("Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm.PageLayouter");
            Type style = layouter.Assembly.GetType("Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm.FormStyle");
            // Mono's designer surface cannot be disposed, so it is left to the collector.
            DesignSurface surface = new DesignSurface();
            surface.BeginLoad(typeof(Form));
            IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            // Its root form stays among the open forms until disposed.
            using (host.RootComponent)
            using (Form form = new Form())
            {
                ObjectView view = new ObjectView(new Container());
                PropertyDescriptorCollection pds = TypeDescriptor.GetProperties(typeof(Order));
                IList props = new ArrayList { pds["Paid"], pds["Lines"], pds["Customer"], pds["Link"] };
                layouter.GetMethod("CompleteForm").Invoke(null, new object[] { host, form, view, props, Enum.Parse(style, "ONEOBJECTPERPAGE") });

                CheckBox paid = (CheckBox)Named(form, "edit60");
                Assert.Equal("Checked", paid.DataBindings[0].PropertyName);
                DataGrid lines = (DataGrid)Named(form, "grid61");
                Assert.Equal(new object[] { 84, 120, "Lines" }, new object[] { lines.Top, lines.Height, lines.DataMember });
                TextBox customer = (TextBox)Named(form, "edit66");
                Assert.Equal(new[] { 204, 16 }, new[] { customer.Top, customer.TabIndex });
                Assert.Equal("unsupported Type:System.Uri", Named(form, "labelUnsupported67").Text);
                Assert.Equal("Link:", Named(form, "label67").Text);
            }
        }

        [Fact]
        public void FormLaidOutInItsDesignerViewIsWrittenIntoItsDesignerFileWhenSaved()
        {
            Type layouter = typeof(Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu.MenuOperations).Assembly.GetType("Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm.PageLayouter");
            Type style = layouter.Assembly.GetType("Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm.FormStyle");
            string folder = Samples.CopyOfShop();
            string form = Path.Combine(folder, "Shop", "DataForm1.cs");
            string designerFile = Path.Combine(folder, "Shop", "DataForm1.Designer.cs");
            File.WriteAllText(form, "namespace Shop\n{\n\tpublic partial class DataForm1 : System.Windows.Forms.Form\n\t{\n\t}\n}\n");
            File.WriteAllText(designerFile, "namespace Shop\n{\n\tpartial class DataForm1\n\t{\n\t\tprivate System.ComponentModel.IContainer components = null;\n\n" +
                "\t\tprivate void InitializeComponent()\n\t\t{\n\t\t\tthis.components = new System.ComponentModel.Container();\n\t\t\tthis.Text = \"DataForm1\";\n\t\t}\n\t}\n}\n");
            EnvDTE.Project project = new Dte(folder).SolutionObject.ProjectList.First();
            EnvDTE.ProjectItem item = project.ProjectItems.AddFromFile(form);

            // As the data form wizard does: the form's designer view, an ObjectView in its container, the layout, then the document saved.
            EnvDTE.Window window = item.Open(EnvDTE.Constants.vsViewKindDesigner);
            IDesignerHost host = (IDesignerHost)window.Object;
            ObjectView view = new ObjectView(host.Container) { RootType = typeof(Order) };
            PropertyDescriptorCollection pds = TypeDescriptor.GetProperties(typeof(Order));
            layouter.GetMethod("CompleteForm").Invoke(null, new object[] { host, (Form)host.RootComponent, view, new ArrayList { pds["Paid"], pds["Customer"] }, Enum.Parse(style, "ONEOBJECTPERPAGE") });
            window.Document.Save(window.Document.FullName);

            string written = File.ReadAllText(designerFile);
            Assert.Equal("DataForm1", ((Form)host.RootComponent).Text);
            Assert.Contains("this.objectView1 = new Telerik.OpenAccess.ObjectView(this.components);", written);
            Assert.Contains("this.edit60.DataBindings.Add(new System.Windows.Forms.Binding(\"Checked\", this.objectView1, \"Paid\"));", written);
            Assert.Contains("this.objectView1.RootType = typeof(Tests.Addin.DataFormLayoutTests.Order);", written);
            Assert.Contains("\t\tprivate System.Windows.Forms.TextBox edit61;", written);
            Assert.Contains("System.Drawing", ((VSLangProj.VSProject)project.Object).References.Cast<VSLangProj.Reference>().Select(r => r.Name));
        }
    }
}
