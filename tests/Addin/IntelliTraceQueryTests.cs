/*
 * Tests CommandQuery, which collects a database command's SQL and arguments for display.
 * EntryQuery gathers values from the target object and the argument array, FormatCollectedValues
 * turns them into named rows with type names, and FormatShortDescription builds a single line. The
 * nested CommandWrapper answers the query only through the Object methods it overrides.
 */
using System.Collections.Generic;
using Microsoft.HistoricalDebuggerHost;
using OpenAccessIntellitrace;
using Xunit;

namespace Tests.Addin
{
    public class IntelliTraceQueryTests
    {
        /// <summary>
        /// What the runtime's command wrapper hands to the query: it answers its token, reserves
        /// two slots and fills them with the SQL text and the command id.
        /// </summary>
        private class CommandWrapper
        {
            public override string ToString() { return "#CommandWrapper"; }
            public override int GetHashCode() { return 2; }
            /// <summary>
            /// Equals writes the SQL text and id into the array it is compared with and returns
            /// true. Anything that is not an object array gives false and is left untouched.
            /// </summary>
            public override bool Equals(object obj)
            {
                object[] values = obj as object[];
                if (values == null) return false;
                values[0] = "SELECT name FROM product WHERE id = ? AND price > ?";
                values[1] = 7;
                return true;
            }
        }

        [Fact]
        public void CommandQueryFormatsTheSqlWithItsParameters()
        {
            CommandQuery query = new CommandQuery();

            object[] collected = query.EntryQuery(new CommandWrapper(), new object[] { 42, 9.5m, null });
            List<CollectedValueTuple> values = query.FormatCollectedValues(collected);

            // The short form is "@", the id 7 taken from the second slot, "Execute", then the SQL
            // from the first slot.
            Assert.Equal("@7 Execute SELECT name FROM product WHERE id = ? AND price > ?", query.FormatShortDescription(collected));
            Assert.Equal(new[] { "CommandText", "Id", "Argument0", "Argument1", "Argument2" }, values.ConvertAll(v => v.Name));
            // Each argument's type name follows its runtime type: 42 is int and 9.5m is decimal.
            // Null has no runtime type, so it is shown as object with the value "null".
            Assert.Equal(new[] { "int", "decimal", "object" }, values.GetRange(2, 3).ConvertAll(v => v.TypeName));
            Assert.Equal(new[] { "42", "9.5", "null" }, values.GetRange(2, 3).ConvertAll(v => v.Value));
            // A target that is not a wrapper, with null arguments, still yields a first row, named
            // Error.
            Assert.Equal("Error", query.FormatCollectedValues(query.EntryQuery("not a wrapper", null))[0].Name);
        }
    }
}
