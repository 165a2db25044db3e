/*
 * Lays out a temporary class template folder with class.vm, two partial templates and an import
 * subfolder, then merges it with className set to Product. The result must end with the rendered
 * class.vm line and contain nothing from the partial templates.
 */
using System.Collections;
using System.IO;
using Telerik.OpenAccess.Sdk.Template;
using Xunit;

namespace Tests.Workbench
{
    public class ClassTemplateTests
    {
        [Fact]
        public void WholeClassIsMergedFromTheClassFoldersOwnFirstTemplateNotAPartialPartOrASubfolders()
        {
            // A random folder keeps each run's templates apart; the folder path ends in
            // cs/templates/classgen/class.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "cs", "templates", "classgen", "class");
            Directory.CreateDirectory(Path.Combine(dir, "import"));
            File.WriteAllText(Path.Combine(dir, "partialuserdefault.vm"), "partial class $className");
            File.WriteAllText(Path.Combine(dir, "partialdesignerdefault.vm"), "partial class $className");
            File.WriteAllText(Path.Combine(dir, "import", "a.vm"), "using $className;");
            File.WriteAllText(Path.Combine(dir, "class.vm"), "class $className");
            Hashtable props = new Hashtable();
            props["className"] = "Product";

            string code = TemplateUtils.templateMerge(dir, "Building the class.", props);

            // The merged text for "class $className" is "class Product" followed by CRLF.
            Assert.EndsWith("class Product\r\n", code);
            Assert.DoesNotContain("partial", code);
        }
    }
}
