// Stand-in for the in-app store (the Unity IAP Purchaser script). No store is reached here: every
// purchase answers unpaid, says that it failed and grants nothing. ProcessPurchase is what the store
// calls back for a paid purchase; only a test's own call makes it pay.
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static Purchaser Instance;

    /// <summary>Cash of the shop's packs, products 4 to 8.</summary>
    public int[] cashPacks = { 1000, 5000, 10000, 25000, 50000 };

    void Awake()
    {
        Instance = this;
    }

    public void BuyProductID(int productIndex)
    {
        print("store: purchase of " + AdsManager.Instance.productIds[productIndex].id + " failed, not paid");
    }

    /// <summary>Grants a paid product through the game's own code.</summary>
    public void ProcessPurchase(int productIndex)
    {
        print("store: " + AdsManager.Instance.productIds[productIndex].id + " paid");
        if (productIndex == 1 || productIndex == 3 || productIndex == 9)
        {
            StaticVariableClass.UnlockAllCars();
            PlayerPrefs.SetString(StaticVariableClass.AllCarsUnlocked, "true");
        }
        if (productIndex == 2 || productIndex == 3 || productIndex == 9)
        {
            StaticVariableClass.UnlockAllLevels();
            PlayerPrefs.SetString(StaticVariableClass.AllLevelsUnlocked, "true");
        }
        if (productIndex >= 4 && productIndex < 4 + cashPacks.Length)
        {
            StaticVariableClass.AddCash(cashPacks[productIndex - 4], true);
        }
    }
}
