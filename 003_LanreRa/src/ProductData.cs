/*
 * Holds a store product's id, name, description, display-ready price text and type, all fixed at
 * construction and read-only afterward.
 */
namespace LanreRa {
    public class ProductData {
        private string _id;
        private string _name;
        private string _description;
        private string _fprice;
        private ProdType _type;

        public ProductData(string id, string name, string description, string formattedPrice, int productType) {
            _id = id;
            _name = name;
            _description = description;
            _fprice = formattedPrice;
            _type = (ProdType)productType;
        }

        public string ID { get { return _id; } }
        public string Name { get { return _name; } }
        public string Description { get { return _description; } }
        public string FormattedPrice { get { return _fprice; } }
        public ProdType ProductType { get { return _type; } }

        /// <summary>
        /// Builds a separate instance with the same values. It turns the type back into an int so
        /// that the constructor's cast restores it.
        /// </summary>
        public ProductData Clone() {
            return new ProductData (_id, _name, _description, _fprice, (int)_type);
        }
    }
}
