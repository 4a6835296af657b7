/*
 * Connects Unity IAP to the catalogue in Purchases.list. It registers each entry as a product with
 * the same id on the Apple and Google stores. Store callbacks are routed back to the matching
 * entry's Success, Fail or FailInit. The controller and extensions are static, so initialisation
 * runs once per process even if several Purchaser components start. Initialisation is
 * asynchronous: BuyProductID and RestorePurchases only log and return until OnInitialized has
 * stored the controller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Dordevel.Purchasing
{
	public class Purchaser : MonoBehaviour, IStoreListener
	{
		public const string AD_PREFS_KEY = "fsf5fs!dggregg43";

		/// <summary>
		/// Static so a later instance, such as one in a reloaded scene, sees the existing
		/// controller and skips re-initialising.
		/// </summary>
		private static IStoreController m_StoreController;
		private static IExtensionProvider m_StoreExtensionProvider;

		void Start()
		{
			if (m_StoreController == null)
			{
				InitializePurchasing();
			}
		}

		public void InitializePurchasing()
		{
			if (IsInitialized())
			{
				return;
			}

			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

			foreach (var p in Purchases.list)
			{
				// The entry's title is used as the product id on both stores.
				builder.AddProduct(p.title, p.consumable ? ProductType.Consumable : ProductType.NonConsumable, new IDs() { { p.title, AppleAppStore.Name }, { p.title, GooglePlay.Name }, });
			}

			// The result arrives later through OnInitialized or OnInitializeFailed.
			UnityPurchasing.Initialize(this, builder);
		}

		private bool IsInitialized()
		{
			return m_StoreController != null && m_StoreExtensionProvider != null;
		}

		public void BuyProductID(string productId)
		{
			try
			{
				if (IsInitialized())
				{
					// An unknown or unavailable id only logs; no Fail callback runs. The outcome
					// of a started purchase arrives through ProcessPurchase or OnPurchaseFailed.
					Product product = m_StoreController.products.WithID(productId);

					if (product != null && product.availableToPurchase)
					{
						Debug.Log("Purchasing product asychronously: " + product.definition.id);
						m_StoreController.InitiatePurchase(product);
					}
					else
					{
						Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
					}
				}
				else
				{
					Debug.Log("BuyProductID FAIL. Not initialized.");
				}
			}
			catch (System.Exception e)
			{
				Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
			}
		}


		public void RestorePurchases()
		{
			if (!IsInitialized())
			{
				Debug.Log("RestorePurchases FAIL. Not initialized.");
				return;
			}

			if (Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.OSXPlayer)
			{
				Debug.Log("RestorePurchases started ...");

				var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
				// The callback only logs; any restored transactions are delivered through
				// ProcessPurchase.
				apple.RestoreTransactions((result) => {
					Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
				});
			}
			else
			{
				Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
			}
		}


		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			Debug.Log("OnInitialized: PASS");
			m_StoreController = controller;
			m_StoreExtensionProvider = extensions;

			// On every successful init, non-consumable entries get Success or Fail from whether
			// the store holds a receipt. Every entry receives its localised price string.
			foreach (var p in Purchases.list)
			{
				if (!p.consumable)
				{
					if (controller.products.WithID(p.title).hasReceipt)
					{
						Debug.Log("Purchase YES " + p.title);
						p.Success();
					}
					else
					{
						Debug.Log("Purchase NO " + p.title);
						p.Fail();
					}
				}

				p.SetPrice(controller.products.WithID(p.title).metadata.localizedPriceString);
			}
		}


		public void OnInitializeFailed(InitializationFailureReason error)
		{
			Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

			foreach (var p in Purchases.list)
			{
				p.FailInit();
			}
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
		{
			foreach (var p in Purchases.list)
			{
				if (string.Equals(args.purchasedProduct.definition.id, p.title, System.StringComparison.Ordinal))
				{
					Debug.Log("ProcessPurchase: PASS. Product: " + args.purchasedProduct.definition.id);

					// Analytics run before p.Success, so the logged coins, crystals and energy are
					// the balances before the grant.
					Analytics.Transaction(args.purchasedProduct.definition.id,
						args.purchasedProduct.metadata.localizedPrice,
						args.purchasedProduct.metadata.isoCurrencyCode,
						args.purchasedProduct.receipt);
					Analytics.LogEvent("Purchase", new Dictionary<string, object>
					{
						{"Item", args.purchasedProduct.definition.id},
						{"Coins", PlayerInfo.Get(PlayerInfo.Param.Coins)},
						{"Crystals", PlayerInfo.Get(PlayerInfo.Param.Crystals)},
						{"Energy", PlayerInfo.Get(PlayerInfo.Param.Energy)},
						{"LastLevel", Levels.GetLastOpened()},
						{"PlayerLevel", PlayerLevels.GetLevel((long) PlayerInfo.Get(PlayerInfo.Param.Experience)).level}
					});

					p.Success();
				}
			}

			// Complete is returned even when no entry matched, which tells the store the
			// transaction is finished.
			return PurchaseProcessingResult.Complete;
		}


		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
		{
			// The log shows the store-specific id, while matching below uses the product
			// definition id.
			Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: ", product.definition.storeSpecificId) + failureReason);

			foreach (var p in Purchases.list)
			{
				if (string.Equals(product.definition.id, p.title, System.StringComparison.Ordinal))
				{
					Debug.Log("ProcessPurchase: FAIL. Product: " + product.definition.id);

					Analytics.LogEvent("PurchaseFail", new Dictionary<string, object>
					{
						{"Item", product.definition.id},
						{"Coins", PlayerInfo.Get(PlayerInfo.Param.Coins)},
						{"Crystals", PlayerInfo.Get(PlayerInfo.Param.Crystals)},
						{"Energy", PlayerInfo.Get(PlayerInfo.Param.Energy)},
						{"LastLevel", Levels.GetLastOpened()},
						{"PlayerLevel", PlayerLevels.GetLevel((long) PlayerInfo.Get(PlayerInfo.Param.Experience)).level}
					});

					p.Fail();
				}
			}
		}
	}
}
