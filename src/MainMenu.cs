/*
 * Main menu controller. Start reopens the panel named by the "menu" pref, which a previous scene
 * set: 1 opens level select and 2 opens credits. Each frame, Update shows the leaderboard button
 * after login and shows the ad panel only while a rewarded video is available. A watched video
 * adds 20 coins, closes open panels and opens level select. RestoreGame only shows a message that
 * depends on connectivity and the "used" flag that SaveCoins sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    public GameObject LevelSelectMenu;
    public GameObject CreditsMenu;
    public GameObject AdPanel;
    public GameObject textAd;
    public GameObject warningBox;
    public GameObject leaderBut;
    public Image FadeScreen;

    int coinAmount;

    public Text message;

    public void Start()
    {
        PlayerPrefs.SetInt("ii", 3);
        if (PlayerPrefs.GetInt("menu") == 1)
        {
            PlayButtonPressed();
        }
        else if (PlayerPrefs.GetInt("menu") == 2)
        {
            CreditsButtonPressed();
        }
    }

    public void RewardAd()
    {
        // RewardTime is passed as the callback and receives whether the video succeeded.
        Advertisements.Instance.ShowRewardedVideo(RewardTime);
    }

    void RewardTime(bool success)
    {
        if (success)
        {
            SaveCoins(20);
            BoxOutButtonPressed();
            PlayButtonPressed();
        }
    }

    void OnEnable()
    {


    }

    private void Update()
    {
        if (GameServices.Instance.IsLoggedIn())
        {
            // Nothing here hides it again, so once shown it stays visible for the scene.
            leaderBut.SetActive(true);
        }

        if (Advertisements.Instance.IsRewardVideoAvailable())
        {
            AdPanel.SetActive(true);
        }
        else
        {
            AdPanel.SetActive(false);
        }
    }

    public void Awake()
    {
        // Awake runs before Start, so the fade-in starts before any panel is reopened.
        SimpleUI.Instance.FadeIn(FadeScreen, 1.5f);
    }

    public void PlayButtonPressed()
    {
        SimpleUI.Instance.ScaleTo(LevelSelectMenu, Vector3.one, 0.5f);
    }


    public void LeaderBoard()
    {
        GameServices.Instance.ShowLeaderboadsUI();
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void SaveCoins(int coins)
    {
        // Adds to the stored total, e.g. 50 coins plus a 20 reward becomes 70.
        coinAmount = PlayerPrefs.GetInt("coins");
        PlayerPrefs.SetInt("coins", coinAmount + coins);
        // RestoreGame treats "used" equal to 5 as proof that coins were saved before.
        PlayerPrefs.SetInt("used", 5);


    }
    public void AdBuyGorn()
    {
        Advertisements.Instance.RemoveAds(true);
    }

    public void CreditsButtonPressed()
    {
        SimpleUI.Instance.ScaleTo(CreditsMenu, Vector3.one, 0.5f);
    }

    public void BoxOutButtonPressed()
    {
        // Clearing the request keeps the next load of this scene from reopening a panel
        // automatically.
        PlayerPrefs.SetInt("menu", 0);
        if (LevelSelectMenu.activeSelf)
        {
            // Only panels that are currently active are shrunk, so closing works whichever panel
            // is open.
            SimpleUI.Instance.ScaleTo(LevelSelectMenu, Vector3.zero, 0.25f);         
        }

        if (CreditsMenu.activeSelf)
        {
            SimpleUI.Instance.ScaleTo(CreditsMenu, Vector3.zero, 0.25f);
        }

        if (warningBox.activeSelf)
        {
            SimpleUI.Instance.ScaleTo(warningBox, Vector3.zero, 0.25f);
        }
    }


    public void HomeButtonPressed()
    {

        SimpleUI.Instance.FadeOut(FadeScreen, 1.0f);
        SimpleUI.Instance.LoadLevelDelay("MenuScene", 1.0f);
    }

    public void RestoreGame()
    {
        // The offline check comes first, so the "used" flag is only checked while online.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SimpleUI.Instance.ScaleTo(warningBox, Vector3.one, 0.5f);
            message.text = "You need to be connected to the internet";
        }
        else
        {
            // Only a run that reached SaveCoins has "used" set to 5.
            if (PlayerPrefs.GetInt("used") != 5)
            {
                SimpleUI.Instance.ScaleTo(warningBox, Vector3.one, 0.5f);
                message.text = "You didn't connect to the internet last time game was played";
            }
            else
            {
                SimpleUI.Instance.ScaleTo(warningBox, Vector3.one, 0.5f);
                
                message.text = "Game is restored";
            }
        }
        
    }
}
