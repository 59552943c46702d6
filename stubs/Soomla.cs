/*
 * Stand-in for the Soomla store (Soomla.Store). It always answers unpaid: every balance is 0, a
 * purchase never completes (no OnItemPurchased), and a restore finishes without restoring
 * anything. It keeps the catalogue it was initialised with.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class MarketItem
	{
		public string ProductId;
		public double Price;
		public MarketItem(string productId, double price) { ProductId = productId; Price = price; }
	}

	public class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;
		public PurchaseWithMarket(MarketItem item) { MarketItem = item; }
	}

	public abstract class VirtualItem
	{
		public string Name, Description, ItemId;
		protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId) { PurchaseType = purchaseType; }
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public VirtualCurrencyPack(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCategory
	{
		public string Name;
		public List<string> GoodItemIds = new List<string>();
	}

	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string itemId) : base("No virtual item with id " + itemId) { }
	}

	public static class StoreEvents
	{
		public delegate void Action();
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;
		public static bool Initialized { get { return assets != null; } }
		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
			StoreEvents.OnSoomlaStoreInitialized();
		}
		/// <summary>The restore finishes, and nothing was bought, so nothing is restored.</summary>
		public static void RestoreTransactions() { StoreEvents.OnRestoreTransactionsFinished(true); }
	}

	public static class StoreInventory
	{
		/// <summary>
		/// Only goods and currency packs are searched, so a virtual currency's item id throws
		/// VirtualItemNotFoundException in this stub, unlike Soomla, where
		/// StoreInventory.GetItemBalance also answers a currency balance.
		/// </summary>
		static PurchasableVirtualItem Find(string itemId)
		{
			if (SoomlaStore.assets == null) throw new InvalidOperationException("The store is not initialised");
			PurchasableVirtualItem item = SoomlaStore.assets.GetGoods().Cast<PurchasableVirtualItem>()
				.Concat(SoomlaStore.assets.GetCurrencyPacks()).FirstOrDefault(i => i.ItemId == itemId);
			if (item == null) throw new VirtualItemNotFoundException(itemId);
			return item;
		}
		/// <summary>Unpaid: every good the catalogue holds has balance 0.</summary>
		public static int GetItemBalance(string itemId) { Find(itemId); return 0; }
		/// <summary>The market purchase starts and never completes.</summary>
		public static void BuyItem(string itemId) { StoreEvents.OnMarketPurchaseStarted(Find(itemId)); }
	}
}
