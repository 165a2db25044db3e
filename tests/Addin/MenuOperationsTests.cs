/*
 * Shows how MenuOperations turns menu captions into command names and dispatches calls to the
 * handlers of its entries. Adding a definition rewrites each entry's Name and keeps the original
 * text as Caption. ExecuteCommand returns a handler's result when the name has a handler, and
 * false otherwise.
 */
using System.Collections.Generic;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class MenuOperationsTests
    {
        [Fact]
        public void CommandNamesBuiltFromCaptionsAreDispatchedToTheirHandlers()
        {
            Dte dte = new Dte(System.IO.Path.GetTempPath());
            AddIn addIn = dte.CreateAddIn(this, "Tests.Addin");
            MenuOperations menus = new MenuOperations(addIn);
            List<string> ran = new List<string>();
            MenuEntry top = new MenuEntry { Name = "&Data Access" };
            MenuEntry model = new MenuEntry { Name = "Add Domain M&odel...", ExecHandler = e => { ran.Add(e.Name); return true; } };
            MenuEntry info = new MenuEntry { Name = "Product &Info", ExecHandler = e => { ran.Add(e.Name); return false; } };
            top.SubMenus.Add(model);
            top.SubMenus.Add(info);
            MenuDefinition definition = new MenuDefinition { Entry = top };
            definition.AddPosition(1, "MenuBar");
            menus.Add(definition);

            // Add rewrote the name: "Add Domain M&odel..." becomes "Add_Domain_M_odel", with each
            // space and the & turned into _ and the dots dropped. Caption keeps the text as given.
            Assert.Equal("Add_Domain_M_odel", model.Name);
            Assert.Equal("Add Domain M&odel...", model.Caption);
            // The name is qualified with this test class's full name, and a handler returning true
            // makes the call return true.
            Assert.True(menus.ExecuteCommand(GetType().FullName + ".Add_Domain_M_odel"));
            // Product__Info runs its handler and returns that handler's false. Data_Access has no
            // handler and Unknown has no entry, so both give false without running anything, as
            // ran confirms.
            Assert.False(menus.ExecuteCommand("Product__Info"));
            Assert.False(menus.ExecuteCommand("Data_Access"));
            Assert.False(menus.ExecuteCommand("Unknown"));
            Assert.Equal(new[] { "Add_Domain_M_odel", "Product__Info" }, ran);
        }
    }
}
