// Stands in for the data-access runtime's product information (Telerik.OpenAccess.ProductInformation):
// the address of a walkthrough page in the online documentation, at the documentation address the
// design library's help table uses.
namespace Telerik.OpenAccess
{
    public static class ProductInformation
    {
        public static string GetWalkthroughsUrl(string page)
        {
            return "http://www.docs.example/help/openaccess-orm/" + page;
        }
    }
}
