/*
 * Mode menu: Mode1 and Mode2 set GameManager.isCarmode and load scene 3 or 5 asynchronously, while
 * Update mirrors the progress in FillBar and the Loading panel shows. The car mode button stays as
 * set up in the scene until Preferences.IsCarModeOn marks the mode unlocked, either already at
 * Start or after the Purchaser product at index 5 raises onPurchasedComplete.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ConsoliDLL.NET;

public class ModeSelection : MonoBehaviour {
    public Button CarMode;
   
    public GameObject UnlockAllBtn;
    public GameObject Loading;
    public GameObject NoAddDilog;
    public Image FillBar;
    private AsyncOperation async;
    // Use this for initialization
    void Start () {
        FillBar.fillAmount = 0;
		CustomAnalytics.logDesignEvent("Mode Selection");

		// Start requires exactly 1 and also enables the button, while OnEnable accepts any value
		// of 1 or more and only hides the unlock button.
		if (Preferences.Instance.IsCarModeOn == 1) {
			UnlockAllBtn.SetActive (false);
			CarMode.interactable = true;
		}
        if (Preferences.Instance.RemoveAds == 0)
        {
            AdsUtility.showAd(false);
        }
    }

    // Update is called once per frame
    void Update () {

        if (async != null)
        {
            // Progress of 0.9 or more is shown as a full bar.
            FillBar.fillAmount = async.progress;
            if (async.progress >= 0.9f)
                FillBar.fillAmount = 1;
        }
    }

    public void Mode1()
    {
		CustomAnalytics.logDesignEvent("StoryModeSelection");
		GameManager.Instance.isCarmode = false;
        StartCoroutine(LevelStart(3));
    }
   public void Mode2()
    {
		CustomAnalytics.logDesignEvent("ChallengeModeSelection");
		GameManager.Instance.isCarmode = true;
        StartCoroutine(LevelStart(5));
    }

    IEnumerator LevelStart(int sceneNo)
    {
        async = Application.LoadLevelAsync(sceneNo);
        // The panel is shown only after the load has begun.
        Loading.SetActive(true);
        yield return async;
    }

    public void Back()
    {
        CustomAnalytics.logDesignEvent("ModeSelectiontoMainMenu");
        Loading.SetActive(true);
        // Loads scene 1 synchronously, after showing Loading.
        Application.LoadLevel(1);
    }

    void OnEnable()
    {
        if (Preferences.Instance.IsCarModeOn >= 1)
        {
            UnlockAllBtn.SetActive(false);
        }
        Purchaser.onPurchasedComplete += BuyAllModeComplete;
    }


    void OnDisable()
    {
        Purchaser.onPurchasedComplete -= BuyAllModeComplete;
    }

    public void BuyAllMode()
    {
        // The purchase result arrives later through BuyAllModeComplete; the check below applies
        // only if the flag was already saved.
        Purchaser.Instance.BuyInapp(5);

		if (Preferences.Instance.IsCarModeOn >= 1)
		{
			UnlockAllBtn.SetActive(false);
			CarMode.interactable = true;
		}            
    }
    void BuyAllModeComplete()
    {

        // Purchaser's index 5 branch has already set the flag before it raises the event; this
        // handler also runs for other products that raise the same event.
        Preferences.Instance.IsCarModeOn = 1;
        UnlockAllBtn.SetActive(false);
        CarMode.interactable = true;
    }
}
