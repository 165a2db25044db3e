/*
 * Builds workbench model objects directly in memory, with no project files. Class definitions are
 * MdElement trees with a name attribute and one field child per field, and the project gets a
 * logger that keeps its error messages in a list. The tests check field reading, int range
 * validation and key generator selection.
 */
using System.Collections;
using System.Collections.Generic;
using TeldaTor.DataObjects.tools.workbench.model;
using Xunit;

namespace Tests.Workbench
{
    public class WorkbenchModelTests
    {
        /// <summary>
        /// Keeps error messages in a list and drops warnings, info and status; the overload that
        /// takes both a message and an exception records only the message.
        /// </summary>
        private class ListLogger : Logger
        {
            public readonly List<string> Errors = new List<string>();
            public void error(string message) { Errors.Add(message); }
            public void error(System.Exception t) { Errors.Add(t.Message); }
            public void error(string message, System.Exception t) { Errors.Add(message); }
            public void warn(string message) { }
            public void warn(System.Exception t) { }
            public void info(string message) { }
            public void status(string message) { }
        }

        private static MdElement ClassDefinition(string name, params string[] fields)
        {
            // The field children are added in argument order, which the field list is expected to
            // keep.
            MdElement definition = new MdElement("class");
            definition.setAttribute("name", name);
            foreach (string field in fields)
            {
                MdElement f = new MdElement("field");
                f.setAttribute("name", field);
                definition.addContent(f);
            }
            return definition;
        }

        [Fact]
        public void ClassBuiltFromItsDefinitionReadsItsFieldsBack()
        {
            MdProject project = new MdProject(new ListLogger(), null);
            MdClass cls = new MdClass(project, new MdPackage(null, "shop"), ClassDefinition("Order", "number", "total"));
            // The data store is attached before analyze runs on the class.
            cls.setMdDataStore(new MdDataStore(project, "main"));

            cls.analyze(false);

            List<string> names = new List<string>();
            foreach (MdField field in cls.getFieldList())
                names.Add(field.getName());
            Assert.Equal(new[] { "number", "total" }, names);
            Assert.Equal("Order", cls.getName());
            // Each field links back to the same class instance that analyzed it.
            Assert.Same(cls, ((MdField)cls.getFieldList()[0]).getMdClass());
        }

        [Fact]
        public void AnIntegerValueBeyondTheIntRangeIsInvalid()
        {
            // 3000000000 exceeds Int32.MaxValue (2147483647), so the value cannot be held as an
            // int.
            Assert.False(new MdValueInt("3000000000").isValid());
        }

        [Fact]
        public void DataStoreRefusesAnUnknownKeyGenerator()
        {
            MdDataStore store = new MdDataStore(new MdProject(new ListLogger(), null), "main");

            Assert.NotNull(store.createJdbcKeyGeneratorFactory("AUTOINC"));
            // AUTOINC yields a factory, while SEQUENCE is refused with NotSupportedException
            // rather than returning null.
            Assert.Throws<System.NotSupportedException>(() => store.createJdbcKeyGeneratorFactory("SEQUENCE"));
        }
    }
}
