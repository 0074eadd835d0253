/*
 * Keeps one persistent store object that sets up Unity IAP with a single consumable remove-ads
 * product. Start requests initialization if no controller exists, and OnInitialized stores the
 * controller and extensions and reads the localized price. Buying goes through BuyProductID, and
 * ProcessPurchase disables ads and loads the start scene when the id matches.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class Purchaser : MonoBehaviour, IStoreListener
{
    public static Purchaser instance;

	 /// <summary>
	 /// These are static, so they stay set across scene loads and are shared by every Purchaser
	 /// instance.
	 /// </summary>
	 private static IStoreController m_StoreController;    
	 private static IExtensionProvider m_StoreExtensionProvider; 

     Admob admobManager;

	 public static string kProductIDConsumableRemoveAds1 = "pl.welvovel.tower.removeads";

    static Action<bool> bn;
    public string PriceRemoveAds1 { get; private set; }

    

	void Awake () 
	{
		MakeSingelton();
		
		admobManager = FindObjectOfType<Admob>();
	}

	void MakeSingelton()
	{
		// A later copy, such as one in a reloaded scene, destroys itself so that only the first
		// instance survives.
		if(instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

    void Start()
    {
        if (m_StoreController == null)
        { 
            InitializePurchasing(); 
        }
    }

    public void InitializePurchasing()
    {
        // Both the controller and the extension provider must be set; otherwise initialization is
        // requested again.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
    
		builder.AddProduct(kProductIDConsumableRemoveAds1,ProductType.Consumable);

        // Initialization is asynchronous, and its result arrives in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

	 public void Buy_kProductIDConsumableRemoveAds1()
     {
         BuyProductID(kProductIDConsumableRemoveAds1);
     }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // A missing product and one that is not available to purchase both fall through to the
            // failure log.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
	{
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

		// Restoring runs only on iPhone and macOS players, through the Apple extension; other
		// platforms only log.
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			// The callback only logs its result.
			apple.RestoreTransactions((result) => {
			Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        foreach (var product in m_StoreController.products.all) {
             // Only the remove-ads product's localized price string is kept; PriceRemoveAds1 stays
             // null until initialization succeeds.
             if (product.definition.storeSpecificId == "pl.welvovel.tower.removeads") {
                 PriceRemoveAds1 = product.metadata.localizedPriceString;
             }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

     public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
     {
 
		// The comparison is ordinal, so the id must match exactly, including case.
		if(String.Equals(args.purchasedProduct.definition.id, kProductIDConsumableRemoveAds1 ,StringComparison.Ordinal))
		{
			RemoveAds();
		}
		else
		{

		}

         // Complete is returned for every product, matched or not, so the store treats each
         // purchase as finished.
         return PurchaseProcessingResult.Complete;
     }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
   
    }

    void RemoveAds()
    {
        PlayerPrefsManager.DisableAds();

        SceneManager.LoadScene("00_start");

    }
}
