/*
 * Checks DomainModelHelper.InitializeModel on a designer document over an empty store. The
 * reference manager reports a project named Shop, a current collection named Orders, and a feature
 * set that reads schema for C#. A throwaway folder holding Shop.csproj and a Model\Designer
 * subfolder lets the helper work out the designer path relative to the project, and the folder is
 * removed afterwards.
 */
using System.IO;
using Microsoft.VisualStudio.Modeling;
using Telerik.OpenAccess.Design.Wizard.NextStepAction;
using Telerik.OpenAccess.Dsl.OpenAccessDesignDomainModel;
using Telerik.VS.Data.Design;
using Xunit;

namespace Tests.Designer
{
    public class DomainModelHelperTests
    {
        /// <summary>
        /// Answers the helper's questions about the project; ProjectItemCollectionName decides
        /// which of the document's collections becomes current.
        /// </summary>
        private class ReferenceManager : IReferenceManager
        {
            public string ModelDesignerName { get { return "Shop"; } }
            public int ProjectItemCount { get { return 1; } }
            public string ProjectItemCollectionName { get { return "Orders"; } }
            public string ProjectName { get { return "Shop"; } }
            public string ProjectItemName { get { return "Shop.rlinq"; } }
            public Features BackendFeatures
            {
                // The only feature has the C# platform, and the test expects the C# sensitive-data
                // option on and the Visual Basic one off.
                get { return new Features(new Feature { FeatureType = FeatureType.ReadingSchemaFromDatabase, Platform = FrameworkPlatform.CSharp }); }
            }
        }

        [Fact]
        public void InitializingAProjectModelSelectsItsCollectionAndTakesPathAndLanguageSupportFromTheProject()
        {
            // A random folder under the temp path keeps parallel or repeated runs apart.
            string projectDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string designerDir = Path.Combine(projectDir, "Model", "Designer");
            Directory.CreateDirectory(designerDir);
            File.WriteAllText(Path.Combine(projectDir, "Shop.csproj"), "<Project />");
            try
            {
                var docData = new EntityDesignerDocData { Store = new Store(typeof(EntityDomainModel)), OpenAccessDesignerFullPath = designerDir };
                docData.Collections.Add(new EntityDesignerCollection("Customers"));
                docData.Collections.Add(new EntityDesignerCollection("Orders"));

                DomainModelHelper.InitializeModel(docData, new ReferenceManager());

                var model = (EntityDomainModel)docData.Store.DomainModel;
                // Customers sits at index 0 and Orders at 1, so choosing "Orders" gives index 1.
                Assert.Equal(1, docData.CurrentCollectionIndex);
                // The designer folder is taken relative to the folder holding Shop.csproj:
                // <temp>\x\Model\Designer against <temp>\x gives Model\Designer.
                Assert.Equal(Path.Combine("Model", "Designer"), model.SaveObjectsRelativePath);
                Assert.True(model.CSharpSupportsSensitiveDataOption);
                Assert.False(model.VisualBasicSupportsSensitiveDataOption);
            }
            finally
            {
                // Recursive delete removes the project file and subfolders even when the helper or
                // an assertion throws.
                Directory.Delete(projectDir, true);
            }
        }
    }
}
