// Stand-in for the Unibill in-app purchase library: the store's nine items; there is no store to pay through, so every purchase is answered unpaid.
using System;

public enum UnibillState
{
	SUCCESS = 0,
	SUCCESS_WITH_ERRORS = 1,
	CRITICAL_ERROR = 2
}

public class PurchasableItem { }

public class PurchaseEvent { }

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;

	public static bool Initialised { get; private set; }
	public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

	public static void Initialise()
	{
		// The game tells them apart by index: five power-ups, then keep-playing for game types 0, 2, 1, 3.
		AllPurchasableItems = new PurchasableItem[9];
		for (int i = 0; i < 9; i++) AllPurchasableItems[i] = new PurchasableItem();
		Initialised = true;
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(PurchasableItem purchasable, string developerPayload)
	{
		if (onPurchaseFailed != null) onPurchaseFailed(purchasable);
	}

	// For tests only: what the store would report after a paid purchase.
	public static void CompletePurchaseForTest(PurchasableItem item)
	{
		if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent());
	}
}
