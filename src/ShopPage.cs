/*
 * Drives the shop screen: on enable it copies the saved cash total into whichever upgrade or menu
 * shop label exists and fills each pack's price label, ShopAnim plays a staggered entrance, and
 * the click handlers hand off to the ads and purchase singletons. Back hides the page and
 * refreshes the menu cash total.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPage : MonoBehaviour {

	/// <summary>
	/// Needs at least 11 entries, since ShopAnim indexes 0 through 10.
	/// </summary>
	public GameObject[] AllUI_Btns;
	public Text[] packsCostText;
	/// <summary>
	/// Assigned in Start, so it stays null until this page's first frame, after the first OnEnable
	/// has already run.
	/// </summary>
	public static ShopPage _instance;

	private void OnEnable ()
	{
		if (UpgradeManager._instance)
		{
			UpgradeManager._instance.shopTotalCash.text = "" + StaticVariableClass.GetTotalCash();
		}
		if (MenuManager._instance)
		{
			MenuManager._instance.shopTotalCash.text = "" + StaticVariableClass.GetTotalCash();
		}
		GetCosts();
	}
	// Use this for initialization
	void Start ()
	{
		_instance = this;
	}

	public void ShopAnim()
    {
		// Entries 1 to 7 grow from zero scale 0.1 s apart (delays 0.2 to 0.8), while entries 0, 8,
		// 9 and 10 slide in from off screen, the last three together at 0.9 s.
		iTween.MoveFrom (AllUI_Btns [0], iTween.Hash ("x", -1280, "time", 0.2, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (AllUI_Btns [1], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2, "delay", 0.2, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (AllUI_Btns [2], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2, "delay", 0.3, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (AllUI_Btns [3], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2, "delay", 0.4, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (AllUI_Btns [4], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2, "delay", 0.5, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (AllUI_Btns [5], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2, "delay", 0.6, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (AllUI_Btns [6], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2, "delay", 0.7, "easetype", iTween.EaseType.linear));
		iTween.ScaleFrom (AllUI_Btns [7], iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.2, "delay", 0.8, "easetype", iTween.EaseType.linear));
		iTween.MoveFrom (AllUI_Btns [8], iTween.Hash ("x", -1280, "time", 0.3, "delay", 0.9, "easetype", iTween.EaseType.linear));
		iTween.MoveFrom (AllUI_Btns [9], iTween.Hash ("y", -100, "time", 0.3, "delay", 0.9, "easetype", iTween.EaseType.linear));
		iTween.MoveFrom (AllUI_Btns [10], iTween.Hash ("x", 1500, "time", 0.3, "delay", 0.9, "easetype", iTween.EaseType.linear));
	}

	public void GetCosts(){
		if (AdsManager.Instance)
		{
			for (int i = 0; i < packsCostText.Length; i++)
			{
				// Pack i reads its price text from PlayerPrefs under product id 4+i (pack 0 uses
				// productIds[4]) and shows BUY when nothing is stored; productIds must hold at
				// least 4 + packsCostText.Length entries.
				packsCostText[i].text = PlayerPrefs.GetString(AdsManager.Instance.productIds[4+i].id, "BUY");
			}
		}
	}
	
	public void Shop_WatchVideo_Click ()
	{
		AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
	}

	public void ShopBuClick(int productNum)
	{
		Purchaser.Instance.BuyProductID(productNum);
	}

	public void Shop_MoreGames_Click ()
	{
		AdsManager.Instance.ShowMoreGames();
	}

	public void Shop_Back_Click ()
	{
		if (UpgradeManager._instance)
		{
			// Hides by scaling to zero; the object stays active.
			UpgradeManager._instance.shopPage.transform.localScale = Vector3.zero;
		}
		if (MenuManager._instance)
		{
			MenuManager._instance.shopPage.transform.localScale = Vector3.zero;
			MenuManager._instance.totalCash.text = "" + StaticVariableClass.GetTotalCash ();
			MenuManager._instance.CheckRatedGame ();
		}
	}
}
