/*
 * Drives a loading screen: Start shows a label that grows from one to three trailing dots, and
 * registers the animation with KJTime again so it can repeat. OpenPrivacy opens the privacy policy
 * page in the system browser.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class EnterController : MonoBehaviour
{
    public static bool isStart = true;
    public Text loading;
    // Use this for initialization
    void Start()
    {
        LoadingAnimation();
        KJTime.Add(LoadingAnimation, 1);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void LoadingAnimation()
    {
        // The three label updates use the time values 0.2, 0.4 and 0.6, so the dots appear one
        // after another.
        KJTime.Add(delegate
        {
            loading.text = "กำลังโหลด.";
        }, 0.2f, 1);

        KJTime.Add(delegate
        {
            loading.text = "กำลังโหลด..";
        }, 0.4f, 1);

        KJTime.Add(delegate
        {
            loading.text = "กำลังโหลด...";
        }, 0.6f, 1);
    }

    public void OpenPrivacy()
    {
        Application.OpenURL("http://privacy.example/PrivacyPolicy.html");
    }
}
