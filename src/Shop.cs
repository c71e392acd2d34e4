using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// The in-app store (Unity IAP): the products the shop screens sell, their store prices, and
/// buying them.
/// </summary>
public class Shop : IStoreListener
{
	static readonly string[] productIDs =
	{
		"smc_credits_1", "smc_credits_2", "smc_credits_3", "smc_credits_4", "smc_credits_5", "smc_credits_6",
		"smc_credits_1_0", "smc_bundle_1", "sm_int_entry_fee", "sm_int_7_day_pass", "sm_int_30_day_pass"
	};

	static Shop instance;
	IStoreController controller;
	// The label of the button that started the purchase, and its text before it said so.
	Text purchaseLabel;
	string purchaseLabelText;

	static Shop GetInstance()
	{
		if (instance == null)
		{
			instance = new Shop();
			ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			foreach (string productID in productIDs)
			{
				builder.AddProduct(productID, ProductType.Consumable);
			}
			UnityPurchasing.Initialize(instance, builder);
		}
		return instance;
	}

	/// <summary>The localised price of each product the store has priced, by product id.</summary>
	public static Dictionary<string, string> GetShopPrices()
	{
		Dictionary<string, string> prices = new Dictionary<string, string>();
		Shop shop = GetInstance();
		if (shop.controller == null)
		{
			return prices;
		}
		foreach (string productID in productIDs)
		{
			Product product = shop.controller.products.WithID(productID);
			if (product != null && !string.IsNullOrEmpty(product.metadata.localizedPriceString))
			{
				prices[productID] = product.metadata.localizedPriceString;
			}
		}
		return prices;
	}

	/// <summary>buttonText is the label of the buy button, which shows "..." while the store works.</summary>
	public static void PurchaseInAppProduct(string productID, GameObject buttonText)
	{
		Shop shop = GetInstance();
		if (shop.controller == null)
		{
			Helpers.ShowToast(Translation.GetText("purchase-failed"));
			return;
		}
		shop.purchaseLabel = buttonText == null ? null : buttonText.GetComponent<Text>();
		if (shop.purchaseLabel != null)
		{
			shop.purchaseLabelText = shop.purchaseLabel.text;
			shop.purchaseLabel.text = "...";
		}
		shop.controller.InitiatePurchase(productID);
	}

	void RestoreLabel()
	{
		if (purchaseLabel != null)
		{
			purchaseLabel.text = purchaseLabelText;
			purchaseLabel = null;
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		this.controller = controller;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		RestoreLabel();
		Helpers.ShowToast(Translation.GetText("purchase-failed"));
	}
}
