// Stands in for the data-access runtime's relational key generators (namespace
// Telerik.OpenAccess.Runtime.KeyGenerator): the factory a data store picks by name and whose
// argument bean the workbench shows as editable properties.
namespace Telerik.OpenAccess.Runtime.KeyGenerator
{
    public interface RelationalKeyGeneratorFactory
    {
        /// <summary>A new bean holding the generator's arguments.</summary>
        object createArgsBean();
    }

    /// <summary>Checks that keys supplied by the application are unique.</summary>
    public class VerifyRelationalKeyGenerator
    {
        public class Factory : RelationalKeyGeneratorFactory
        {
            public object createArgsBean()
            {
                return new object();
            }
        }
    }
}
