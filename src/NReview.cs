/*
 * Rate-us panel with deferred display. Awake stores a deadline timerShow minutes ahead if none is
 * stored. ShowRateUs opens the panel once the stored counter reaches counterShow or the deadline
 * passes, unless a review was already recorded. RateStar lights stars and enables submit. Submit
 * sends 4–5 star ratings to the store page and lower ratings to a mail composer, then hides the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class NReview : MonoBehaviour
{
    public string gameId = string.Empty;
    public bool isTest = true;
    public Text t_submit;
    public List<Image> startList;
    public Sprite activeStar;
    public Sprite disableStar;
    public GameObject mainPanel;

    public int counterShow = 0;
    public int timerShow = 0;
    int rateCount;

    public static NReview Instance;
    void Awake()
    {
        Instance = this;

        // A stored 0 means there is no deadline; ShowRateUs also writes 0 after each showing.
        if (PlayerPrefsX.GetLong("timerShow", 0) == 0)
        {
            PlayerPrefsX.SetLong("timerShow", DateTime.UtcNow.AddMinutes(timerShow).Ticks);
            print(DateTime.UtcNow.AddMinutes(timerShow).Ticks);
            print(DateTime.UtcNow.Ticks);
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowRateUs()
    {
        print(PlayerPrefs.GetInt("counterShow", 0));

        if (!PlayerPrefsX.GetBool("isReview", false))
        {
            // A showing resets the timer to 0, and the next Awake, when the menu loads again,
            // sets a new deadline.
            if (PlayerPrefs.GetInt("counterShow", 0) >= counterShow || PlayerPrefsX.GetLong("timerShow", 0) < DateTime.UtcNow.Ticks)
            {
                // Until the next Awake writes a new deadline, the stored 0 counts as already
                // passed.
                PlayerPrefs.SetInt("counterShow", 0);
                PlayerPrefsX.SetLong("timerShow", 0);
                mainPanel.SetActive(true);
            }

            // The counter is incremented on every call, even after a showing (0 then 1). With no
            // stored key the default here is 1, so the first call stores 2; with counterShow 3 the
            // panel opens on the second call.
            PlayerPrefs.SetInt("counterShow", PlayerPrefs.GetInt("counterShow", 1) + 1);
        }
    }

    public void RateStar(int StarCount)
    {
        // StarCount must not exceed startList.Count, or the second loop's indexing throws
        // ArgumentOutOfRangeException.
        for (int i = 0; i < startList.Count; i++)
        {
            startList[i].sprite = disableStar;
        }

        for (int j = 0; j < StarCount; j++)
        {
            startList[j].sprite = activeStar;
        }


        rateCount = StarCount;

        SetSubmit();
    }

    public void Submit()
    {
        // isTest defaults to true, and in that mode the review flag is not saved, so the panel can
        // appear again.
        if (!isTest) // Test
        {
            PlayerPrefsX.SetBool("isReview", true);
        }

        // Ratings of 4 or 5 open the store entry for the app's identifier; 0 to 3 open the mail
        // composer with an escaped subject.
        if (rateCount > 3)
        {
            Application.OpenURL("market://details?id=" + Application.identifier);
        }
        else
        {
            string email = "feedback@studio.example";
            string subject = MyEscapeURL("คำแนะนำเกมส์ ยิปซี");
            Application.OpenURL("mailto:" + email + "?subject=" + subject);
        }

        Hide();
    }

    public void Hide()
    {
        mainPanel.SetActive(false);
    }

    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void SetSubmit()
    {
        // Any star choice enables submit, including 0, which goes down the mail branch.
        t_submit.color = new Color32(20, 163, 210, 255);
        t_submit.GetComponent<Button>().interactable = true;
    }

}
