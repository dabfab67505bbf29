/*
 * Level select: on start it marks Level1 unlocked and hides the "Lock" child of each button whose
 * "Level" pref equals 1; LoadScene fades out, then loads the named scene after one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelMenu : MonoBehaviour {

    public GameObject[] LevelButtons;

    public Image FadeScreen;

    private void Start()
    {

        SetUnlockedLevels();
    }

    public void LoadScene(string name)
    {
        SimpleUI.Instance.FadeOut(FadeScreen, 1.0f);
        SimpleUI.Instance.LoadLevelDelay(name, 1.0f);
    }

    private void SetUnlockedLevels()
    {
        PlayerPrefs.SetInt("Level1",1);
        for (int i = 0; i < LevelButtons.Length; i++)
        {
            // Button index i checks the pref "Level" plus i+1, e.g. index 0 reads "Level1".
            if(PlayerPrefs.GetInt("Level" + (i + 1)) == 1)
            {
                LevelButtons[i].transform.Find("Lock").gameObject.SetActive(false);
            }
        }
    }
}
