/*
 * Wraps Unity IAP in a singleton that is created on first use and kept across scene loads. The
 * singleton registers consumable and subscription product IDs, starts initialization and handles
 * the store callbacks. RequestBuyItem and BuySubscription keep an optional callback and pass a
 * full product ID to BuyProductID, which buys only once both the controller and the extensions are
 * set. When a purchase completes, ProcessPurchase matches the product ID against the arrays,
 * writes PlayerPrefsX flags and calls IAPManager handlers. On initialization, saved receipts are
 * read as Google purchase data to decide whether the subscription is active, and the saved unlock
 * flags are rewritten to match.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

public class IAPController : MonoBehaviour, IStoreListener, IStore
{
    /// <summary>
    /// Consumable IDs, registered for GooglePlay in InitializePurchasing and picked by index in
    /// RequestBuyItem(int). They are instance initializers that read the static SKUS, which is
    /// already set when an instance is built.
    /// </summary>
    [System.NonSerialized]
    public string[] comsumableIDGoogle = new string[] {
        SKUS + ".hc1",
        SKUS + ".hc2",
    };

    private IAppleExtensions m_AppleExtensions;



    public string[] comsumableIDApple = new string[] {
        SKUS + ".hc1",
        SKUS + ".hc2",
        SKUS + ".hc3",
    };


    /// <summary>
    /// Subscription IDs. Entry 0 is the ID checked against saved receipts in OnInitialized and
    /// against purchases in ProcessPurchase.
    /// </summary>
    [System.NonSerialized]
    public string[] subIDSubscription = new string[] {
        (SKUS + ".sub") ,
    };





    static List<StoreObject> _StoreList;
    /// <summary>
    /// Set true by RestorePurchases and set back to false before each purchase request.
    /// </summary>
    static bool restoring = false;
    /// <summary>
    /// Holds the full ID of the last item asked for through RequestBuyItem.
    /// </summary>
    private static string dummyId = string.Empty;
    /// <summary>
    /// Prefix for every product ID. For example, RequestBuyItem("hc1") buys
    /// "tarotcard.reading.dailyhoroscope.hc1".
    /// </summary>
    private static string SKUS = "tarotcard.reading.dailyhoroscope";

    static StoreObject currentStoreObject;

    /// <summary>
    /// Null until OnInitialized assigns it. IsInitialized and GetAndSetProductMeta both test it.
    /// </summary>
    private IStoreController controller;
    private IExtensionProvider extensions;
    private IStoreCallback callback;

    /// <summary>
    /// Callback kept by the buy methods. In the code shown, it is cleared after a subscription
    /// purchase, and completion work goes through IAPManager methods.
    /// </summary>
    public System.Action NcallBack;

    /// <summary>
    /// Read from PlayerPrefsX in Init. ProcessPurchase sets it true for both handled consumables
    /// and for the subscription.
    /// </summary>
    public bool isRemoveAds;


    private static GameObject parentObject;

    public bool isIni = false;

    private static IAPController _Singleton;
    /// <summary>
    /// The first access creates a persistent GameObject, adds this component and calls Init. Init
    /// reads Singleton again, but _Singleton is already assigned by then, so that read returns this
    /// same instance instead of creating another.
    /// </summary>
    public static IAPController Singleton {
        get {
            if (_Singleton == null) {
                parentObject = new GameObject("IAPController");
                DontDestroyOnLoad(parentObject);
                _Singleton = parentObject.AddComponent<IAPController>();
                _Singleton.Init();
            }
            return _Singleton;
        }
    }

    /// <summary>
    /// Returns the store's localized price for a full product ID. While controller is null, it
    /// returns the fixed text "$5.00".
    /// </summary>
    public string GetAndSetProductMeta(string id) {
        if (controller == null) {
            return "$5.00";
        }
        return controller.products.WithID(id).metadata.localizedPriceString;
    }

    /// <summary>
    /// Restores isRemoveAds from saved prefs and starts store initialization if no controller
    /// exists yet. It is called from the Singleton getter and from IAPManager.Start.
    /// </summary>
    public void Init() {
        if (isIni) {
            return;
        }

        isRemoveAds = PlayerPrefsX.GetBool("isRemoveAds");

        if (Singleton.controller == null) {
            Singleton.InitializePurchasing();
        }
    }

    /// <summary>
    /// Buys subIDSubscription[id] directly. If the store is not ready, it does not start
    /// initialization; BuyProductID just logs "Not initialized".
    /// </summary>
    public void BuySubscription(int id, System.Action NcallBack = null) {
        this.NcallBack = NcallBack;
        BuyProductID(subIDSubscription[id]);
    }





    /// <summary>
    /// Takes a short suffix such as "hc2" and builds the full ID from SKUS. If the store is not
    /// initialized, it starts initialization and returns without buying, so the purchase has to be
    /// requested again.
    /// </summary>
    public void RequestBuyItem(string id, System.Action NcallBack = null) {
        this.NcallBack = NcallBack;

        if (!IsInitialized()) {
            InitializePurchasing();
            return;
        }

        Debug.Log("Current Store Object: " + SKUS + "." + id);
        dummyId = SKUS + "." + id;
        restoring = false;
        BuyProductID(SKUS + "." + id);
    }

    /// <summary>
    /// Index form: id picks from comsumableIDGoogle, so 1 buys the ".hc2" product. It handles an
    /// uninitialized store the same way as the string overload.
    /// </summary>
    public void RequestBuyItem(int id, System.Action NcallBack = null) {
        this.NcallBack = NcallBack;

        if (!IsInitialized()) {
            InitializePurchasing();
            return;
        }

        Debug.Log("Current Store Object: " + comsumableIDApple[id]);
        dummyId = comsumableIDGoogle[id];
        restoring = false;
        BuyProductID(comsumableIDGoogle[id]);
    }

    /// <summary>
    /// Unity IAP calls this once initialization succeeds. It stores both handles, lets SellCardMenu
    /// refresh its prices, then checks every product's receipt.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        Debug.Log("OnInitialized: PASS");

        this.controller = controller;
        this.extensions = extensions;



        SellCardMenu.Instance.SetPrice();
        // Stays false unless a receipt holds the subscription ID. The three flags below are
        // rewritten in both cases, so without that receipt any saved isRemoveAds, special unlock
        // and isSubscription values become false.
        bool isSub = false;

        foreach (var item in controller.products.all) {
            MonoBehaviour.print(item.receipt);
            if (item.receipt != null) {
                if (item.hasReceipt) {
                    MonoBehaviour.print("GooglePurchaseData");
                    // GooglePurchaseData parses the receipt string; the logged fields come from
                    // its json member.
                    var data = new GooglePurchaseData(item.receipt);
                    if (data.json.productId == subIDSubscription[0]) {
                        isSub = true;
                    }
                    Debug.Log(data.json.autoRenewing);
                    Debug.Log(data.json.orderId);
                    Debug.Log("data.json.packageName" + data.json.packageName);
                    Debug.Log(data.json.productId);
                    Debug.Log(data.json.purchaseTime);
                    Debug.Log("data.json.purchaseState" + data.json.purchaseState);
                }

            }
        }

        if (isSub) {

            PlayerPrefsX.SetBool("isRemoveAds", true);
            PlayerPrefsX.SetBool("unlock" + CardManager.CardSelect.special.ToString(), true);
            PlayerPrefsX.SetBool("isSubscription", true);

        } else {
            PlayerPrefsX.SetBool("isRemoveAds", false);
            PlayerPrefsX.SetBool("unlock" + CardManager.CardSelect.special.ToString(), false);
            PlayerPrefsX.SetBool("isSubscription", false);

        }

    }

    /// <summary>
    /// Adds each consumable and subscription ID to the builder, mapped to the same ID on
    /// GooglePlay, then passes this object to UnityPurchasing.Initialize. The result arrives later
    /// in OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing() {
        if (IsInitialized()) {
            return;
        }

        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);

        for (int i = 0; i < comsumableIDGoogle.Length; i++) {
            builder.AddProduct(comsumableIDGoogle[i], ProductType.Consumable, new   IDs {
                { comsumableIDGoogle [i], "GooglePlay" },
            });
        }


        for (int i = 0; i < subIDSubscription.Length; i++) {
            builder.AddProduct(subIDSubscription[i], ProductType.Subscription, new   IDs {
                { subIDSubscription [i], "GooglePlay" },
            });
        }

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both handles must be set; OnInitialized assigns them together.
    /// </summary>
    private bool IsInitialized() {
        return controller != null && extensions != null;
    }

    public void BuyConsumable(string productId) {
        BuyProductID(productId);
    }

    /// <summary>
    /// Starts an asynchronous purchase only for a product the controller knows and marks as
    /// available. Otherwise it logs and returns, and nothing else is called.
    /// </summary>
    private void BuyProductID(string productId) {
        restoring = false;
        if (IsInitialized()) {
            Product product = controller.products.WithID(productId);

            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                controller.InitiatePurchase(product);
            }
            else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// Restores through the Apple extension, and only on iPhone and macOS players. The success flag
    /// goes to OnTransactionsRestored, and restored products arrive through ProcessPurchase.
    /// restoring is set before the initialization check, so it is true even when the call returns
    /// early.
    /// </summary>
    public void RestorePurchases() {
        restoring = true;
        if (!IsInitialized()) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = extensions.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                OnTransactionsRestored(result);
            });
        }
        else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    private void OnTransactionsRestored(bool success) {
        Debug.Log("Transactions restored: " + success);
    }



    /// <summary>
    /// Ignores the failure. controller stays null, so buy calls log "Not initialized" and prices
    /// read "$5.00".
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error) {
    }



    /// <summary>
    /// Compares the purchased ID with ordinal comparison, first against the consumables and then
    /// against the subscriptions. The inner checks pick a handler by fixed index, so only
    /// consumables 0 and 1 and subscription 0 change state. Returning Complete tells Unity IAP the
    /// purchase is fully handled.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {

        for (int i = 0; i < comsumableIDGoogle.Length; i++) {
            if (String.Equals(args.purchasedProduct.definition.id, comsumableIDGoogle[i], StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                // Both consumables set isRemoveAds. Index 0 then calls CallBackHC1 (silver tier)
                // and index 1 calls CallBackHC2 (gold tier).
                if (comsumableIDGoogle[0] == args.purchasedProduct.definition.id) {
                    this.isRemoveAds = true;
                    PlayerPrefsX.SetBool("isRemoveAds", this.isRemoveAds);
                    IAPManager.Instance.CallBackHC1();
                }
                else if (comsumableIDGoogle[1] == args.purchasedProduct.definition.id) {
                    this.isRemoveAds = true;
                    PlayerPrefsX.SetBool("isRemoveAds", this.isRemoveAds);

                    IAPManager.Instance.CallBackHC2();
                }

            }

        }


        for (int i = 0; i < subIDSubscription.Length; i++) {
            if (String.Equals(args.purchasedProduct.definition.id, subIDSubscription[i], StringComparison.Ordinal)) {
                // Saves isRemoveAds, isSubscription and the special-card unlock, runs CallBackSub,
                // and hides the menu's subscription popup if a MenuControllerA instance exists.
                if (subIDSubscription[0] == args.purchasedProduct.definition.id) {
                    this.isRemoveAds = true;
                    PlayerPrefsX.SetBool("isRemoveAds", this.isRemoveAds);
                    PlayerPrefsX.SetBool("isSubscription", true);
                    PlayerPrefsX.SetBool("unlock" + CardManager.CardSelect.special.ToString(), true);
                    IAPManager.Instance.CallBackSub();
                    if (MenuControllerA.Instance != null) {
                        MenuControllerA.Instance.popupSub.SetActive(false);
                    }
                    print("subscription");
                    NcallBack = null;
                }
            }

        }

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Passes to OnPurchaseSucceeded, which hides the waiting indicator and logs the store-specific
    /// ID and the failure reason.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        OnPurchaseSucceeded(product, failureReason);
    }
    public void OnPurchaseSucceeded(Product product, PurchaseFailureReason failureReason) {
        NWaiting.Instance.HideWaiting();

        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// IStore member: keeps the store callback it is given.
    /// </summary>
    public void Initialize(IStoreCallback callback) {
        this.callback = callback;
    }

    public void RetrieveProducts(ReadOnlyCollection<ProductDefinition> products) {
        foreach (ProductDefinition product in products) {
        }
    }

    /// <summary>
    /// Shows the NWaiting indicator; OnPurchaseSucceeded hides it again.
    /// </summary>
    public void Purchase(ProductDefinition product, string developerPayload) {
        NWaiting.Instance.ShowWaiting();
    }

    public void FinishTransaction(ProductDefinition product, string transactionId) {
    }
}
