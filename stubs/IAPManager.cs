// Stand-in for the store plug-in that IAPHelper calls: no store is reached, so every purchase answers unpaid.
using System;
using System.Collections.Generic;

public enum IAPOperationStatus { Success, Fail }

public enum ShopProductNames { Skin1, Removeads }

public class StoreProduct
{
	public string productName;
	public bool active;
}

public class IAPManager
{
	public static readonly IAPManager Instance = new IAPManager();

	// Only a test's own call sets this, to stand for a paid purchase.
	public bool AnswerPaid;
	bool initialized;

	public bool IsInitialized() => initialized;

	public void InitializeIAPManager(Action<IAPOperationStatus, string, List<StoreProduct>> callback)
	{
		initialized = true;
		var products = new List<StoreProduct>();
		foreach (ShopProductNames name in Enum.GetValues(typeof(ShopProductNames)))
			products.Add(new StoreProduct { productName = name.ToString(), active = false });
		callback(IAPOperationStatus.Success, "", products);
	}

	public void BuyProduct(ShopProductNames product, Action<IAPOperationStatus, string, StoreProduct> callback)
	{
		var status = AnswerPaid ? IAPOperationStatus.Success : IAPOperationStatus.Fail;
		callback(status, AnswerPaid ? "" : "unpaid", new StoreProduct { productName = product.ToString(), active = AnswerPaid });
	}

	public ShopProductNames ConvertNameToShopProduct(string name) => (ShopProductNames)Enum.Parse(typeof(ShopProductNames), name);
}
