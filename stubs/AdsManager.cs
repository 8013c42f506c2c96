// Stand-in for the ad service's manager (interstitials, rewarded videos, toasts, rating, more games,
// promo, share and the store's product ids). No ad network is reached: each call prints one line for
// what the real service would show, and a rewarded video ends at once, watched, paying through the
// game's own handlers.
using System;
using UnityEngine;

public enum ReachedPage { Menu, InGame, LevelComplete, LevelFail }

public enum RewardType { Coins, WatchToResume, Unlock, DoubleReward }

public class AdsManager : MonoBehaviour
{
    [Serializable]
    public class ProductId
    {
        public string id;
        public ProductId(string id) { this.id = id; }
    }

    public static AdsManager Instance;

    /// <summary>1 all cars, 2 all levels, 3 both, 4 to 8 the shop's cash packs, 9 the discounted offer of 3.</summary>
    public ProductId[] productIds =
    {
        new ProductId("com.samplestudio.remove_ads"), new ProductId("com.samplestudio.unlock_all_cars"),
        new ProductId("com.samplestudio.unlock_all_levels"), new ProductId("com.samplestudio.unlock_everything"),
        new ProductId("com.samplestudio.cash_pack_1"), new ProductId("com.samplestudio.cash_pack_2"),
        new ProductId("com.samplestudio.cash_pack_3"), new ProductId("com.samplestudio.cash_pack_4"),
        new ProductId("com.samplestudio.cash_pack_5"), new ProductId("com.samplestudio.unlock_everything_offer")
    };
    public bool isDiscountOn = true;
    public string discountDescription = "Unlock all cars and all levels at half price!";
    public float levelCompleteAdDelay = 1f;
    public float levelFailAdDelay = 1f;
    public int videoRewardCash = 500;
    public string storePageUrl = "https://play.google.com/store/apps/details?id=com.samplestudio.parking";
    public string moreGamesUrl = "https://play.google.com/store/apps/developer?id=samplestudio";

    void Awake()
    {
        Instance = this;
    }

    /// <summary>True once RateGame has run, on this start or an earlier one.</summary>
    public bool IsRated
    {
        get { return PlayerPrefs.GetString("GameRated") == "true"; }
    }

    public void SetStatus(ReachedPage page, int level)
    {
        print("ads: interstitial at " + page + " (level " + level + ")");
    }

    public void SetStatusWithDelay(ReachedPage page, float delay, int level)
    {
        print("ads: interstitial at " + page + " in " + delay + " s (level " + level + ")");
    }

    public void ShowToast(string message)
    {
        print("toast: " + message);
    }

    public void ShowRewardedVideo(RewardType rewardType)
    {
        print("ads: rewarded video for " + rewardType + " watched");
        switch (rewardType)
        {
            case RewardType.Unlock:
                UpgradeManager._instance.VideoSuccess();
                break;
            case RewardType.WatchToResume:
                UI_Manager._instance.ResumeGame();
                break;
            case RewardType.DoubleReward:
                UI_Manager._instance.DoubleRewardSuccess();
                break;
            case RewardType.Coins:
                StaticVariableClass.AddCash(videoRewardCash, true);
                if (MenuManager._instance) MenuManager._instance.UpdateAllCashText();
                if (UpgradeManager._instance) UpgradeManager._instance.UpdateAllCashTexts();
                break;
        }
    }

    public void ShowMoreGames()
    {
        Application.OpenURL(moreGamesUrl);
    }

    public void RateGame()
    {
        Application.OpenURL(storePageUrl);
        PlayerPrefs.SetString("GameRated", "true");
    }

    public void ShowPromoPopup()
    {
        print("ads: promo code popup");
    }

    public void ShowRateDialog(int level)
    {
        print("ads: rate dialog (level " + level + ")");
    }

    public void ShowShareDialog(int level)
    {
        print("ads: share dialog (level " + level + ")");
    }
}
