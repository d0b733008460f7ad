/*
 * Connects the game to Unity IAP. On the first Start it registers the consumable packs and the
 * non-consumables, and the store reports back through the IStoreListener callbacks. The controller
 * and extension provider are static, so they survive scene changes and a later instance skips
 * setup. The Buy methods all go through BuyProductID, which starts a purchase only after
 * initialization has succeeded. ProcessPurchase matches the product id, credits coins, caps or
 * flags in CachedData, then refreshes the main menu UI.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These ids are registered in InitializePurchasing and matched in ProcessPurchase, so a
    /// product is sold and credited only where both places use the same string.
    /// </summary>
    public static string _testItem = "add_test_item";
    public static string _buyOnce = "once_buy_test";
    public static string _extremePack = "extreme_pack";
    public static string _doubleCoin = "double_coin";

    //Gold packs
    public static string _gold7500 = "gold7500";
    public static string _gold45000 = "gold45000";
    public static string _gold180000 = "gold180000";
    public static string _gold500000 = "gold500000";
    public static string _gold1200000 = "gold120000";

    //Cap Packs
    public static string _cap25 = "cap25";
    public static string _cap110 = "cap110";
    public static string _cap300 = "cap300";
    public static string _cap650 = "cap650";

    /// <summary>
    /// Static so a store set up in one scene is reused in later ones; both stay null until
    /// OnInitialized runs.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public static string kProductIDNonConsumable = "nonconsumable";

    // Apple App Store-specific product identifier for the subscription product.
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

    // Google Play Store-specific product identifier subscription product.
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    [SerializeField] private GameObject _button;
    [SerializeField] private GameObject _button2;
    [SerializeField] private GameObject _doubleScoreButton;
    [SerializeField] private MainMenu _main;

    void Start()
    {
        // Skips setup once a controller exists from an earlier scene; InitializePurchasing repeats
        // the check.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
        CheckNonConsumables();
    }

    /// <summary>
    /// DOUBLESCORE is set by the double_coin purchase, so its buy button is hidden once it is
    /// owned.
    /// </summary>
    void CheckNonConsumables()
    {
        if (CachedData.instance.DOUBLESCORE == 1)
        {
            _doubleScoreButton.SetActive(false);
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Consumables can be bought again and are credited on each purchase; non-consumables are
        // owned once.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(_testItem, ProductType.Consumable);
        builder.AddProduct(_gold7500, ProductType.Consumable);
        builder.AddProduct(_gold45000, ProductType.Consumable);
        builder.AddProduct(_gold180000, ProductType.Consumable);
        builder.AddProduct(_gold500000, ProductType.Consumable);
        builder.AddProduct(_gold1200000, ProductType.Consumable);
        builder.AddProduct(_cap25, ProductType.Consumable);
        builder.AddProduct(_cap110, ProductType.Consumable);
        builder.AddProduct(_cap300, ProductType.Consumable);
        builder.AddProduct(_cap650, ProductType.Consumable);
        builder.AddProduct(_extremePack, ProductType.Consumable);

        builder.AddProduct(_buyOnce, ProductType.NonConsumable);
        builder.AddProduct(_doubleCoin, ProductType.NonConsumable);
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);

        // Initialization is asynchronous; the outcome arrives through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // True only after OnInitialized has stored both objects.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyGem19()
    {
        BuyProductID(_testItem);
    }

    public void Buy7500Gold()
    {
        BuyProductID(_gold7500);
    }

    public void Buy45000Gold()
    {
        BuyProductID(_gold45000);
    }

    public void Buy180000Gold()
    {
        BuyProductID(_gold180000);
    }

    public void Buy500000Gold()
    {
        BuyProductID(_gold500000);
    }

    public void Buy1200000Gold()
    {
        BuyProductID(_gold1200000);
    }

    public void Buy25Cap()
    {
        BuyProductID(_cap25);
    }

    public void Buy110Cap()
    {
        BuyProductID(_cap110);
    }

    public void Buy300Cap()
    {
        BuyProductID(_cap300);
    }

    public void Buy650Cap()
    {
        BuyProductID(_cap650);
    }

    public void BuyExtremePack()
    {
        BuyProductID(_extremePack);
    }

    public void BuyOnce()
    {
        BuyProductID(_buyOnce);
    }

    public void BuyDoubleCoin()
    {
        BuyProductID(_doubleCoin);
    }

    public void BuyNonConsumable()
    {
        BuyProductID(kProductIDNonConsumable);
    }

    /// <summary>
    /// Looks the id up in the controller's product list. An unknown or unavailable id, or a call
    /// before initialization, only logs, so OnPurchaseFailed is not called either.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The result arrives later through ProcessPurchase or OnPurchaseFailed.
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

        // Restore is attempted only on iOS and macOS players; other platforms only log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Restored transactions are delivered again through ProcessPurchase; this callback
            // only reports whether the request went through.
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
        Debug.Log("OnInitialized: PASS");

        // Storing both makes IsInitialized true, which enables BuyProductID and RestorePurchases.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Failure is only logged. The static controller stays null, so buys log "Not initialized"
        // and the next Start tries again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Compares ids ordinally, so case must match exactly. Coin and cap packs pass their pack size
    /// to SetCoins or SetScrew; for example, gold45000 passes 45000.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        CachedData cache = CachedData.instance;

        if (String.Equals(args.purchasedProduct.definition.id, _testItem, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            _button.SetActive(false);
        }

        if (String.Equals(args.purchasedProduct.definition.id, _gold7500, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            cache.SetCoins(7500);
            AudioManager.instance.Play("buy");
        }

        if (String.Equals(args.purchasedProduct.definition.id, _gold45000, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            cache.SetCoins(45000);
            AudioManager.instance.Play("buy");
        }

        if (String.Equals(args.purchasedProduct.definition.id, _gold180000, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            cache.SetCoins(180000);
            AudioManager.instance.Play("buy");
        }

        if (String.Equals(args.purchasedProduct.definition.id, _gold500000, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            cache.SetCoins(500000);
            AudioManager.instance.Play("buy");
        }

        if (String.Equals(args.purchasedProduct.definition.id, _gold1200000, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            cache.SetCoins(1200000);
            AudioManager.instance.Play("buy");
        }

        if (String.Equals(args.purchasedProduct.definition.id, _cap25, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            cache.SetScrew(25);
            AudioManager.instance.Play("buy");
        }

        if (String.Equals(args.purchasedProduct.definition.id, _cap110, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            cache.SetScrew(110);
            AudioManager.instance.Play("buy");
        }

        if (String.Equals(args.purchasedProduct.definition.id, _cap300, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            cache.SetScrew(300);
            AudioManager.instance.Play("buy");
        }

        if (String.Equals(args.purchasedProduct.definition.id, _cap650, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            cache.SetScrew(650);
            AudioManager.instance.Play("buy");
        }

        // The extreme pack grants several resources at once: 4500 coins, 5 caps, 20 helmets and 2
        // warp stones.
        if (String.Equals(args.purchasedProduct.definition.id, _extremePack, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            cache.SetCoins(4500);
            cache.SetScrew(5);
            cache.SetHelmet(20);
            cache.SetWarpStone(2);
            AudioManager.instance.Play("buy");
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }

        else if (String.Equals(args.purchasedProduct.definition.id, _buyOnce, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            _button2.SetActive(false);
            // Recorded in PlayerPrefs directly rather than through CachedData.
            PlayerPrefs.SetInt("buyoncetest", 1);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, _doubleCoin, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            _doubleScoreButton.SetActive(false);
            // This flag makes AddScore double every point gain, and CheckNonConsumables hides the
            // button on later Starts.
            CachedData.instance.SetDoubleScore(1);
            AudioManager.instance.Play("buy");
        }

        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Refreshes both the serialized MainMenu and the static instance when present, so counters
        // show the new totals.
        if (_main != null)
        {
            _main.UpdateUI();
        }
        if (MainMenu.instance != null)
        {
            MainMenu.instance.UpdateUI();
        }
        // Complete tells the store the purchase is finished and need not be delivered again, so
        // all crediting must happen before this return.
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Logs the store-specific id and the reason; no game state changes on failure.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
