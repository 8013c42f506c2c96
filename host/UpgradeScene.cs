// The Unity player's part: the Upgrade scene (car selection, free cash, shop and the discount
// offer), as its scene file would hold it.
using UnityEngine;
using UnityEngine.UI;

namespace PlayerHost
{
    /// <summary>
    /// Wires one UpgradeManager and one DiscountPopup to objects made through Kit, filling in the
    /// fields and button callbacks that the two scripts read.
    /// </summary>
    public static class UpgradeScene
    {
        /// <summary>
        /// Its length is passed to Kit.Objs as the number of vehicle objects, and the same array
        /// becomes carNameText, so each name matches the entry of AllVehicles at the same index.
        /// </summary>
        static readonly string[] CarNames =
        {
            "CITY HATCH", "SPORT COUPE", "FAMILY SEDAN", "PICKUP", "ROADSTER", "MINIVAN",
            "OFF ROADER", "MUSCLE CAR", "LIMOUSINE", "RALLY CAR", "SUPERCAR"
        };

        public static void Build()
        {
            UpgradeManager upgrade = Kit.Obj("UpgradeManager").AddComponent<UpgradeManager>();
            DiscountPopup discount = Kit.Obj("DiscountPopup").AddComponent<DiscountPopup>();

            GameObject showroom = Kit.Obj("showroom");
            upgrade.AllVehicles = Kit.Objs("AllVehicles", CarNames.Length, showroom);
            upgrade.carNameText = CarNames;
            // GetCarCost and GetCarVideoCount are indexed in step with CarNames and must keep its
            // eleven entries. For example, index 2 (FAMILY SEDAN) has a cost of 1000 and a video
            // count of 2, while indexes 0 and 1 hold 0 in both arrays.
            upgrade.GetCarCost = new[] { 0, 0, 1000, 2000, 3000, 4000, 5000, 6000, 7500, 9000, 10000 };
            upgrade.GetCarVideoCount = new[] { 0, 0, 2, 2, 3, 3, 4, 4, 5, 5, 6 };

            GameObject canvas = Kit.Obj("UpgradeCanvas");
            canvas.AddComponent<Canvas>();
            upgrade.carName = Kit.Label("carName", canvas);
            upgrade.speed = Kit.Slider("speed", canvas, 1);
            upgrade.acceleration = Kit.Slider("acceleration", canvas, 1);
            upgrade.handle = Kit.Slider("handle", canvas, 1);
            upgrade.brake = Kit.Slider("brake", canvas, 1);
            upgrade.totalCash = Kit.Label("totalCash", canvas);

            // The chained assignment stores the button row in UpgradePageAllBtns and also makes it
            // the parent of every button created below.
            GameObject buttons = upgrade.UpgradePageAllBtns = Kit.Obj("UpgradePageAllBtns", canvas);
            // Arrows holds the Button components, with left at index 0 and right at index 1,
            // whereas the other button fields keep what Kit.Button itself returns.
            upgrade.Arrows = new[]
            {
                Kit.Button("Upgrade_Left_Button_Click", buttons, () => upgrade.Upgrade_Left_Button_Click()).GetComponent<Button>(),
                Kit.Button("Upgrade_Right_Button_Click", buttons, () => upgrade.Upgrade_Right_Button_Click()).GetComponent<Button>()
            };
            upgrade.buy_Button = Kit.Button("Upgrade_Buy_Click", buttons, () => upgrade.Upgrade_Buy_Click());
            // The cost label is parented to the buy button, and the video-count label is parented
            // to the video button, rather than to the row.
            upgrade.currentCarCost = Kit.Label("currentCarCost", upgrade.buy_Button);
            upgrade.video_Button = Kit.Button("Upgrade_VideoBtn_Click", buttons, () => upgrade.Upgrade_VideoBtn_Click());
            upgrade.currentCarVideoCount = Kit.Label("currentCarVideoCount", upgrade.video_Button);
            upgrade.share_Button = Kit.Button("Upgrade_Share_Click", buttons, () => upgrade.Upgrade_Share_Click());
            upgrade.start_Button = Kit.Button("Upgrade_Start_Click", buttons, () => upgrade.Upgrade_Start_Click());
            upgrade.unlockAllCarsBtn = Kit.Button("Upgrade_UnlockAllCars_Click", buttons, () => upgrade.Upgrade_UnlockAllCars_Click());
            Kit.Button("Upgrade_Home_Click", buttons, () => upgrade.Upgrade_Home_Click());
            Kit.Button("UpgradeShopClick", buttons, () => upgrade.UpgradeShopClick());
            Kit.Button("Upgrade_FreeCashClick", buttons, () => upgrade.Upgrade_FreeCashClick());

            upgrade.freeCashPage = Kit.Page("freeCashPage", canvas, false);
            upgrade.freeCashButtons = new GameObject[4];
            for (int i = 0; i < upgrade.freeCashButtons.Length; i++)
            {
                // A fresh copy is needed on each pass because all the lambdas share the for loop's
                // variable. If they captured i directly, every free cash button would pass 4 once
                // the loop ended, instead of 0 to 3.
                int page = i;
                upgrade.freeCashButtons[i] = Kit.Button("Upgrade_FreeCash_Buttons_Click " + i, upgrade.freeCashPage, () => upgrade.Upgrade_FreeCash_Buttons_Click(page));
            }
            Kit.Button("Upgrade_FreeCash_Close_Click", upgrade.freeCashPage, () => upgrade.Upgrade_FreeCash_Close_Click());

            // Kit.Shop fills shopTotalCash through its out parameter, and the shop's game object
            // becomes shopPage.
            upgrade.shopPage = Kit.Shop(canvas, out upgrade.shopTotalCash).gameObject;

            discount.discountPopup = Kit.Page("discountPopup", canvas, false);
            discount.descriptionText = Kit.Label("descriptionText", discount.discountPopup);
            discount.oldCost = Kit.Label("oldCost", discount.discountPopup);
            discount.newCost = Kit.Label("newCost", discount.discountPopup);
            Kit.Button("DicountBuyClick", discount.discountPopup, () => discount.DicountBuyClick());
            Kit.Button("DicountBackClick", discount.discountPopup, () => discount.DicountBackClick());

            upgrade.loadingPage = Kit.Loading("loadingPage", canvas);
        }
    }
}
