/*
 * Tracks whether the player car's trigger overlaps the four markers of a parking slot, takes
 * damage from enemy hits on a health slider, and collects coins. The four static Hit flags are
 * shared with checkReverseParking, which sets the front pair during reverse parking. When all four
 * flags are set, CheckParkedCorrectly turns the slot and the status images green and shows a small
 * arrow, and any exit that leaves a flag unset turns them back.
 */
using UnityEngine;
using UnityEngine.UI;

public class checkParking : MonoBehaviour
{
    /// <summary>
    /// Because these are static, one set of flags is shared by every instance and by
    /// checkReverseParking.
    /// </summary>
    public static bool Hit_B2;
    public static bool Hit_B1;
    public static bool Hit_F1;
    public static bool Hit_F2;

    public static GameObject parkingSlotImage;
    public static int hitCount;
    private GameObject currentEnemy, currentCoin;
    // Start is called before the first frame update
    void Start()
    {
        // Material index 1 is the not-parked look and index 0 the parked look; if no slot is
        // tagged, this step is skipped.
        parkingSlotImage = GameObject.FindGameObjectWithTag("ParkSlot");

        if(parkingSlotImage != null)
        {
            parkingSlotImage.GetComponent<Renderer>().material = GameManager._instance.parkMaterials[1];
        }
        
        // Health starts full, with the slider at 1 and no hits counted.
        hitCount = 0;
        UI_Manager._instance.gamePlay_Btns[2].GetComponent<Slider>().value = 1;
    }

    public void OnTriggerStay(Collider other)
    {
        // The front markers count here only in forward parking; in reverse parking
        // checkReverseParking reports them instead.
        if (ParkMode._instance && !ParkMode._instance.isReverseParking)
        {
            if (other.gameObject.name == "Park_F1")
            {
                Hit_F1 = true;
            }
            if (other.gameObject.name == "Park_F2")
            {
                Hit_F2 = true;
            }
        }

        if (other.gameObject.name == "Park_B1")
        {
            Hit_B1 = true;
        }
        if (other.gameObject.name == "Park_B2")
        {
            Hit_B2 = true;
        }
        // The check runs on every stay call, so the parked state appears as soon as the fourth
        // marker is touched.
        CheckParkedCorrectly();
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            currentEnemy = other.gameObject;
            // Each enemy entry removes a quarter of the slider: 1 hit leaves 0.75, 2 hits 0.5, 3
            // hits 0.25, and 4 hits 0 plus the fail flow. A fifth hit matches no branch and
            // changes nothing.
            hitCount++;
            if (hitCount == 1)
            {
                UI_Manager._instance.gamePlay_Btns[2].GetComponent<Slider>().value = 0.75f;

            }
            else if (hitCount == 2)
            {
                UI_Manager._instance.gamePlay_Btns[2].GetComponent<Slider>().value = 0.5f;
            }
            else if (hitCount == 3)
            {
                UI_Manager._instance.gamePlay_Btns[2].GetComponent<Slider>().value = 0.25f;
            }
            else if (hitCount == 4)
            {
                UI_Manager._instance.gamePlay_Btns[2].GetComponent<Slider>().value = 0;
                // The first failure offers the revive page, and once a revive has been shown the
                // plain fail page appears instead.
                if (!UI_Manager._instance.showedReviveAlready)
                {
                    UI_Manager._instance.ShowPreLevelFailPage();
                }
                else
                {
                    UI_Manager._instance.ShowLevelFailPage();
                }
            }

        }

        if (other.gameObject.tag == "Coin")
        {
            currentCoin = other.gameObject;
            StaticVariableClass.CurrentLevelCoinsCollected++;
            UI_Manager._instance.coinsTextGameplay.text = "" + StaticVariableClass.CurrentLevelCoinsCollected;
            UI_Manager._instance.coinPickSound.Play();
            CoinAnim();
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Park_F1")
        {
            Hit_F1 = false;
        }
        if (other.gameObject.name == "Park_F2")
        {
            Hit_F2 = false;
        }

        if (other.gameObject.name == "Park_B1")
        {
            Hit_B1 = false;
        }
        if (other.gameObject.name == "Park_B2")
        {
            Hit_B2 = false;
        }
        // Any one marker leaving clears the parked look. The image turned yellow is the one for
        // the slot in progress: the second image after park 1 is done, otherwise the first.
        if((!Hit_F1) || (!Hit_F2) || (!Hit_B1) || (!Hit_B2))
        {
            parkingSlotImage.GetComponent<Renderer>().material = GameManager._instance.parkMaterials[1];
            UI_Manager._instance.parkingSmallArrow.SetActive(false);

            if(StaticVariableClass.park1Completed)
            {
                GameManager._instance.parkImages[1].transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 0.92f, 0.016f);
            }
            else
            {
                GameManager._instance.parkImages[0].transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 0.92f, 0.016f);
            }
            
        }
    }
    public static void CarParked()
    {
        // This only ever sets carParked to true and never clears it.
        if (Hit_F1 && Hit_F2 && Hit_B1 && Hit_B2)
        {
            StaticVariableClass.carParked = true;
        }
    }

    public static void CheckParkedCorrectly()
    {
        if (Hit_F1 && Hit_F2 && Hit_B1 && Hit_B2)
        {
            parkingSlotImage.GetComponent<Renderer>().material = GameManager._instance.parkMaterials[0];
            UI_Manager._instance.parkingSmallArrow.SetActive(true);
            // After park 1 both images turn green; otherwise only the first one does.
            if(StaticVariableClass.park1Completed)
            {
                GameManager._instance.parkImages[0].transform.GetChild(0).GetComponent<Image>().color = new Color(0f, 1, 0f);
                GameManager._instance.parkImages[1].transform.GetChild(0).GetComponent<Image>().color = new Color(0f, 1, 0f);
            }
            else
            {
                GameManager._instance.parkImages[0].transform.GetChild(0).GetComponent<Image>().color = new Color(0f, 1, 0f);
            }
        }
    }

    public void CoinAnim()
    {
        // Raises the coin 2 units over 0.2 s, then destroys it. The tween hands that coin to
        // OnTweenComplete, so a second coin picked up mid-tween does not take its place.
        iTween.MoveTo(currentCoin, iTween.Hash("y", currentCoin.transform.localPosition.y + 2f , "time", 0.2 
        ,"easetype", iTween.EaseType.linear, "OnComplete", "OnTweenComplete", "OnCompleteTarget", this.gameObject, "OnCompleteParams", currentCoin));
    }

    public void OnTweenComplete(GameObject coin)
    {
        Destroy(coin);
    }
}
