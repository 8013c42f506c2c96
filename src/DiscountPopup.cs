/*
 * Shows a discount offer on the upgrade page one second after the page starts. It appears on every
 * third visit (counter values 3, 6, 9 and so on), but only while the ads manager has a discount
 * turned on and either the all-cars or the all-levels unlock is stored as "false". The offer hides
 * the upgrade buttons until Back restores them, and Buy purchases product index 9.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiscountPopup : MonoBehaviour
{

    public Text oldCost,newCost, descriptionText;
    public GameObject discountPopup;

    public static DiscountPopup _instance;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("ShowDiscountPopup", 1f);
        StaticVariableClass.upgradePageVisitCount++;

        _instance = this;
    }

    void ShowDiscountPopup()
    {
        if (AdsManager.Instance.isDiscountOn)
        {
            if (PlayerPrefs.GetString("AllCarsUnlocked") == "false" || PlayerPrefs.GetString("AllLevelsUnlocked") == "false")
            {
                if (StaticVariableClass.upgradePageVisitCount % 3 == 0)
                {
                    descriptionText.text = AdsManager.Instance.discountDescription;
                    // The prices are the store strings saved under product ids 3 (old price) and 9
                    // (new price), falling back to "BUY".
                    oldCost.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[3].id, "BUY");
                    newCost.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[9].id, "BUY");
                    discountPopup.transform.localScale = Vector3.one;
                    UpgradeManager._instance.UpgradePageAllBtns.transform.localScale = Vector3.zero;
                }
            }
        }
    }

    public void DicountBuyClick()
    {
        Purchaser.Instance.BuyProductID(9);
    }

    public void DicountBackClick()
    {
        discountPopup.transform.localScale =Vector3.zero;
        UpgradeManager._instance.UpgradePageAllBtns.transform.localScale = Vector3.one;
    }
}
