/*
 * Main menu scene. Start activates the Facebook app event, first initializing the SDK if needed,
 * asks NReview for a rating prompt, sets the card backs, starts the looping card display, plays
 * music, and shows popupSub unless isSubscription is saved. SwitchCard uses LeanTween to flip six
 * images, showing card faces and backs in two phases. isSwitch keeps a second cycle from starting
 * while one is running. Instance lets IAPController hide popupSub after a subscription purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.SceneManagement;
public class MenuControllerA : MonoBehaviour
{
    public Image[] image;
    public Sprite backCard;

    /// <summary>
    /// True while a flip cycle runs. It is cleared 5.5 seconds after SwitchCard starts, or reset at
    /// once by SetBackCard.
    /// </summary>
    private bool isSwitch;
    public static MenuControllerA Instance;
    public GameObject popupSub;

    public GameObject shake;
    // Use this for initialization
    void Awake() {
        Instance = this;

    }


    void Start()
    {
        if (FB.IsInitialized) {
            FB.ActivateApp();
        }
        else {
            //Handle FB.Init
            FB.Init(() => {
                FB.ActivateApp();
            });
        }


        NReview.Instance.ShowRateUs();
        SetBackCard();
        SwitchCard();
        KJTime.Add(SwitchCard, 11);

        KJCanary.PlayRenderedMusic("musicbox");
        print("isSubscription" + PlayerPrefsX.GetBool("isSubscription"));
        if (PlayerPrefsX.GetBool("isSubscription", false)) {
            popupSub.SetActive(false);
        }
        else {
            popupSub.SetActive(true);
        }
    }




    public void ShakeTest() {
        Shake(shake);
    }


  


    /// <summary>
    /// Cancels every LeanTween tween and every KJTime entry.
    /// </summary>
    public void ClearnTimer() {
        LeanTween.cancelAll();
        KJTime.RemoveAll();
    }

    /// <summary>
    /// After 0.3 seconds, rocks g around Z to 3, then -3, then 0 degrees, 0.1 seconds per step,
    /// each step chained by setOnComplete. setRepeat(10) is applied to the delayed call.
    /// </summary>
    public void Shake(GameObject g) {


        LeanTween.delayedCall(0.3f, () => {
            LeanTween.rotateZ(g, 3, 0.1f).setOnComplete(() => {
                LeanTween.rotateZ(g, -3, 0.1f).setOnComplete(() => {
                    LeanTween.rotateZ(g, 0, 0.1f);
                });
            });
        }).setRepeat(10);
    }

    /// <summary>
    /// Puts CardManager's back sprite on images 0, 2, 3 and 5 and into backCard. It then cancels
    /// running tweens and clears isSwitch, so the SwitchCard call below starts a new cycle at once.
    /// </summary>
    public void SetBackCard()
    {
        image[0].sprite = CardManager.Instance.GetBackCard();
        image[2].sprite = CardManager.Instance.GetBackCard();
        image[3].sprite = CardManager.Instance.GetBackCard();
        image[5].sprite = CardManager.Instance.GetBackCard();
        backCard = CardManager.Instance.GetBackCard();

        LeanTween.cancelAll();

        isSwitch = false;
        SwitchCard();

        KJTime.Add(SwitchCard, 11);
    }

    /// <summary>
    /// At 0 seconds, images 0, 2, 3 and 5 turn to 360 degrees and images 1 and 4 to 180, over 1
    /// second. At 0.5 seconds, during the turn, images 0, 2 and 4 show faces 0, 1 and 5 and the
    /// rest show backs. At 5 seconds the turns reverse, and at 5.5 seconds images 1, 3 and 5 show
    /// faces 2, 3 and 4.
    /// </summary>
    public void SwitchCard()
    {
        if (isSwitch)
            return;
        isSwitch = true;
        // Needs at least six images and six entries in cardDataList.
        CardManager.Instance.Shuffle();
        LeanTween.rotateY(image[0].gameObject, 360f, 1f);
        LeanTween.rotateY(image[1].gameObject, 180f, 1f);
        LeanTween.rotateY(image[2].gameObject, 360f, 1f);
        LeanTween.rotateY(image[3].gameObject, 360f, 1f);
        LeanTween.rotateY(image[4].gameObject, 180f, 1f);
        LeanTween.rotateY(image[5].gameObject, 360f, 1f);

        LeanTween.delayedCall(0.5f, () =>
        {
            image[0].sprite = CardManager.Instance.cardDataList[0].sprite;
            image[1].sprite = backCard;
            image[2].sprite = CardManager.Instance.cardDataList[1].sprite;
            image[3].sprite = backCard;
            image[4].sprite = CardManager.Instance.cardDataList[5].sprite;
            image[5].sprite = backCard;
        });

        LeanTween.rotateY(image[0].gameObject, 180f, 1f).setDelay(5f);
        LeanTween.rotateY(image[1].gameObject, 360f, 1f).setDelay(5f);
        LeanTween.rotateY(image[2].gameObject, 180f, 1f).setDelay(5f);
        LeanTween.rotateY(image[3].gameObject, 180f, 1f).setDelay(5f);
        LeanTween.rotateY(image[4].gameObject, 360f, 1f).setDelay(5f);
        LeanTween.rotateY(image[5].gameObject, 180f, 1f).setDelay(5f);

        LeanTween.delayedCall(5.5f, () =>
        {
            image[0].sprite = backCard;
            image[1].sprite = CardManager.Instance.cardDataList[2].sprite;
            image[2].sprite = backCard;
            image[3].sprite = CardManager.Instance.cardDataList[3].sprite;
            image[4].sprite = backCard;
            image[5].sprite = CardManager.Instance.cardDataList[4].sprite;
        });

        LeanTween.delayedCall(5.5f, () => { isSwitch = false; });
    }

    void Update()
    {

    }
}
