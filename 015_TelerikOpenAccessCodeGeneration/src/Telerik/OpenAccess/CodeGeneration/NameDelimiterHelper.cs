using System.Linq;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Delimits the parts of a dotted SQL object name ("schema.name") with the quote characters of
    /// the backend: [..] for MsSql, `..` for MySql and "..", the SQL standard, for the others.
    /// </summary>
    public class NameDelimiterHelper
    {
        private readonly string open;
        private readonly string close;

        public NameDelimiterHelper(Backend backend)
        {
            switch (backend)
            {
                case Backend.MsSql:
                    this.open = "[";
                    this.close = "]";
                    break;
                case Backend.MySql:
                    this.open = this.close = "`";
                    break;
                default:
                    this.open = this.close = "\"";
                    break;
            }
        }

        public string GetDelimitedName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }

            return string.Join(".", name.Split('.').Select(part => this.open + part + this.close));
        }
    }
}
