/*
 * Store job: with the stand-in store the game stays unpaid and the buy and restore buttons stay.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class StoreTests
{
	[Fact]
	public void BuyAndRestoreLeaveTheGameUnpaid()
	{
		Scene.Fresh();
		GameObject buy = Scene.Make("Buy"), restore = Scene.Make("Restore");
		StoreEvenHandler store = Scene.Make("Store").AddComponent<StoreEvenHandler>();
		store.buyButton = buy;
		store.restoreButton = restore;
		Engine.EndScene();
		Scene.Run(0.1f);

		store.buyGame();
		store.restorePurchaes();
		Scene.Run(0.1f);

		Assert.False(StoreEvenHandler.didPurchaseGame);
		Assert.True(buy.activeSelf);
		Assert.True(restore.activeSelf);
	}
}
