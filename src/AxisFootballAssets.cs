/*
 * Declares the SoomlaStore catalogue: one lifetime good bought through the market product
 * "full_game_id" at 3.99, with no categories, currencies or currency packs. GetVersion reports 3
 * as the catalogue version.
 */
using UnityEngine;
using Soomla.Store;
public class AxisFootballAssets : IStoreAssets {
	public static string FULL_GAME_NONCONS_PRODUCT_ID = "full_game_id"; 
	/// <summary>
	/// StoreEvenHandler reads this good's balance by its item id "full_game_item_id" and compares
	/// purchases against this static instance.
	/// </summary>
	public static VirtualGood FULL_GAME_LTVG = new LifetimeVG(
		"Full Game",                                     // name
		"No More Ads and Season Mode!",                  // description
		"full_game_item_id",                             // item id
		new PurchaseWithMarket(
			new MarketItem(
				FULL_GAME_NONCONS_PRODUCT_ID,            // id
				3.99)));  // market price and product id

	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[]{};
	}

	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}

	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}

	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{FULL_GAME_LTVG};
	}

	public int GetVersion() {
		return 3;
	}
}
