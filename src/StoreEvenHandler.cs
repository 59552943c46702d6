/*
 * Unlocks the full game through the store. Start subscribes to the purchase, restore and
 * initialization events before initializing SoomlaStore, so the initialization event is handled.
 * Owning at least one "full_game_item_id" at initialization or after a successful restore, or
 * buying that good, sets the static didPurchaseGame and hides both store buttons. Store exceptions
 * are printed and swallowed.
 */
using UnityEngine;
using Soomla.Store;

public class StoreEvenHandler : MonoBehaviour
{
	public static bool didPurchaseGame;
	public GameObject buyButton;
	public GameObject restoreButton;

	void Start() 
	{
		StoreEvents.OnItemPurchased += onItemPurchased;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		SoomlaStore.Initialize(new AxisFootballAssets()); 
	}
	
	public void onSoomlaStoreInitialized() 
	{
		try
		{
			int fullGameVal = StoreInventory.GetItemBalance("full_game_item_id");
			
			if(fullGameVal > 0)
			{
				giveFullGame();
			}
		}
		catch (System.Exception ex) 
		{
			print("SOOMLA: " +  ex.Message);
		}
	}
	
	public void onRestoreTransactionsFinished(bool success) 
	{
		if(success)
		{
			onSoomlaStoreInitialized();
		}
	}
	
	void giveFullGame()
	{
		didPurchaseGame = true;
		buyButton.SetActive(false);
		restoreButton.SetActive(false);
	}

    public void onItemPurchased(PurchasableVirtualItem pvi, string payload) 
	{
		try
		{
			// Compares by reference with the static good from AxisFootballAssets.
			if(pvi == AxisFootballAssets.FULL_GAME_LTVG)
			{
				giveFullGame();
			}
		}
		catch (System.Exception ex) 
		{
			print("SOOMLA: " +  ex.Message);
		}
	}
	
	public void buyGame()
	{
		print("test");
		try
		{
			StoreInventory.BuyItem("full_game_item_id");
		}
		catch (System.Exception ex) 
		{
			print("SOOMLA: " +  ex.Message);
		}
	}
	
	public void restorePurchaes()
	{
		SoomlaStore.RestoreTransactions();
	}
}
