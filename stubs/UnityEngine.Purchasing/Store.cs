// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: a store that knows the products
// it was initialized with and their localized prices.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public string id;
        public ProductMetadata metadata = new ProductMetadata();
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.Find(p => p.id == id);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public interface IExtensionProvider { }
}
