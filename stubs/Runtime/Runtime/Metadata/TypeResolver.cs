// Stands in for the data-access runtime's plain type resolver (Telerik.OpenAccess.Metadata): the
// SQL-to-CLR type resolution used when no backend's schema mapper is at hand.
namespace Telerik.OpenAccess.Metadata
{
    public class TypeResolver : Telerik.OpenAccess.SPI.SqlTypeResolver
    {
    }
}
