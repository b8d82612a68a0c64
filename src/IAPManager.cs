/*
 * Scene-side shop. Start sets the static Instance and initializes the IAPController singleton. Buy
 * methods forward purchases by product index together with a completion callback. The CallBack
 * methods, which IAPController.ProcessPurchase also calls, select and unlock a card tier, save it,
 * refresh SellCardMenu and send an analytics event. ShowPopup limits how often the IAP popup
 * appears by saving the next allowed time.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour
{
    /// <summary>
    /// Minutes before the popup may show again; 1440 minutes is one day.
    /// </summary>
    public int nextMin = 1440;
    public GameObject[] adsButton;

    public NPopup iapPopup;
    public UnityEngine.UI.Text[] prictTextList;
    public UnityEngine.UI.Text[] prictTextSubList;
    /// <summary>
    /// Set in Start. IAPController reaches the CallBack methods through this field.
    /// </summary>
    public static IAPManager Instance;
    void Start()
    {
        IAPManager.Instance = this;
        IAPController.Singleton.Init();
    }

    public void BuySub() {
        IAPController.Singleton.BuySubscription(0, CallBackSub);
    }

    public void BuyCoinAndRemoveAds() {

        IAPController.Singleton.RequestBuyItem(6, CallBackPremium);

    }

    /// <summary>
    /// Uses consumable index 0, the same product as BuyHC1; only the callback differs.
    /// </summary>
    public void BuyRemoveAds() {


        IAPController.Singleton.RequestBuyItem(0, CallBackRemoveAds);

    }

    public void BuyHC1() {
        IAPController.Singleton.RequestBuyItem(0, CallBackHC1);
    }

    public void BuyHC2() {
        IAPController.Singleton.RequestBuyItem(1, CallBackHC2);
    }

    public void BuyHC3() {
        IAPController.Singleton.RequestBuyItem(2, CallBackHC3);
    }

    public void BuyHC4() {
        IAPController.Singleton.RequestBuyItem(3, CallBackHC4);
    }

    public void BuyHC5() {
        IAPController.Singleton.RequestBuyItem(4, CallBackHC5);
    }

    void CallBackRemoveAds() {
        Application.LoadLevel("Game");
    }

    /// <summary>
    /// Makes silver the current tier, saves "silver" under "cardSelect", sets "unlocksilver" true
    /// and lets SellCardMenu react. The analytics label is "hc1" followed by the active scene name.
    /// </summary>
    public void CallBackHC1() {
        CardManager.Instance.cardSelect = CardManager.CardSelect.silver;
        PlayerPrefs.SetString("cardSelect", CardManager.Instance.cardSelect.ToString());
        PlayerPrefsX.SetBool("unlock" + CardManager.CardSelect.silver.ToString(), true);
        SellCardMenu.Instance.OnSelect();
        NAnalytic.SendEventCustom("IAP", "hc1" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToString());
    }

    /// <summary>
    /// Same steps as CallBackHC1 for the gold tier, with the label "hc2".
    /// </summary>
    public void CallBackHC2() {
        CardManager.Instance.cardSelect = CardManager.CardSelect.gold;
        PlayerPrefs.SetString("cardSelect", CardManager.Instance.cardSelect.ToString());
        PlayerPrefsX.SetBool("unlock" + CardManager.CardSelect.gold.ToString(), true);
        SellCardMenu.Instance.OnSelect();
        NAnalytic.SendEventCustom("IAP", "hc2" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToString());
    }
    /// <summary>
    /// Same steps as CallBackSub, for the special tier.
    /// </summary>
    public void CallBackHC3() {
        print("CallBackSub");
        CardManager.Instance.cardSelect = CardManager.CardSelect.special;
        PlayerPrefs.SetString("cardSelect", CardManager.Instance.cardSelect.ToString());
        PlayerPrefsX.SetBool("unlock" + CardManager.CardSelect.special.ToString(), true);
        SellCardMenu.Instance.OnSelect();
        NAnalytic.SendEventCustom("IAP", "Sub " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToString());
    }


    public void CallBackSub() {
        print("CallBackSub");
        CardManager.Instance.cardSelect = CardManager.CardSelect.special;
        PlayerPrefs.SetString("cardSelect", CardManager.Instance.cardSelect.ToString());
        PlayerPrefsX.SetBool("unlock" + CardManager.CardSelect.special.ToString(), true);
        SellCardMenu.Instance.OnSelect();
        NAnalytic.SendEventCustom("IAP", "Sub " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToString());
    }

    void CallBackHC4() {
    }

    void CallBackHC5() {
    }

    void CallBackPremium() {

        Application.LoadLevel("Game");
    }

    public void Restore() {
        IAPController.Singleton.RestorePurchases();
    }

    public void ShowPopup() {


        // DelayShowIAP holds a DateTime saved as its ToBinary value in string form. The default
        // "0" becomes DateTime.FromBinary(0), whose ticks are below Now, so the first call always
        // shows the popup.
        System.DateTime nextDate = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("DelayShowIAP", "0")));
        print("Next IAP " + (nextDate - System.DateTime.Now));
        if (nextDate.Ticks < System.DateTime.Now.Ticks) {


            iapPopup.Show();

            // Pushes the next allowed time to now plus nextMin minutes; with 1440, that is one day
            // later.
            PlayerPrefs.SetString("DelayShowIAP", System.DateTime.Now.AddMinutes(nextMin).ToBinary().ToString());

        }


    }
    /// <summary>
    /// Hides adsButton[0] and shows adsButton[1]; the array needs at least two entries.
    /// </summary>
    public void DebugRemoveAds() {
        adsButton[0].SetActive(false);
        adsButton[1].SetActive(true);
        print("DebugRemoveAds");

    }



}
