// A plain stand-in for Unity's in-app purchasing (billing, not rebuilt): nothing here buys, and only a
// test creates a Product.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public Product(string id) { definition = new ProductDefinition { id = id }; }
	}
}
