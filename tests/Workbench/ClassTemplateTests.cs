/*
 * Checks how template folders are merged into code and that generated identity classes compile and
 * parse. The first two tests build template folders in temp and call templateMerge with property
 * tables that fill the $ placeholders. The third merges the product's own templates for a
 * three-field identity, compiles the result in memory and parses a key string through the compiled
 * type by reflection.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using Microsoft.CSharp;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using Telerik.OpenAccess.Sdk.Template;
using Xunit;

namespace Tests.Workbench
{
    public class ClassTemplateTests
    {
        [Fact]
        public void WholeClassIsMergedFromTheClassFoldersOwnFirstTemplateNotAPartialPartOrASubfolders()
        {
            // The class folder holds two partial templates, an import subfolder and class.vm; only
            // class.vm's text is expected in the result.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "cs", "templates", "classgen", "class");
            Directory.CreateDirectory(Path.Combine(dir, "import"));
            File.WriteAllText(Path.Combine(dir, "partialuserdefault.vm"), "partial class $className");
            File.WriteAllText(Path.Combine(dir, "partialdesignerdefault.vm"), "partial class $className");
            File.WriteAllText(Path.Combine(dir, "import", "a.vm"), "using $className;");
            File.WriteAllText(Path.Combine(dir, "class.vm"), "class $className");
            Hashtable props = new Hashtable();
            props["className"] = "Product";

            string code = TemplateUtils.templateMerge(dir, "Building the class.", props);

            // $className is filled from props, and the merged text is expected to end in a CRLF
            // line break.
            Assert.EndsWith("class Product\r\n", code);
            Assert.DoesNotContain("partial", code);
        }

        [Fact]
        public void AFoldersOnlyTemplateInASubfolderIsMerged()
        {
            // The field folder has no template of its own, only the one in declare, and that one
            // is expected to be merged.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "cs", "templates", "classgen", "field");
            Directory.CreateDirectory(Path.Combine(dir, "declare"));
            File.WriteAllText(Path.Combine(dir, "declare", "field.vm"), "int $fieldName;");
            Hashtable props = new Hashtable();
            props["fieldName"] = "number";

            string code = TemplateUtils.templateMerge(dir, "Declaring the field.", props);

            Assert.Equal("int number;", code.Trim());
        }

        [Fact]
        public void AGeneratedIdentityReadsBackAGuidAndANegativeNumberBeforeItsLastField()
        {
            ObjectIdentity identity = new ObjectIdentity();
            identity.addField(typeof(Guid), "code");
            identity.addField(typeof(int), "number");
            identity.addField(typeof(int), "line");
            TreeGenModel model = new TreeGenModel("", null);
            // The template root is resolved from the current directory, four levels up into the
            // product's SDK templates, so the test depends on where it runs.
            model.setTemplateRoot(Path.GetFullPath("../../../../product/sdk/templates"));
            model.setLanguage("cs");
            TemplateUtils.Reset();
            Hashtable props = new Hashtable();
            props["className"] = "Product";

            string code = identity.getClassCodeTemplated(model, props);

            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { GenerateInMemory = true },
                "namespace Shop { public class Product {\n" + code + "\n} }");
            Assert.False(built.Errors.HasErrors);
            Type id = built.CompiledAssembly.GetType("Shop.Product+ID");
            // A Guid that contains dashes, a dash separator, -5, another separator, then 2: the
            // parse must keep the Guid whole and read the second dash of "--5" as a minus sign.
            object parsed = Activator.CreateInstance(id, "0f8fad5b-d9cb-469f-a165-70867728950e--5-2");
            Assert.Equal(new Guid("0f8fad5b-d9cb-469f-a165-70867728950e"), id.GetField("code").GetValue(parsed));
            Assert.Equal(-5, id.GetField("number").GetValue(parsed));
            Assert.Equal(2, id.GetField("line").GetValue(parsed));
        }
    }
}
