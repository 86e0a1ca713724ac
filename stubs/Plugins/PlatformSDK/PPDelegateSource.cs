// Stand-in of the platform SDK's C# callback base (PPDelegateSource): the MonoBehaviour that receives the
// Java side's UnitySendMessage answers by method name; the game's PPDelegate overrides each callback.
using UnityEngine;

public class PPDelegateSource : MonoBehaviour
{
	public virtual void didAutoLogIn(string msg) { }
	public virtual void failedToAutoLogIn(string msg) { }
	public virtual void didLogIn(string msg) { }
	public virtual void failedToLogIn(string msg) { }
	public virtual void didLogOut(string msg) { }
	public virtual void didClosePmangPlusView(string msg) { }
	public virtual void didRetrieveMyProfile(string msg) { }
	public virtual void failedToRetrieveMyProfile(string msg) { }
	public virtual void didUpdateMyScore(string msg) { }
	public virtual void failedToUpdateMyScore(string msg) { }
	public virtual void didRetrieveAchievementInfos(string msg) { }
	public virtual void failedToRetrieveAchievementInfos(string msg) { }
	public virtual void didUpdateMyAchievement(string msg) { }
	public virtual void failedToUpdateMyAchievement(string msg) { }
	public virtual void didSaveValueToStorage(string msg) { }
	public virtual void failedToSaveValueToStorage(string msg) { }
	public virtual void didGetValueFromStorage(string msg) { }
	public virtual void failedToGetValueFromStorage(string msg) { }
	public virtual void didRegisterProductOfTstore(string msg) { }
	public virtual void failedToRegisterProductOfTstore(string msg) { }
	public virtual void didRegisterGameCurrencyProductOfTstore(string msg) { }
	public virtual void failedToRegisterGameCurrencyProductOfTstore(string msg) { }
	public virtual void didOpenPurchaseProduct(string msg) { }
	public virtual void didOpenPurchaseGameCurrencyProduct(string msg) { }
	public virtual void failedToOpenPurchaseProduct(string msg) { }
	public virtual void failedToOpenPurchaseGameCurrencyProduct(string msg) { }
	public virtual void didFirstPurchaseOfNonconsumable(string msg) { }
	public virtual void failedToFirstPurchaseOfNonconsumable(string msg) { }
	public virtual void didGetTransaction(string msg) { }
	public virtual void failedToGetTransaction(string msg) { }
	public virtual void didListProducts(string msg) { }
	public virtual void failedToListProducts(string msg) { }
	public virtual void didListGameCurrencyProducts(string msg) { }
	public virtual void failedToListGameCurrencyProducts(string msg) { }
	public virtual void didListAccounts(string msg) { }
	public virtual void failedToListAccounts(string msg) { }
	public virtual void didGetQuest(string msg) { }
	public virtual void failedToGetQuest(string msg) { }
	public virtual void didListQuestgroups(string msg) { }
	public virtual void failedToListQuestgroups(string msg) { }
	public virtual void didListQuests(string msg) { }
	public virtual void failedToListQuests(string msg) { }
	public virtual void didCompleteQuest(string msg) { }
	public virtual void failedToCompleteQuest(string msg) { }
	public virtual void didCompleteQuests(string msg) { }
	public virtual void failedToCompleteQuests(string msg) { }
	public virtual void didPostMessage(string msg) { }
	public virtual void failedToPostMessage(string msg) { }
	public virtual void didListPromotionBanners(string msg) { }
	public virtual void failedToListPromotionBanners(string msg) { }
	public virtual void didClosePromotionBanner(string msg) { }
}
