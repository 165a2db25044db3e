/*
 * A plain product record: integer id, name and decimal price.
 */
namespace Shop
{
    public class Product
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
    }
}
