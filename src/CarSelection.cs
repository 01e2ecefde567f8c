/*
 * Runs the vehicle pick screen. LeftFun and RightFun step through a ring of vehicles, keeping the
 * 0-based activeObjectIdx and the static 1-based CharacterNumber in step. SetLock then reads the
 * PlayerPrefs key "vehicles"+CharacterNumber to show either a price with a buy button or the play
 * button. Update eases the main camera toward the selected vehicle and fills the loading bar once
 * SelectVehicle has started the async scene load. Coins come from Preferences, rewarded videos and
 * BuyButton, and the unlock-all purchase goes through Purchaser and comes back through its static
 * onPurchasedComplete event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using Stores;
using ConsoliDLL.NET;
using Firebase.Analytics;

public class CarSelection : MonoBehaviour ,RewardedVideoListenrer 
{
    /// <summary>
    /// Vehicles in selection order. activeObjectIdx indexes this array, and its length sets how
    /// many "vehicles"+i keys the dialogue and unlock-all loops touch.
    /// </summary>
    public GameObject[] Characters;
    public GameObject[] specs;
    /// <summary>
    /// Price per vehicle, read as prices[CharacterNumber - 1], so vehicle 3 costs prices[2].
    /// </summary>
    public int[] prices;
    public GameObject lockImage;
    public GameObject buyButton;
    public GameObject EnoughCash;
    public Text totalEarning;
    public Text price;
    public int activeObjectIdx;
    /// <summary>
    /// Static, so it outlives this component between scenes; Start resets it to 1, and
    /// SelectVehicle copies it into GameManager.
    /// </summary>
    public static int CharacterNumber = 1;
    public Vector3 cameraOffset;
    public GameObject leftButton;
    public GameObject RightButton;
    public GameObject PlayBtn;
    public GameObject loading;
    private AsyncOperation async;
    public Image FillBar;
    public GameObject Reward;
   
    public GameObject UnlockAllDialogue;
    public GameObject UnlockButton;
    public GameObject videoNotAvailable;
    // Update is called once per frame, here we lerping the camra and character selection state
    void Update()
    {
        if (async != null)
        {
            // A progress of 0.45 fills half the bar; from 0.9 on, Unity has finished loading and
            // only activation remains, so the bar is shown full.
            if (async.progress >= 0.9f)
            FillBar.fillAmount = 1;
            else
            FillBar.fillAmount = async.progress;
        }
        // Each frame the camera covers a fraction Time.deltaTime * 5 of the gap to a point 15
        // units behind the vehicle along the camera's own forward axis, plus cameraOffset; at 60
        // fps that is about 8% per frame, so the move slows near the target.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, Characters[activeObjectIdx].transform.position + -Camera.main.transform.forward * 15f + cameraOffset, Time.deltaTime * 5f);
        Camera.main.transform.rotation = Characters[activeObjectIdx].transform.rotation;
    }
    void OnEnable()
    {
        // Added here and removed in OnDisable because the event is static and would otherwise keep
        // calling into this component after it is disabled.
        Purchaser.onPurchasedComplete += BuyAllCarsComplete;
        SetUnlockAllDialogue();
    }
    void OnDisable()
    {
        Purchaser.onPurchasedComplete -= BuyAllCarsComplete;
    }


    /// <summary>
    /// Listener method for the rewarded video started in ShowrewardedVideo; it grants 500 coins and
    /// refreshes the label itself, since SetLock is not run.
    /// </summary>
    public void RewardedVideoComplete()
    {
        Preferences.Instance.Coins += 500;
        totalEarning.text = Preferences.Instance.Coins + "$";
    }
    public void ShowrewardedVideo()
    {
        AdsUtility.showRewardedVideo(this);
    }
    void SetUnlockAllDialogue()
    {
        int unlock = 0;
        // The loop stops at the first vehicle whose key is 0, so afterwards unlock is 0 when any
        // vehicle is locked or when Characters is empty; otherwise it holds the last key's value.
        for (int i = 1; i <= Characters.Length; i++)
        {
            unlock = PlayerPrefs.GetInt("vehicles" + i, 0);
            if (unlock == 0)
                break;
        }
        if (unlock == 0 && GameManager.Instance.isDialogue == false)
        {
            UnlockAllDialogue.SetActive(true);
        }
        // Owning the unlock-all product overrides the check above and hides both the button and
        // the dialogue.
        if (PlayerPrefs.GetInt("UnlockAllVehicles", 0) == 1)
        {
            UnlockButton.SetActive(false);
            UnlockAllDialogue.SetActive(false);
        }
    }
    // here i start with universal function SetLock
    void Start()
    {
        // Resets the static selection so that SetLock starts on vehicle 1.
        CharacterNumber = 1;
        SetLock();
        FillBar.fillAmount = 0;
        if (Preferences.Instance.RemoveAds == 0)
        {
            AdsUtility.showAd(false);
        }
		CustomAnalytics.logDesignEvent("CarSelection");
    }

    // This is for set the lock state if the car is locked or not and change button according to the lock state
    void SetLock()
    {

        // A missing key reads as 0, so a vehicle that was never bought falls into the locked
        // branch; values other than 0 and 1 match neither branch and leave the buttons as they
        // were.
        if (PlayerPrefs.GetInt("vehicles" + CharacterNumber) == 1)
        {
            lockImage.SetActive(false);
            buyButton.SetActive(false);
            PlayBtn.SetActive(true);
            price.text = "Owned";
            Debug.Log("unlocked  cars ----------->>>>>>>>>>>>>>>>>>>>> ");
        }
        else if (PlayerPrefs.GetInt("vehicles" + CharacterNumber) == 0)
        {
            price.text = prices[CharacterNumber - 1] + "$";
            lockImage.SetActive(true);
            buyButton.SetActive(true);
            PlayBtn.SetActive(false);
            Debug.Log("Locked cars ----------->>>>>>>>>>>>>>>>>>>>> ");
        }

        totalEarning.text = Preferences.Instance.Coins + "$";

    }

    // show the specs of the one chosen
    void SetSpecs()
    {
        for (int i = 0; i < Characters.Length; i++)
        {
            specs[i].SetActive(false);
        }
        specs[CharacterNumber - 1].SetActive(true);
    }

    // load the level acitivity
    public void BackButton()
    {
        SceneManager.LoadScene(1);
		CustomAnalytics.logDesignEvent("CarSelectionToMainMenu");
    }

    // here i buy our game character 
    public void BuyButton()
    {
        // Needs enough coins and a vehicle not yet owned. With 1200 coins and a price of 1000, 200
        // coins remain, the key is set to 1 and SetLock switches to Owned. Any other case, an
        // owned vehicle included, shows the not-enough-cash panel.
        if (Preferences.Instance.Coins >= prices[CharacterNumber - 1] && PlayerPrefs.GetInt("vehicles" + CharacterNumber) == 0)
        {
            buyButton.SetActive(false);
            Preferences.Instance.Coins -= prices[CharacterNumber - 1];
            PlayerPrefs.SetInt("vehicles" + CharacterNumber, 1);
            SetLock();

        }
        else
        {
            EnoughCash.SetActive(true);
            Debug.Log("yOU DON HAVE ENOUGH  CASH");
        }
    }

    public void SelectVehicle()
    {
        // Only an owned vehicle starts loading, but the lines after the if run either way, so
        // GameManager gets the number and the session flag even for a locked vehicle.
        if (PlayerPrefs.GetInt("vehicles" + CharacterNumber) == 1)
        {
            loading.SetActive(true);
            StartCoroutine(LevelStart());
        }
        else
        {
            Debug.Log("Please buy the Bus first");
        }

        Debug.Log("Character no: " + CharacterNumber);
        GameManager.Instance.currentCar = CharacterNumber;
        GameManager.Instance.SessionStatus = 1;           // flag for game session start counting
        Debug.Log("Current car level ------------------>>>>>>>>>>>>>>>>>>>>>>>>>>> " + GameManager.Instance.currentCar);
		CustomAnalytics.logDesignEvent("CarSelectionPlayBtn");
    }
    IEnumerator LevelStart()
    {
        // Kept in async so that Update can drive FillBar from its progress.
        async = Application.LoadLevelAsync(4);
        yield return async;
    }

    // Select character from left
    public void LeftFun()
    {
        // Wraps from index 0 to the last vehicle.
        activeObjectIdx--;
        if (activeObjectIdx == -1)
        {
            activeObjectIdx = Characters.Length - 1;
        }
        CharacterNumber = activeObjectIdx + 1;    //this is for selcting by the index rather it is easier to deal
        SetLock();
    }
    public void RightFun()
    {

        activeObjectIdx++;
        // Wraps from the last vehicle back to 0; with 4 vehicles, index 3 becomes 0 and
        // CharacterNumber becomes 1.
        if (activeObjectIdx == Characters.Length)
            activeObjectIdx = 0;
        CharacterNumber = activeObjectIdx + 1; //this is for selcting by the index rather it is easier to deal
        SetLock();
    }





    //---------------------------------------------Unlock all Game Cars purchasing inapp -------------------->>>>>>>>>>>>>
    public void BuyAllCars()
    {
        // Starts the purchase of product index 7, whose result arrives later through
        // ProcessPurchase. The check below only hides the buttons if the flag was already saved by
        // an earlier purchase.
        Purchaser.Instance.BuyInapp(7);
        if (PlayerPrefs.GetInt("UnlockAllVehicles", 0) == 1)
        {
            UnlockButton.SetActive(false);
            UnlockAllDialogue.SetActive(false);
        }
    }
    void BuyAllCarsComplete()
    {
        // Runs on every onPurchasedComplete raise, marks each vehicle owned and refreshes the
        // current one.
        for (int i = 1; i <= Characters.Length; i++)
        {
            PlayerPrefs.SetInt("vehicles" + i, 1);
        }
        SetLock();
        UnlockButton.SetActive(false);
    }
}
