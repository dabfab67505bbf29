/*
 * After-game buttons: ButtonGo loads scene 1 and records in the "menu" pref which panel to open
 * there; the rest open a web page or the leaderboard.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AfterGame : MonoBehaviour {

    public void ButtonGo(int menu)
    {
     
            
            SceneManager.LoadScene(1);
            // Written in the same frame as the LoadScene call, so the value is saved before the
            // new scene's Start reads it.
            PlayerPrefs.SetInt("menu", menu);

        
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void LeaderBoard()
    {
        GameServices.Instance.ShowLeaderboadsUI();
    }
}
