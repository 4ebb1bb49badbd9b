using System.Text.Json;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP for the gold packs (product "goldN" gives N gold). A paid purchase is validated by
/// PlayFab (PShop.CheckGooglePlayTransaction), which credits the gold only when the receipt is valid.
/// </summary>
public class MyStore : MonoBehaviour, IStoreListener
{
	public static MyStore Instance { get; private set; }

	static readonly string[] GoldPacks = { "gold66", "gold170", "gold550", "gold2000" };

	IStoreController controller;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string pack in GoldPacks)
			builder.AddProduct(pack, ProductType.Consumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void Buy66() { BuyProductID("gold66"); }
	public void Buy170() { BuyProductID("gold170"); }
	public void Buy550() { BuyProductID("gold550"); }
	public void Buy2000() { BuyProductID("gold2000"); }

	public void BuyProductID(string productId)
	{
		if (controller == null)
		{
			Debug.Log("Store is not ready: " + productId + " not bought");
			return;
		}
		controller.InitiatePurchase(productId);
	}

	public void OnInitialized(IStoreController storeController, IExtensionProvider extensions)
	{
		controller = storeController;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Store initialization failed: " + error);
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchase of " + (product == null ? "unknown product" : product.definition.id) + " failed: " + reason);
	}

	/// <summary>The receipt's Google Play purchase (json and signature) goes to PlayFab for validation.</summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		int gold = int.Parse(e.purchasedProduct.definition.id.Substring("gold".Length));
		using (JsonDocument receipt = JsonDocument.Parse(e.purchasedProduct.receipt))
		using (JsonDocument payload = JsonDocument.Parse(receipt.RootElement.GetProperty("Payload").GetString()))
			PShop.Instance.CheckGooglePlayTransaction(payload.RootElement.GetProperty("json").GetString(),
				payload.RootElement.GetProperty("signature").GetString(), gold);
		return PurchaseProcessingResult.Complete;
	}
}
