/// <summary>
/// Shape of the catalogue file: a product list, each product with news flag and date.
/// </summary>
public class Katalog_DataStructure {
	public class StoreAppData {
		public ProductData[] productList = new ProductData[0];
	}
	public class ProductData {
		public bool productNews;
		public string productDate;
	}
}
