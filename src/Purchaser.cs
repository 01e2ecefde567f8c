using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using Stores;
using ConsoliDLL.NET;

/// <summary>
/// One store product. Its position in Purchaser.inapps decides what ProcessPurchase grants, so
/// reordering entries changes the rewards.
/// </summary>
[Serializable]
public class InappsIds
{
    public string Id;
    public bool isConsumable;
}

public class Purchaser : MonoBehaviour, IStoreListener
{
    private static Purchaser _instance;
    // Unity IAP objects initialized with Initialize() in code, set in Inspector.
    private static IStoreController m_StoreController;
    // Store-specific Unity IAP subsystems, set in Initialize()
    private static IExtensionProvider m_StoreExtensionProvider;
    public InappsIds[] inapps;
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    /// <summary>
    /// Singleton Instance.
    /// </summary>
    public static Purchaser Instance
    {
        get
        {
            // Lazily finds a copy in the scene and keeps it across scene loads.
            if (_instance == null)
            {
                _instance = FindObjectOfType<Purchaser>();
                if (_instance && _instance.gameObject) DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    void Awake()
    {
        Debug.Log("Awake called !" + this.name);
        // The first instance survives scene loads and any later copy destroys itself, so one
        // listener handles the store.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }


    }

    // Use this for initialization
    void Start()
    {
        // The controller is static, so a later copy does not initialize the store again.
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();

        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        for (int i = 0; i < inapps.Length; i++)
        {
            // Non-consumables stay owned and can be restored; consumables can be bought
            // repeatedly.
            if (inapps[i].isConsumable)
            {
                builder.AddProduct(inapps[i].Id, ProductType.Consumable);

            }
            else
            {
                builder.AddProduct(inapps[i].Id, ProductType.NonConsumable);

            }
        }

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }



    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// index must lie within inapps, or this throws before reaching the store. Callers pass 5, 7
    /// and 8.
    /// </summary>
    public void BuyInapp(int index)
    {
        BuyProductID(inapps[index].Id);
    }
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {

            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {

            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {

            Debug.Log("RestorePurchases started ...");
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.

                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {

            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {

        Debug.Log("OnInitialized: PASS");
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }



    public void OnInitializeFailed(InitializationFailureReason error)
    {

        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    //Inappp purchasing  callbacks...

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        // Matches the id ordinally against fixed slots 0 to 9. inapps needs ten entries for an
        // unknown id to reach the final else without an index error.
        if (String.Equals(args.purchasedProduct.definition.id, inapps[0].Id, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            AdsUtility.removeAds();
            AdsUtility.hideBanner();
            // Every recognized slot sets RemoveAds and hides ads, on top of its own grant.
            Preferences.Instance.RemoveAds = 1;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, inapps[1].Id, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            AdsUtility.removeAds();
            AdsUtility.hideBanner();
            Preferences.Instance.RemoveAds = 1;
            // Slots 1 to 4 add 2500, 5000, 10000 and 15000 coins respectively.
            Preferences.Instance.Coins += 2500;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, inapps[2].Id, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Preferences.Instance.Coins += 5000;
            Preferences.Instance.RemoveAds = 1;
            AdsUtility.removeAds();
            AdsUtility.hideBanner();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, inapps[3].Id, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Preferences.Instance.Coins += 10000;
            Preferences.Instance.RemoveAds = 1;
            AdsUtility.removeAds();
            AdsUtility.hideBanner();
        }	
		else if(String.Equals(args.purchasedProduct.definition.id, inapps[4].Id, StringComparison.Ordinal))
		{
		
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Preferences.Instance.RemoveAds = 1;
			AdsUtility.removeAds();
			AdsUtility.hideBanner();
			Preferences.Instance.Coins += 15000;
			// Only slots 4 to 9 raise onPurchasedComplete; slots 0 to 3 raise no event.
			if (onPurchasedComplete != null)
			{
				onPurchasedComplete();
			}

		
		}

		else if (String.Equals(args.purchasedProduct.definition.id, inapps[5].Id, StringComparison.Ordinal))
        {
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Preferences.Instance.RemoveAds = 1;
			AdsUtility.removeAds();
			AdsUtility.hideBanner();
			Preferences.Instance.IsCarModeOn = 1;
			if (onPurchasedComplete != null)
			{
				onPurchasedComplete();
			}

        }

		else if (String.Equals(args.purchasedProduct.definition.id, inapps[6].Id, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Level is assigned, not raised, so a higher saved Level drops to 10. Slot 9 sets 11.
            Preferences.Instance.Level = 10;
            Preferences.Instance.RemoveAds = 1;
            AdsUtility.removeAds();
            AdsUtility.hideBanner();

            if (onPurchasedComplete != null)
			{
				onPurchasedComplete();
			}

		}

        else if (String.Equals(args.purchasedProduct.definition.id, inapps[7].Id, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Preferences.Instance.RemoveAds = 1;
            AdsUtility.removeAds();
            AdsUtility.hideBanner();
            // CarSelection reads UnlockAllVehicles to hide its unlock button.
            PlayerPrefs.SetInt("UnlockAllVehicles", 1);
            PlayerPrefs.SetInt("UnlockAllcars", 1);
            //*********************************Unlock Vehicles**********************************//	
            for (int i = 1; i <= 6; i++)
            {

                PlayerPrefs.SetInt("vehicles" + i, 1);

            }
            //**********************************************************************************//
            //**********************************Unlock Cars*************************************//
            for (int i = 1; i <= 3; i++)
            {

                PlayerPrefs.SetInt("cars" + i, 1);

            }
            if (onPurchasedComplete != null)
            {
                onPurchasedComplete();
            }
        }


        else if (String.Equals(args.purchasedProduct.definition.id, inapps[8].Id, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Preferences.Instance.RemoveAds = 1;
            AdsUtility.removeAds();
            AdsUtility.hideBanner();
            PlayerPrefs.SetInt("UnlockAllCharacter", 1);
            
            //**********************************Unlock Characters*************************************//
            for (int i = 1; i <= 3; i++)
            {
                PlayerPrefs.SetInt("Character" + i, 1);
            }
            if (onPurchasedComplete != null)
            {
                onPurchasedComplete();
            }
        }

        else if (String.Equals(args.purchasedProduct.definition.id, inapps[9].Id, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Raised before the keys, Level and RemoveAds below are written, so handlers see the
            // old values. This slot sets no Character keys.
            if (onPurchasedComplete != null)
            {
                onPurchasedComplete();
            }
            //*********************************Unlock Vehicles**********************************//	
            for (int i = 1; i <= 6; i++)
			{

				PlayerPrefs.SetInt("vehicles" + i, 1);

			}
			//**********************************************************************************//
			//**********************************Unlock Cars*************************************//
			for (int i = 1; i <= 3; i++)
			{

				PlayerPrefs.SetInt("cars" + i, 1);

			}
			//**********************************Unlock Modes*************************************//
			PlayerPrefs.SetInt("UnlockAll", 1);
			PlayerPrefs.SetInt("UnlockAllVehicles", 1);
			Preferences.Instance.Level = 11;
			Preferences.Instance.RemoveAds = 1;
			AdsUtility.removeAds();
			AdsUtility.hideBanner();
		}
		else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
        // Complete is returned for every id, unrecognized ones too, so the store finishes the
        // transaction and will not deliver it again.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

        // Logs the store-specific id, not the id listed in inapps.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }


    public delegate void OnPurchaseComplete();

    /// <summary>
    /// Static and shared by all screens. It is null with no subscribers, hence the check before
    /// each raise, and subscribers remove themselves when disabled.
    /// </summary>
    public static event OnPurchaseComplete onPurchasedComplete;

}
