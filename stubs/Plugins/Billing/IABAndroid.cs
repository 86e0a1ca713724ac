// Stand-in of the Android in-app billing plug-in's C# side (IABAndroid): there is no store here, so the
// billing service starts, a purchase answers unpaid (purchaseFailed, on a later frame) and a restore
// finds nothing bought. Answers go to the IABAndroidManager object as the Java side's messages do.
using com.unity3d.player;

public static class IABAndroid
{
	public static void init(string publicKey) { Send("billingSupported", "true"); }

	public static void purchaseProduct(string productId) { Send("purchaseFailed", productId); }

	public static void restoreTransactions() { Send("transactionsRestored", string.Empty); }

	public static void stopBillingService() { }

	static void Send(string method, string message)
	{
		IABAndroidManager.Ensure();
		UnityPlayer.UnitySendMessage(IABAndroidManager.ObjectName, method, message);
	}
}
