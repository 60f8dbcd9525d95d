using UnityEngine;

/// <summary>
/// Asks the billing store for the game's products and records in LevelInfo what the store says
/// is paid for. Nothing is unlocked unless the store reports the purchase.
/// </summary>
public static class InAppPurchaseHandler
{
	static int requestedLevel = -1;

	static InAppPurchaseHandler()
	{
		BillingStore.purchaseSucceededEvent += PurchaseSucceeded;
		BillingStore.purchaseFailedEvent += PurchaseFailed;
	}

	/// <summary>
	/// True while neither single player nor the full game is bought.
	/// </summary>
	public static bool GetSinglePlayerLockStatus()
	{
		return !(LevelInfo.instance.singlePlayer || LevelInfo.instance.fullgame);
	}

	public static void Purchase(GameCurrentlyPurchasing item)
	{
		requestedLevel = -1;
		BillingStore.Purchase(item.ToString());
	}

	/// <summary>
	/// Asks the store to buy the championship track idx.
	/// </summary>
	public static void RequestToUnlock(int idx)
	{
		requestedLevel = idx;
		BillingStore.Purchase(CWConstants.levelNames[idx]);
	}

	static void PurchaseSucceeded(string productId)
	{
		LevelInfo info = LevelInfo.instance;
		if (requestedLevel >= 0 && productId == CWConstants.levelNames[requestedLevel])
		{
			info.championship[requestedLevel] = false;
		}
		else if (productId == GameCurrentlyPurchasing.single.ToString())
		{
			info.singlePlayer = true;
		}
		else if (productId == GameCurrentlyPurchasing.multiplayer.ToString())
		{
			info.multiplayer = true;
		}
		else if (productId == GameCurrentlyPurchasing.fullgame.ToString())
		{
			info.fullgame = true;
		}
		requestedLevel = -1;
		LevelInfo.Save();
		Logmanager.AddToLog("Purchased " + productId);
	}

	static void PurchaseFailed(string productId, string error)
	{
		requestedLevel = -1;
		Logmanager.AddToLog("Purchase of " + productId + " failed: " + error);
	}
}
