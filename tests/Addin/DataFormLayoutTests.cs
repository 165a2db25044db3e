/*
 * Checks the data form wizard's page layouter. A designer surface with a Form root supplies the
 * host. PageLayouter.CompleteForm, reached by reflection, lays out four Order properties on a
 * separate form in the one-object-per-page style. The assertions find the controls by their site
 * names and check bindings, position, tab index and the labels given to a type it does not lay
 * out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Telerik.OpenAccess;
using Xunit;

namespace Tests.Addin
{
    public class DataFormLayoutTests
    {
        /// <summary>
        /// Four members of different kinds, a bool, a collection, a string and a Uri, which the
        /// layouter lays out in this order.
        /// </summary>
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
            // Only direct children are searched. If no site has the name the result is null, and
            // the caller's first use of it fails.
            foreach (Control c in form.Controls)
                if (c.Site.Name == name)
                    return c;
            return null;
        }

        [Fact]
        public void OneObjectPerPageFormGetsARowPerMemberAndAGridOfFiveRowsForACollection()
        {
            // Both types are found by name in the assembly holding MenuOperations.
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
                // The list's order is the order of the rows on the form.
                IList props = new ArrayList { pds["Paid"], pds["Lines"], pds["Customer"], pds["Link"] };
                layouter.GetMethod("CompleteForm").Invoke(null, new object[] { host, form, view, props, Enum.Parse(style, "ONEOBJECTPERPAGE") });

                CheckBox paid = (CheckBox)Named(form, "edit60");
                // A bool becomes a checkbox bound through its Checked property.
                Assert.Equal("Checked", paid.DataBindings[0].PropertyName);
                DataGrid lines = (DataGrid)Named(form, "grid61");
                // The collection becomes a grid bound to its member name, at top 84 and 120 high.
                // The next row, Customer, then starts at 84 + 120 = 204.
                Assert.Equal(new object[] { 84, 120, "Lines" }, new object[] { lines.Top, lines.Height, lines.DataMember });
                TextBox customer = (TextBox)Named(form, "edit66");
                Assert.Equal(new[] { 204, 16 }, new[] { customer.Top, customer.TabIndex });
                // Uri gets a label naming the type in place of an editor, plus its caption label
                // ending in a colon.
                Assert.Equal("unsupported Type:System.Uri", Named(form, "labelUnsupported67").Text);
                Assert.Equal("Link:", Named(form, "label67").Text);
            }
        }
    }
}
