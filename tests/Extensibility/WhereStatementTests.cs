/*
 * Tests the where clause of the OpenAccess LINQ data source designer in both directions. A
 * statement built from expressions renders as a string, and the builder parses that string back
 * against the same parameter collection. Clauses the builder cannot turn into expressions give
 * null, which leaves the where clause as custom text.
 */
using System;
using System.Web.UI.WebControls;
using Telerik.OpenAccess.Web.Design;
using Xunit;

namespace Tests.Extensibility
{
    public class WhereStatementTests
    {
        [Fact]
        public void WhereStatementIsWrittenFromItsConditionsAndReadBack()
        {
            var statement = new OpenAccessLinqDataSourceWhereStatement();
            // The expected text shows "EQ" rendered as "==" and conditions joined with "&&". Each
            // condition's parameter goes into the statement's own Parameters.
            statement.Add(new OpenAccessLinqDataSourceWhereExpression("Name", "EQ", "Name"));
            statement.Parameters.Add(new Parameter("Name", TypeCode.String, "Bob"));
            statement.Add(new OpenAccessLinqDataSourceWhereExpression("Price", "GT", "Price"));
            statement.Parameters.Add(new Parameter("Price", TypeCode.Decimal, "10"));

            string where = statement.ToString();
            // The parse gets the same parameters, so each "@" name in the text resolves.
            var parsed = new OpenAccessLinqDataSourceWhereBuilder().MakeWhereStatement(where, statement.Parameters);

            Assert.Equal("Name == @Name && Price > @Price", where);
            Assert.Equal(where, parsed.ToString());
            // Parsing "Price > @Price" recovers the operator name "GT", not just the symbol.
            Assert.Equal("GT", parsed[1].OperatorName);
        }

        [Fact]
        public void ClauseTheDesignerCannotShowIsLeftCustom()
        {
            var parameters = new ParameterCollection { new Parameter("Name", TypeCode.String, "B") };
            var builder = new OpenAccessLinqDataSourceWhereBuilder();

            // A method call is not a comparison the builder can represent, so no statement is
            // returned.
            Assert.Null(builder.MakeWhereStatement("Name.StartsWith(@Name)", parameters));
            // @Other names no parameter in the collection, which also yields null.
            Assert.Null(builder.MakeWhereStatement("Name == @Other", parameters));
        }
    }
}
