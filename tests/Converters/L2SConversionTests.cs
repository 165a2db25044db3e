/*
 * Runs the LINQ to SQL converter on a two-table .dbml and follows the result into an in-memory
 * metadata model, an .rlinq file read back by the designer's serializer, the wizard's view list
 * and a copied project's .csproj. Each test writes the .dbml to a temporary file and builds
 * conversion settings from it and from the assembly that holds ShopDataContext. It then converts
 * through ConversionEngineManager. The attributed classes at the end repeat the .dbml's tables,
 * columns and association, which gives that assembly a data context matching the file.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.L2SConverter.Engine;
using Telerik.OpenAccess.L2SConverter.UI;
using Telerik.OpenAccess.L2SConverter.UI.ViewModels;
using Telerik.OpenAccess.Metadata;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Converters
{
    public class L2SConversionTests
    {
        /// <summary>
        /// Category has a database-generated identity key and Product holds CategoryId. The single
        /// Category_Product association is listed on both types, and IsForeignKey on the Product
        /// side marks Product as the side that holds the key.
        /// </summary>
        private const string Dbml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Database Name=""Shop"" Class=""ShopDataContext"" ContextNamespace=""Tests.Converters"" xmlns=""http://schemas.microsoft.com/linqtosql/dbml/2007"">
  <Table Name=""dbo.Category"" Member=""Categories"">
    <Type Name=""Category"">
      <Column Name=""Id"" Type=""System.Int32"" DbType=""Int NOT NULL IDENTITY"" IsPrimaryKey=""true"" IsDbGenerated=""true"" CanBeNull=""false"" />
      <Column Name=""Name"" Type=""System.String"" DbType=""NVarChar(50)"" CanBeNull=""true"" />
      <Association Name=""Category_Product"" Member=""Products"" ThisKey=""Id"" OtherKey=""CategoryId"" Type=""Product"" />
    </Type>
  </Table>
  <Table Name=""dbo.Product"" Member=""Products"">
    <Type Name=""Product"">
      <Column Name=""Id"" Type=""System.Int32"" DbType=""Int NOT NULL"" IsPrimaryKey=""true"" CanBeNull=""false"" />
      <Column Name=""CategoryId"" Type=""System.Int32"" DbType=""Int NOT NULL"" CanBeNull=""false"" />
      <Association Name=""Category_Product"" Member=""Category"" ThisKey=""CategoryId"" OtherKey=""Id"" Type=""Category"" IsForeignKey=""true"" />
    </Type>
  </Table>
</Database>";

        [Fact]
        public void DbmlIsConvertedToTypesMembersTablesAndAssociations()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dbml");
            File.WriteAllText(file, Dbml);
            var builder = new ConversionSettingsBuilder();
            // The builder keeps the settings and exposes them through its ConversionSettings
            // property after this call.
            builder.BuildConversionSettings(new List<string>(), "Shop.Model", typeof(ShopDataContext).Assembly.Location, file, "C#");
            var manager = new ConversionEngineManager(new L2SLoggerService(), new ConversionEngine(new SchemaParser()));

            MetadataContainer model = manager.Convert(builder.ConversionSettings).OAMetaModel;

            // The names are sorted so that the test does not rely on the order of types or tables
            // in the model.
            Assert.Equal(new[] { "Category", "Product" }, model.PersistentTypes.Select(t => t.Name).OrderBy(n => n));
            Assert.Equal(new[] { "Category", "Product" }, model.Tables.Select(t => t.Name).OrderBy(n => n));
            MetaPersistentType product = model.PersistentTypes.Single(t => t.Name == "Product");
            Assert.Equal("Product", product.Table.Name);
            Assert.Contains(product.Members, m => m.PropertyName == "CategoryId");
            var toCategory = product.Members.OfType<MetaNavigationMember>().Single();
            var toProducts = model.PersistentTypes.Single(t => t.Name == "Category").Members.OfType<MetaNavigationMember>().Single();
            // Both navigation members share one association object. Product, which holds the
            // foreign key, is its source, and Category's Products member is its target end.
            Assert.Same(toCategory.Association, toProducts.Association);
            Assert.Same(product, toCategory.Association.Source);
            Assert.Same(toCategory, toCategory.Association.SourceEnd);
            Assert.Same(toProducts, toCategory.Association.TargetEnd);
        }

        [Fact]
        public void ConvertedModelWithAnIdentityKeyLoadsBackWithItsAssociationAndKeys()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dbml");
            File.WriteAllText(file, Dbml);
            var builder = new ConversionSettingsBuilder();
            builder.BuildConversionSettings(new List<string>(), "Shop.Model", typeof(ShopDataContext).Assembly.Location, file, "C#");
            var manager = new ConversionEngineManager(new L2SLoggerService(), new ConversionEngine(new SchemaParser()));
            var result = manager.Convert(builder.ConversionSettings);
            string rlinq = Path.ChangeExtension(file, ".rlinq");

            // No project is passed here. The conversion's model settings are converted into the
            // designer's settings type before the file is written.
            Assert.True(RlinqGenerator.Instance.GenerateRlinq(null, result.OAMetaModel, ModelSettingsHelper.ConvertToDslModelSettings(result.ModelSettings), rlinq));

            // The store is built over the two domain models the serializer needs. Changes to the
            // store need a transaction, so the load runs inside one that is committed before the
            // store is queried.
            Store store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(EntityDiagramsDomainModel));
            SerializationResult loaded = new SerializationResult();
            Telerik.Data.Dsl.DomainModel read;
            using (Transaction transaction = store.TransactionManager.BeginTransaction("load", true))
            {
                read = EntityDiagramsSerializationHelper.Instance.LoadModel(loaded, store, rlinq, null, null, null);
                transaction.Commit();
            }
            Assert.False(loaded.Failed);
            // Category's IDENTITY key, which the .dbml marks as database generated, comes back as
            // a server-calculated identity.
            Assert.Equal(IdentityMechanism.DatabaseServerCalculated, read.Types.OfType<DomainClass>().Single(t => t.Name == "Category").IdentityMechanism);
            // Exactly one association element exists, so the .dbml's two entries for
            // Category_Product became one association.
            Assert.Single(store.ElementDirectory.FindElements<Association>());
            MetadataContainer metadata = read.OpenAccessMetadata;
            var toCategory = metadata.PersistentTypes.Single(t => t.Name == "Product").Members.OfType<MetaNavigationMember>().Single();
            Assert.Equal("Category", toCategory.Association.Target.Name);
            Assert.Equal("Products", toCategory.GetOppositeMember().PropertyName);
            // The source end's relational key is Product's CategoryId column, taken from ThisKey
            // in the .dbml.
            Assert.Equal("CategoryId", Assert.Single(toCategory.Association.GetSourceRelationalKeys()).Name);
        }

        [Fact]
        public void OnlyTheDbmlsTableWithoutAPrimaryKeyIsOfferedAsAView()
        {
            // the rows of the wizard's Select Views list, built from the .dbml (a keyless table added to the two keyed ones)
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dbml");
            // ProductTotals has no IsPrimaryKey column, which is the only thing that sets it apart
            // from the two keyed tables.
            File.WriteAllText(file, Dbml.Replace("</Database>", @"  <Table Name=""dbo.ProductTotals"" Member=""ProductTotals"">
    <Type Name=""ProductTotal"">
      <Column Name=""Total"" Type=""System.Int32"" DbType=""Int NOT NULL"" CanBeNull=""false"" />
    </Type>
  </Table>
</Database>"));
            // Both constructor arguments are null. Only BuildSchemaViews is used, and it takes the
            // path and the loaded .dbml.
            var builder = new L2SWizardSettingsBuilder(null, null);

            // BuildSchemaViews is private, so it is called through reflection, and renaming it
            // would break this test only at run time.
            var rows = (List<SchemaViewEntity>)typeof(L2SWizardSettingsBuilder).GetMethod("BuildSchemaViews", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(builder, new object[] { file, Telerik.OpenAccess.L2SConverter.Engine.Dbml.DbmlMetadataWorker.TryLoadDbml(file) });

            Assert.Equal(new[] { "dbo.Category", "dbo.Product", "dbo.ProductTotals" }, rows.Select(r => r.Name).OrderBy(n => n));
            // All three tables are listed, but only the keyless one has IsView set.
            Assert.Equal(new[] { "dbo.ProductTotals" }, rows.Where(r => r.IsView).Select(r => r.Name));
            File.Delete(file);
        }

        [Fact]
        public void FinishStepsWriteTheRlinqIntoTheProjectWithTheRuntimeReferences()
        {
            // the steps of the conversion wizard's Finish after the conversion (its WPF window does not open here)
            string folder = Samples.CopyOfShop();
            string project = Path.Combine(folder, "Shop", "Shop.csproj");
            string dbml = Path.Combine(folder, "Shop", "ShopData.dbml");
            File.WriteAllText(dbml, Dbml);
            var builder = new ConversionSettingsBuilder();
            builder.BuildConversionSettings(new List<string>(), "Shop", typeof(ShopDataContext).Assembly.Location, dbml, "C#");
            var logger = new L2SLoggerService();
            var result = new ConversionEngineManager(logger, new ConversionEngine(new SchemaParser())).Convert(builder.ConversionSettings);
            var manager = new UpdateVSProjectServiceManager(new UpdateVSProjectService(project), logger, project);
            string rlinq = Path.Combine(folder, "Shop", "ShopData.rlinq");

            // Three steps run in order: add the runtime references, write the .rlinq for the first
            // project of the solution opened over the copy, then include that file in the project.
            manager.UpdateReferences();
            Assert.True(RlinqGenerator.Instance.GenerateRlinq(new Dte(folder).Solution.Projects.Item(1), result.OAMetaModel, ModelSettingsHelper.ConvertToDslModelSettings(result.ModelSettings), rlinq));
            manager.AddRlinqFileToProject(rlinq);

            Assert.Contains("Product", File.ReadAllText(rlinq));
            string csproj = File.ReadAllText(project);
            // The expected reference carries the version of the assembly that defines
            // MetadataContainer, so the check follows whichever build the test runs against.
            Assert.Contains("<Reference Include=\"Telerik.OpenAccess, Version=" + typeof(MetadataContainer).Assembly.GetName().Version, csproj);
            // The .rlinq is included under the OpenAccessDeploy item type with a path relative to
            // the project.
            Assert.Contains("<OpenAccessDeploy Include=\"ShopData.rlinq\">", csproj);
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// A LINQ to SQL DataContext whose tables match the .dbml. Its assembly's location is what
    /// BuildConversionSettings receives.
    /// </summary>
    [Database(Name = "Shop")]
    public class ShopDataContext : DataContext
    {
        public ShopDataContext(string connection) : base(connection) { }

        public Table<Category> Categories { get { return this.GetTable<Category>(); } }

        public Table<Product> Products { get { return this.GetTable<Product>(); } }
    }

    /// <summary>
    /// Category maps dbo.Category, and each Storage names the private field that LINQ to SQL reads
    /// and writes.
    /// </summary>
    [Table(Name = "dbo.Category")]
    public class Category
    {
        private int id;
        private string name;
        private EntitySet<Product> products = new EntitySet<Product>();

        [Column(Storage = "id", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id { get { return this.id; } set { this.id = value; } }

        [Column(Storage = "name", DbType = "NVarChar(50)")]
        public string Name { get { return this.name; } set { this.name = value; } }

        /// <summary>
        /// The setter uses Assign, which keeps the EntitySet created with the field and replaces
        /// only its contents.
        /// </summary>
        [Association(Name = "Category_Product", Storage = "products", ThisKey = "Id", OtherKey = "CategoryId")]
        public EntitySet<Product> Products { get { return this.products; } set { this.products.Assign(value); } }
    }

    [Table(Name = "dbo.Product")]
    public class Product
    {
        private int id;
        private int categoryId;
        /// <summary>
        /// EntityRef is a struct, so it needs no initializer, and the Category property reads and
        /// writes its Entity.
        /// </summary>
        private EntityRef<Category> category;

        [Column(Storage = "id", DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int Id { get { return this.id; } set { this.id = value; } }

        [Column(Storage = "categoryId", DbType = "Int NOT NULL")]
        public int CategoryId { get { return this.categoryId; } set { this.categoryId = value; } }

        /// <summary>
        /// IsForeignKey marks Product as the side that holds CategoryId, matching the Product entry
        /// in the .dbml.
        /// </summary>
        [Association(Name = "Category_Product", Storage = "category", ThisKey = "CategoryId", OtherKey = "Id", IsForeignKey = true)]
        public Category Category { get { return this.category.Entity; } set { this.category.Entity = value; } }
    }
}
