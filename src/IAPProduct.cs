using UnityEngine.Purchasing;

/// <summary>
/// A store product as the menus show it: id, the store's price text and currency, and the price
/// as a number for analytics.
/// </summary>
public class IAPProduct
{
	public string productId;
	public string price;
	public string currencyCode;
	public float priceForAnalytics;

	public IAPProduct(Product a_product)
	{
		productId = a_product.definition.id;
		price = a_product.metadata.localizedPriceString;
		currencyCode = a_product.metadata.isoCurrencyCode;
		priceForAnalytics = (float)a_product.metadata.localizedPrice;
	}
}
