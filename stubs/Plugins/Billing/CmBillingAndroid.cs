// Stand-in of the China Mobile billing plug-in (CmBillingAndroid): no carrier billing here, so nothing is
// ever owned and a billing view closes unpaid (result 2 on the next poll).
using System.Collections.Generic;

public class CmBillingAndroid
{
	static CmBillingAndroid instance;
	public static CmBillingAndroid Instance { get { return instance ?? (instance = new CmBillingAndroid()); } }

	readonly HashSet<string> unpaid = new HashSet<string>();

	public void InitializeApp(string appId, string companyId, string phone) { }

	public void RunBillingView(bool showDialog, bool multiRequest, string productId) { unpaid.Add(productId); }

	/// <summary>Whether a non-consumable product is already owned.</summary>
	public bool GetActivateFlag(string productId) { return false; }

	/// <summary>0 pending or none, 1 paid, 2 failed, 3 cancelled.</summary>
	public int GetBillingResult(string productId) { return unpaid.Remove(productId) ? 2 : 0; }

	public void Exit() { unpaid.Clear(); }
}
