/*
 * Loads a LINQ to SQL DBML document and builds an in-memory model of its tables, mapped classes,
 * columns, associations, operations and connection settings. The model is built lazily: the first
 * read of Tables or Database walks the XML from the root element through the private Create
 * methods, and the results are cached in fields for later reads. Lookup helpers then search the
 * cached tables by table name, class name or primary key presence, with class lookups descending
 * into nested derived classes. Elements are matched only within the namespace held in NS.
 */
namespace Telerik.OpenAccess.L2SConverter.Engine.Dbml {
    using System;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using System.Collections.Generic;

    public class DbmlMetadataWorker {
        private XDocument xDocument;

        private XElement root;

        private XNamespace NS = (XNamespace)"http://schemas.microsoft.com/linqtosql/dbml/2007";

        private List<Table> tables;

        private Database database;

        /// <summary>
        /// A null document leaves root null, and both Tables and Database dereference root when
        /// they are first read.
        /// </summary>
        public DbmlMetadataWorker(XDocument xDocument) {
            this.xDocument = xDocument;
            if (xDocument != null)
            {
                root = xDocument.Root;
            }
        }

        /// <summary>
        /// DTDs are prohibited and no resolver is set, so external references in the file are not
        /// fetched; whitespace-only nodes are dropped. Any exception while opening or parsing, such
        /// as a missing file or malformed XML, is swallowed and yields null instead of a worker.
        /// </summary>
        public static DbmlMetadataWorker TryLoadDbml(string itemFullPath) {
            DbmlMetadataWorker worker = null;
            try {
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, IgnoreWhitespace = true };
                using (XmlReader reader = XmlReader.Create(itemFullPath, settings)) {
                    worker = new DbmlMetadataWorker(XDocument.Load(reader));
                }
            } catch {
                return null;
            }
            return worker;
        }

        /// <summary>
        /// Built on first access and cached, so every later read returns the same list instance;
        /// changes a caller makes to it are seen by all later lookups.
        /// </summary>
        public List<Table> Tables {
            get {
                if (this.tables == null) {
                    InitTables();
                }
                return this.tables;
            }
        }

        public virtual Database Database {
            get {
                if (this.database == null) {
                    this.InitDatabase();
                }
                return this.database;
            }
        }

        /// <summary>
        /// Recomputed as a new list on every read; a table whose class has no columns at all also
        /// counts as lacking a primary key.
        /// </summary>
        public List<Table> TablesWithoutPrimaryKey {
            get {
                return this.Tables.Where(t => t.Class.Colums.Count(c => c.IsPrimaryKey) == 0).ToList();
            }
        }

        /// <summary>
        /// Table does not override Equals, so membership is by reference, and a Table object not
        /// taken from this worker's Tables returns true. The filtered list is rebuilt on each call.
        /// </summary>
        public bool TableContainsPrimaryKey(Table table) {
            return !TablesWithoutPrimaryKey.Contains(table);
        }
 
        /// <summary>
        /// Top-level table classes are checked first; only if none matches is each table's
        /// derived-class tree searched, in table order, and the first hit wins. Returns null when
        /// no class anywhere has that name.
        /// </summary>
        public virtual Class GetClassByName(string className) {
            Table table = this.Tables.FirstOrDefault(t => t.Class.Name == className);

            if (table != null) {
                return table.Class;
            }

            Class cls = null;
            foreach (Table tab in this.Tables) {
                cls = this.SearchClassInDerivedTypes(tab.Class, className);
                if (cls != null) {
                    break;
                }
            }

            return cls;
        }

        /// <summary>
        /// Every direct child is checked before anything deeper, then each child's subtree is
        /// searched in turn with the same rule; returns null when nothing matches.
        /// </summary>
        public Class SearchClassInDerivedTypes(Class rootClass, string className) {
            Class cls = rootClass.DerivedClasses.FirstOrDefault(c => c.Name == className);
            if (cls != null) {
                return cls;
            }

            foreach (Class derClass in rootClass.DerivedClasses) {
                cls = this.SearchClassInDerivedTypes(derClass, className);
                if (cls != null) {
                    break;
                }
            }

            return cls;
        }

        /// <summary>
        /// Tables without a class are skipped; two or more tables mapping the same class name
        /// throw, and no match returns null.
        /// </summary>
        public virtual Table TryGetTableByTypeName(string className) {
            var tableWithTypeNameCollection = this.Tables.Where(t => t.Class != null && t.Class.Name == className);
            if (tableWithTypeNameCollection.Count() > 1) {
                throw new InvalidOperationException(string.Format("Invalid dbml. There are more than one table with name '{0}' defined in the dbml file.", className));
            }

            return tableWithTypeNameCollection.FirstOrDefault();
        }

        /// <summary>
        /// Same duplicate rule as TryGetTableByTypeName, but matched on the table's own Name
        /// attribute instead of its class name.
        /// </summary>
        public Table GetTableByName(string tableName) {
            var tableWithTypeNameCollection = this.Tables.Where(t => t.Name == tableName);
            if (tableWithTypeNameCollection.Count() > 1) {
                throw new InvalidOperationException(string.Format("Invalid dbml. There are more than one table with name '{0}' defined in the dbml file.", tableName));
            }

            return tableWithTypeNameCollection.FirstOrDefault();
        }

        private void InitTables() {
            this.tables = root.Elements(NS + L2SXmlConstants.TableNode).Select(t => this.CreateTable(t)).ToList();
        }

        private void InitDatabase() {
            this.database = this.CreateDatabase(root);
        }

        /// <summary>
        /// The Connection child is optional; when it is absent ConnectionString stays null. Missing
        /// attributes become null strings.
        /// </summary>
        private Database CreateDatabase(XElement databaseElement) {
            var db = new Database(
             (string)databaseElement.Attribute(L2SXmlConstants.NameAttribute),
             (string)databaseElement.Attribute(L2SXmlConstants.ClassAttribute),
             (string)databaseElement.Attribute(L2SXmlConstants.XmlNamespaceAttribute),
              this.CreateConnectionString(databaseElement.Element(NS + L2SXmlConstants.ConnectionStringNode)),
              (string)databaseElement.Attribute(L2SXmlConstants.ContextNamespaceAttribute));

            return db;
        }

        private ConnectionString CreateConnectionString(XElement connStringElement) {
            if (connStringElement == null) {
                return null;
            }

            var cs = new ConnectionString((string)connStringElement.Attribute(L2SXmlConstants.ModeAttribute),
                (string)connStringElement.Attribute(L2SXmlConstants.ConnectionStringAttribute),
                (string)connStringElement.Attribute(L2SXmlConstants.SettingsObjectNameAttribute),
                (string)connStringElement.Attribute(L2SXmlConstants.SettingsPropertyNameAttribute),
                (string)connStringElement.Attribute(L2SXmlConstants.ProviderAttribute));

            return cs;
        }

        /// <summary>
        /// Each operation gets its back-reference to the table only here, because the table does
        /// not exist yet while its operations are being created.
        /// </summary>
        private Table CreateTable(XElement tableElement) {
            Table table = new Table((string)tableElement.Attribute(L2SXmlConstants.NameAttribute),
                       (string)tableElement.Attribute(L2SXmlConstants.MemberAttribute),
                       this.CreateOperations(tableElement),
                       this.CreateClass(tableElement.Element(NS + L2SXmlConstants.TypeNode)));

            if (table.Operations != null)
            {
                table.Operations.ForEach(t => t.Parent = table);
            }
       
            return table;
        }

        /// <summary>
        /// For each OperationType value X in enum order, child elements named XFunction are
        /// collected, and each element's local name minus "Function" is parsed back into the enum.
        /// Operations are therefore grouped by enum order, not document order, and a table with
        /// none gets an empty list.
        /// </summary>
        private List<TableOperation> CreateOperations(XElement tableElement) {
            List<TableOperation> operations = new List<TableOperation>();

            foreach (OperationType operationType in Enum.GetValues(typeof(OperationType))) {
                operations.AddRange(tableElement.Elements(NS + operationType.ToString() + L2SXmlConstants.FunctionNode)
                    .Select(o => new TableOperation((OperationType)Enum.Parse(typeof(OperationType), o.Name.LocalName.Replace(L2SXmlConstants.FunctionNode, ""))))
                    );
            }

            return operations;
        }

        /// <summary>
        /// A missing AccessModifier defaults to "Public" and a missing Modifier to an empty string.
        /// Columns get their Parent set after the class exists, and nested Type elements are
        /// converted recursively into DerivedClasses, forming the tree that GetClassByName walks.
        /// </summary>
        private Class CreateClass(XElement classElement) {
            string accessModifier = (string)classElement.Attribute(L2SXmlConstants.AccessModifierAttribute);
            string inheritanceModifier = (string)classElement.Attribute(L2SXmlConstants.InheritanceModifierAttribute);
            Class mappedType = new Class((string)classElement.Attribute(L2SXmlConstants.NameAttribute),
                accessModifier ?? L2SXmlConstants.PublicAccessModifier,
                inheritanceModifier ?? string.Empty,
                this.CreateColumns(classElement.Elements(NS + L2SXmlConstants.ColumnNode)),
                this.CreateAssociations(classElement.Elements(NS + L2SXmlConstants.AssociationsNode)));

            if (mappedType.Colums != null)
            {
                mappedType.Colums.ForEach(c => c.Parent = mappedType);
            }

            var derivedClasses = classElement.Elements(NS + L2SXmlConstants.TypeNode);

            if (derivedClasses != null && derivedClasses.Count() > 0) {
                foreach (XElement classel in derivedClasses) {
                    mappedType.DerivedClasses.Add(this.CreateClass(classel));
                }
            }

            return mappedType;
        }

        private List<Class> CreateDerivedClasses(XElement[] derivedClassesElements) {
            List<Class> derivedClasses = new List<Class>();
            
            if (derivedClassesElements == null || derivedClassesElements.Length == 0)
            {
                return derivedClasses;
            }

            return derivedClasses;
        }

        private List<Column> CreateColumns(IEnumerable<XElement> columnElements) {
            List<Column> columns = new List<Column>();

            foreach (var columEl in columnElements) {
                columns.Add(this.CreateColumn(columEl));
            }
            return columns;
        }

        /// <summary>
        /// Optional boolean attributes default to false when absent; when present the XAttribute
        /// cast parses XML boolean text such as "true" or "1" and throws FormatException on other
        /// text.
        /// </summary>
        private Column CreateColumn(XElement columnElement) {
            string accessModifier = (string)columnElement.Attribute(L2SXmlConstants.AccessModifierAttribute);
            XAttribute isReadOnlyAttr = columnElement.Attribute(L2SXmlConstants.IsReadOnlyAttribute);
            XAttribute isPrimaryKeyAttr = columnElement.Attribute(L2SXmlConstants.IsPrimaryKeyAttribute);
            Column column = new Column((string)columnElement.Attribute(L2SXmlConstants.NameAttribute),
                (string)columnElement.Attribute(L2SXmlConstants.MemberAttribute),
                accessModifier ?? L2SXmlConstants.PublicAccessModifier,
                isReadOnlyAttr != null && (bool)isReadOnlyAttr,
                isPrimaryKeyAttr != null && (bool)isPrimaryKeyAttr);

            return column;
        }

        private List<Association> CreateAssociations(IEnumerable<XElement> associationElements) {
            List<Association> associations = new List<Association>();

            foreach (var associationEl in associationElements) {
                associations.Add(this.CreateAssociation(associationEl));
            }
            return associations;
        }

        /// <summary>
        /// Keys are split on commas without trimming: ThisKey "OrderID,ProductID" becomes
        /// ["OrderID","ProductID"], while "A, B" keeps the leading space in " B". A missing key
        /// gives a one-element array holding null rather than an empty array.
        /// </summary>
        private Association CreateAssociation(XElement associationElement) {
            XAttribute isForeignKeyAttr = associationElement.Attribute(L2SXmlConstants.IsForeignKeyAttribute);
            string thisKey = (string)(associationElement.Attribute(L2SXmlConstants.ThisKeyAttribute));
            string otherKey = (string)(associationElement.Attribute(L2SXmlConstants.OtherKeyAttribute));
            string accessModifier = (string)associationElement.Attribute(L2SXmlConstants.AccessModifierAttribute);
            Association association = new Association((string)associationElement.Attribute(L2SXmlConstants.NameAttribute),
                (string)associationElement.Attribute(L2SXmlConstants.MemberAttribute),
                isForeignKeyAttr != null && (bool)isForeignKeyAttr,
                thisKey,
                otherKey,
                thisKey == null ? new string[] { thisKey } : thisKey.Split(L2SXmlConstants.CommaDelimiter),
                otherKey == null ? new string[] { otherKey } : otherKey.Split(L2SXmlConstants.CommaDelimiter),
                accessModifier ?? L2SXmlConstants.PublicAccessModifier);

            return association;
        }
    }
}
