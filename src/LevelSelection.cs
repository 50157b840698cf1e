/*
 * Runs the level selection menu. On start it shows an ad and logs the screen, seeds missing
 * progress values in PlayerPrefs, caps the unlocked level at 10 and marks buttons as locked or
 * completed from the stored completion count. Every frame, Update hides lock images up to the
 * unlocked level. Choosing a level through PlayLevel or Select writes SelectedLevel, and
 * AsynchronousLoad then loads scene 2 in the background while filling a progress image.
 * NextButtonFun and PreviousButtonFun switch between two panels of buttons, and BackButton returns
 * to scene 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Level menu state lives in PlayerPrefs. "level" is the highest unlocked level, starting at 1.
/// "CompletedLevel" counts from 1. "SelectedLevel" is the level chosen to play.
/// </summary>
public class LevelSelection : MonoBehaviour {

  
    /// <summary>
    /// Lock overlays by zero-based level index. Each one sits under a Button that SetLocks finds
    /// with GetComponentInParent, and Update indexes it up to the stored level, so the array needs
    /// at least that many entries.
    /// </summary>
    public GameObject[] lockedImages;

    /// <summary>
    /// Completion marks by zero-based level index. SetLocks turns on entries 0 through
    /// CompletedLevel minus 2, so index 8 is the highest it ever touches.
    /// </summary>
    public GameObject[] completedImages;
    public GameObject LoadingImage;
    public GameObject Panel1;
    public GameObject Panel2;

    public Button NextButton;
    public Button PreviousButton;

    /// <summary>
    /// Its first child must carry the Image whose fillAmount AsynchronousLoad drives. This object
    /// is separate from LoadingImage, which is only switched on.
    /// </summary>
    public GameObject Loading;
    AudioSource aud;

    // Use this for initialization
    void Start () {
        ConsoliAds.Instance.ShowInterstitial(1);
        ConsoliAds.Instance.LogScreen("Level selection " );
            aud = GetComponent<AudioSource>();
      

        // GetInt returns 0 for a missing key, so 0 here means the key was never written, and both
        // keys get seeded with 1 before SetLocks reads them.
        if (PlayerPrefs.GetInt("CompletedLevel") == 0)
        {
            PlayerPrefs.SetInt("CompletedLevel", 1);
        }

       
        if (PlayerPrefs.GetInt("level") == 0)
        {
            PlayerPrefs.SetInt("level", 1);
        }

        // Caps the unlock count at the ten level slots, so the loop in Update asks for at most ten
        // lock images.
        if (PlayerPrefs.GetInt("level")>=10)
        {
            PlayerPrefs.SetInt("level", 10);
        }
        Panel1.SetActive(true);
        Panel2.SetActive(false);
        SetLocks();
        
    }
	




    // Update is called once per frame
    void Update () {


        // Runs every frame. With level 4, lock images 0 to 3 are hidden and the rest keep whatever
        // state they already had.
        for (int i = 0; i < PlayerPrefs.GetInt("level"); i++)
        {
            lockedImages[i].SetActive(false);
        }
        Debug.Log(PlayerPrefs.GetInt("CompletedLevel"));


    }

    /// <summary>
    /// Unlike Select, num is stored unchanged, so the caller passes the one-based level number.
    /// </summary>
    public void PlayLevel(int num)
    {
        LoadingImage.SetActive(true);
        PlayerPrefs.SetInt("SelectedLevel", num);
        // Scene build index 2 is loaded whichever level was picked; only the stored SelectedLevel
        // differs.
        StartCoroutine(AsynchronousLoad(2));
    }
    /// <summary>
    /// For CompletedLevel n, buttons 0 to n-1 stay clickable, button n and every later one are
    /// disabled, and completion marks 0 to n-2 are shown. For example, 3 leaves levels one to three
    /// playable, disables the rest and marks the first two complete. At 9 only button 9 is
    /// disabled, at 10 none are, and values outside 1 to 10 change nothing. The method only
    /// disables and shows, so it relies on the scene's starting state for everything else.
    /// </summary>
    void SetLocks()
    {
        if (PlayerPrefs.GetInt("CompletedLevel") == 1)
        {
            print("First image should set active false");
            for (int i = 1; i < lockedImages.Length; i++)
            {
                lockedImages[i].GetComponentInParent<Button>().interactable = false;
            }
        }
        else if (PlayerPrefs.GetInt("CompletedLevel") == 2)
        {
            for (int i = 2; i < lockedImages.Length; i++)
            {
                lockedImages[i].GetComponentInParent<Button>().interactable = false;
            }
            completedImages[0].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("CompletedLevel") == 3)
        {
            for (int i = 3; i < lockedImages.Length; i++)
            {
                lockedImages[i].GetComponentInParent<Button>().interactable = false;
            }
            completedImages[0].SetActive(true);
            completedImages[1].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("CompletedLevel") == 4)
        {
            for (int i = 4; i < lockedImages.Length; i++)
            {
                lockedImages[i].GetComponentInParent<Button>().interactable = false;
            }
            completedImages[0].SetActive(true);
            completedImages[1].SetActive(true);
            completedImages[2].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("CompletedLevel") == 5)
        {
            for (int i = 5; i < lockedImages.Length; i++)
            {
                lockedImages[i].GetComponentInParent<Button>().interactable = false;
            }
            completedImages[0].SetActive(true);
            completedImages[1].SetActive(true);
            completedImages[2].SetActive(true);
            completedImages[3].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("CompletedLevel") == 6)
        {
            for (int i = 6; i < lockedImages.Length; i++)
            {
                lockedImages[i].GetComponentInParent<Button>().interactable = false;
            }
            completedImages[0].SetActive(true);
            completedImages[1].SetActive(true);
            completedImages[2].SetActive(true);
            completedImages[3].SetActive(true);
            completedImages[4].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("CompletedLevel") == 7)
        {
            for (int i = 7; i < lockedImages.Length; i++)
            {
                lockedImages[i].GetComponentInParent<Button>().interactable = false;
            }
            completedImages[0].SetActive(true);
            completedImages[1].SetActive(true);
            completedImages[2].SetActive(true);
            completedImages[3].SetActive(true);
            completedImages[4].SetActive(true);
            completedImages[5].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("CompletedLevel") == 8)
        {
            for (int i = 8;i < lockedImages.Length; i++)
            {
                lockedImages[i].GetComponentInParent<Button>().interactable = false;
            }
            completedImages[0].SetActive(true);
            completedImages[1].SetActive(true);
            completedImages[2].SetActive(true);
            completedImages[3].SetActive(true);
            completedImages[4].SetActive(true);
            completedImages[5].SetActive(true);
            completedImages[6].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("CompletedLevel") == 9)
        {
            // With nine completed, only the last slot, index 9, is still disabled, so no loop is
            // needed.
            lockedImages[9].GetComponentInParent<Button>().interactable = false;
            completedImages[0].SetActive(true);
            completedImages[1].SetActive(true);
            completedImages[2].SetActive(true);
            completedImages[3].SetActive(true);
            completedImages[4].SetActive(true);
            completedImages[5].SetActive(true);
            completedImages[6].SetActive(true);
            completedImages[7].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("CompletedLevel") == 10)
        {
            completedImages[0].SetActive(true);
            completedImages[1].SetActive(true);
            completedImages[2].SetActive(true);
            completedImages[3].SetActive(true);
            completedImages[4].SetActive(true);
            completedImages[5].SetActive(true);
            completedImages[6].SetActive(true);
            completedImages[7].SetActive(true);
            completedImages[8].SetActive(true);
        }


    }



    /// <summary>
    /// index is the zero-based button index, and the stored level is index+1. Values outside 0-9
    /// only log the screen.
    /// </summary>
    public void Select(int index)
    {
        // The screen is logged for every index, including indices that load nothing.
        ConsoliAds.Instance.LogScreen("Level Selected");

        // Each branch maps button index i to level i+1 (index 4 stores 5), then shows the loading
        // image and loads scene 2.
        if (index == 0)
        {
            LoadingImage.SetActive(true);
            PlayerPrefs.SetInt("SelectedLevel", 1);
            StartCoroutine( AsynchronousLoad(2));
           
        }

        else if (index == 1)
        {
            LoadingImage.SetActive(true);
            PlayerPrefs.SetInt("SelectedLevel", 2);
           StartCoroutine( AsynchronousLoad(2));
            

        }

        else if (index == 2)
        {
            LoadingImage.SetActive(true);
            PlayerPrefs.SetInt("SelectedLevel", 3);
            StartCoroutine( AsynchronousLoad(2));
           
        }

        else if (index == 3)
        {
            LoadingImage.SetActive(true);
            PlayerPrefs.SetInt("SelectedLevel", 4);
            StartCoroutine( AsynchronousLoad(2));
            
        }

        else if (index == 4)
        {
             LoadingImage.SetActive(true);
            PlayerPrefs.SetInt("SelectedLevel", 5);
            StartCoroutine( AsynchronousLoad(2));
           
        }

        else if (index == 5)
        {
            LoadingImage.SetActive(true);
            PlayerPrefs.SetInt("SelectedLevel", 6);
            StartCoroutine( AsynchronousLoad(2));
            
        }
        else if (index == 6)
        {
          LoadingImage.SetActive(true);
            PlayerPrefs.SetInt("SelectedLevel", 7);
            StartCoroutine( AsynchronousLoad(2));
          
        }

        else if (index == 7)
        {
            LoadingImage.SetActive(true);
            PlayerPrefs.SetInt("SelectedLevel", 8);
            StartCoroutine( AsynchronousLoad(2));
           
        }
        else if (index == 8)
        {
            LoadingImage.SetActive(true);
            PlayerPrefs.SetInt("SelectedLevel", 9);
            StartCoroutine( AsynchronousLoad(2));
          
        }
        else if (index == 9)
        {
            LoadingImage.SetActive(true);
            PlayerPrefs.SetInt("SelectedLevel", 10);
            StartCoroutine (AsynchronousLoad(2));
            
        }

    }

    public void BackButton()
    {
        // LoadScene runs right after PlayOneShot and loads scene 0 synchronously within this call.
        aud.PlayOneShot(aud.clip);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
	
    
    
    IEnumerator AsynchronousLoad(int scene)
    {
        // Waiting one frame lets the frame in which the caller activated LoadingImage render
        // before the load starts.
        yield return null;

        AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene);
        // With activation held back, Unity stops the reported progress at 0.9 until
        // allowSceneActivation is set.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            
            
            // Dividing by 0.9 maps the held range onto 0 to 1, and the fill is then doubled. At
            // ao.progress 0.45 the ratio is 0.5 and fillAmount is set to 1.
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            Loading.transform.GetChild(0).GetComponent<Image>().fillAmount = progress*2;
    
            // Reaching 0.9 means loading has finished. Allowing activation lets the scene switch
            // in and isDone turn true, which ends the loop.
            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
                   
                    


            }
            yield return null;
        }
    }

    /// <summary>
    /// The two panels hold separate pages of level buttons, and each page button is disabled while
    /// its own page is showing.
    /// </summary>
    public void NextButtonFun()
    {
        Panel1.SetActive(false);
        Panel2.SetActive(true);
        NextButton.interactable = false;
        PreviousButton.interactable = true;
    }

    public void PreviousButtonFun()
    {
        Panel1.SetActive(true);
        Panel2.SetActive(false);
        NextButton.interactable = true;
        PreviousButton.interactable = false;
    }

}
