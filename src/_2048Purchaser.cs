/*
 * Sells the shop's cash items through Unity IAP. InitializePurchasing registers them as
 * consumables and starts Unity IAP, which answers through OnInitialized or OnInitializeFailed.
 * Purchases are refused until OnInitialized has stored the controller and extensions. A sale
 * starts from the product id in the static kProductIDConsumable, and Unity IAP then calls
 * ProcessPurchase, which finds the shop item by that id and has the shop manager grant it.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
	/// <summary>
	/// The in-app store. InitializePurchasing registers every cash item of the shop; a buyer sets
	/// kProductIDConsumable and calls BuyConsumable, and a paid purchase gives the shop item.
	/// </summary>
	public class _2048Purchaser : CSingleton<_2048Purchaser>, IStoreListener
	{
		public static string kProductIDConsumable = string.Empty;

		IStoreController m_storeController = null;
		IExtensionProvider m_storeExtensionProvider = null;

		_2048Purchaser()
		{
		}

		// _2048ShopManager must be initialized first.
		public void InitializePurchasing()
		{
			// Once OnInitialized has stored both store objects, later calls do nothing, so
			// products are registered only once.
			if (IsInitialized())
				return;

			ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			foreach (_2048SHOP_DATA data in CSingleton<_2048ShopManager>.Instance.GetShopList().Values)
			{
				// Only cash-paid items that have a product id are registered; all other shop items
				// are left out of the store.
				if (data.DetailData.ePaymentType == eSHOP_PAYMENT_TYPE.CASH && data.Product_ID != string.Empty)
					builder.AddProduct(data.Product_ID, ProductType.Consumable);
			}

			// The answer comes later through OnInitialized or OnInitializeFailed; until
			// OnInitialized runs, IsInitialized stays false and BuyProductID refuses.
			UnityPurchasing.Initialize(this, builder);
		}

		bool IsInitialized()
		{
			return m_storeController != null && m_storeExtensionProvider != null;
		}

		public void BuyConsumable()
		{
			BuyProductID(kProductIDConsumable);
		}

		void BuyProductID(string productId)
		{
			if (!IsInitialized())
			{
				Debug.Log("BuyProductID FAIL. Not initialized.");
				return;
			}

			Product product = m_storeController.products.WithID(productId);
			// An id that was not registered at initialization, or that the store does not offer,
			// is logged and nothing is bought.
			if (product == null || !product.availableToPurchase)
			{
				Debug.Log("BuyProductID FAIL. Not purchasing product : " + productId);
				return;
			}

			m_storeController.InitiatePurchase(product);
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			m_storeController = controller;
			m_storeExtensionProvider = extensions;
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			Debug.Log("OnInitializeFailed : " + error);
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
		{
			_2048SHOP_DATA data = CSingleton<_2048ShopManager>.Instance.GetShopData_ByProductID(args.purchasedProduct.definition.id);
			if (data == null)
			{
				Debug.Log("ProcessPurchase FAIL. Unrecognized product : " + args.purchasedProduct.definition.id);
			}
			else
			{
				CSingleton<_2048ShopManager>.Instance.SetBuyShop(data);
			}

			// Complete tells Unity IAP the transaction is finished, so it is not delivered again,
			// also when no shop item matched and nothing was granted.
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
		{
			Debug.Log("OnPurchaseFailed : " + product.definition.id + " " + failureReason);
		}
	}
}
