/*
 * Runs the main menu. On start it shows a banner and an interstitial, logs screens through
 * ConsoliAds, and counts visits in the RateUs PlayerPrefs key to open the rate dialog; the buttons
 * load the game scene, open store links, and reset or move that counter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    AudioSource aud;
    public GameObject RateUsDialog;

    private void Start()
    {
        ConsoliAds.Instance.ShowBanner(0);
        ConsoliAds.Instance.ShowInterstitial(0);
        ConsoliAds.Instance.LogScreen("Main menu start");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        aud = GetComponent<AudioSource>();
        // The count is read, raised and saved on each visit, and only exactly 3 opens the dialog,
        // so once it is set to 4 after rating it keeps climbing past the trigger.
        PlayerPrefs.SetInt("RateUs", PlayerPrefs.GetInt("RateUs") + 1);
        if (PlayerPrefs.GetInt("RateUs") == 3)
        {
            RateUsDialog.SetActive(true);
        }
    }
    private void Update()
    {

    }
    public void PlayButton()
    {
        aud.PlayOneShot(aud.clip);
        SceneManager.LoadScene(1);
        ConsoliAds.Instance.LogScreen("Play button click");
    }

    public void RateUsClick()
    {
        ConsoliAds.Instance.LogScreen("Rate Us PopUp");
        RateUsDialog.SetActive(true);
    }
    public void Ratenow()
    {
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        RateUsDialog.SetActive(false);
        ConsoliAds.Instance.LogScreen("Rate Us button click");
        PlayerPrefs.SetInt("RateUs", 4);
    }
    public void RateLater()
    {
        // Back to 0, so the dialog opens again on the third visit from now.
        PlayerPrefs.SetInt("RateUs", 0);
        ConsoliAds.Instance.LogScreen("Rate Later button click");
        RateUsDialog.SetActive(false);
    }
    public void NeverRate()
    {
        // Past the trigger, as after rating, so the dialog never opens by itself again.
        PlayerPrefs.SetInt("RateUs", 4);
        ConsoliAds.Instance.LogScreen("Rate Never button click");
        RateUsDialog.SetActive(false);
    }
    public void Morefun()
    {
        ConsoliAds.Instance.LogScreen("More Fun button click");
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }
}
