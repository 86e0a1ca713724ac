// Stand-in of the Android in-app billing plug-in's event manager (IABAndroidManager): the static events
// the game subscribes, raised from the messages IABAndroid's stand-in sends to this object. Nothing here
// ever raises purchaseSucceededEvent.
using System;
using UnityEngine;

public class IABAndroidManager : MonoBehaviour
{
	internal const string ObjectName = "IABAndroidManager";
	static IABAndroidManager live;

	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSignatureVerifiedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseRefundedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	/// <summary>Makes the object the billing messages go to, kept across scene loads.</summary>
	internal static void Ensure()
	{
		if (live != null) return;
		GameObject go = new GameObject(ObjectName);
		live = go.AddComponent<IABAndroidManager>();
		DontDestroyOnLoad(go);
	}

	public void billingSupported(string supported) { if (billingSupportedEvent != null) billingSupportedEvent(supported == "true"); }

	public void purchaseFailed(string productId) { if (purchaseFailedEvent != null) purchaseFailedEvent(productId); }

	public void transactionsRestored(string empty) { if (transactionsRestoredEvent != null) transactionsRestoredEvent(); }
}
