/*
 * Reads project settings from a minimal project file whose VisualStudio extension holds a
 * UserProperties element, using Project.ReadProjectFile. Read writes the element into a temporary
 * file. The test checks that each attribute maps to a ProjectProperties member, and that a file
 * missing some attributes comes back Dirty with defaults.
 */
using System.IO;
using Telerik.OpenAccess.Sdk.Design.Property;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;
using Xunit;

namespace Tests.Addin
{
    public class ProjectSettingsTests
    {
        private static ProjectProperties Read(string userProperties)
        {
            // GetTempFileName creates an empty file, which is then overwritten with the project
            // text.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Project><ProjectExtensions><VisualStudio>" + userProperties + "</VisualStudio></ProjectExtensions></Project>");
            return new Project(file).ReadProjectFile();
        }

        [Fact]
        public void ProjectSettingsAreReadFromTheProjectFileAndMissingOnesMarkItForRewrite()
        {
            // Both "True" and lowercase "false" are read as booleans, and EnhancementOutputLevel
            // "2" becomes VerboseMode 2.
            ProjectProperties complete = Read("<UserProperties Telerik.OpenAccess_Enhancing=\"True\" Telerik.OpenAccess_UpdateDatabase=\"false\" " +
                "Telerik.OpenAccess_ConnectionId=\"ShopConnection\" Telerik.OpenAccess_EnhancementOutputLevel=\"2\" Telerik.OpenAccess_ConfigFile=\"App.config\" />");
            Assert.True(complete.Enhancer);
            Assert.False(complete.SchemaUpdate);
            Assert.Equal("ShopConnection", complete.ConnectionId);
            Assert.Equal(2, complete.VerboseMode);
            Assert.Equal("App.config", complete.ConfigFile);
            // All five attributes are present, so nothing is marked for rewrite.
            Assert.False(complete.Dirty);

            ProjectProperties partial = Read("<UserProperties Telerik.OpenAccess_ConfigFile=\"App.config\" />");
            Assert.Equal("App.config", partial.ConfigFile);
            // A missing Enhancing attribute reads as false and sets Dirty.
            Assert.False(partial.Enhancer);
            Assert.True(partial.Dirty);
        }
    }
}
