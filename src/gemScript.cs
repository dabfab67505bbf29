/*
 * When the Player collides with a gem, it plays the gem sound, hides the gem and adds one stored
 * coin.
 */
using UnityEngine;

public class gemScript : ManagerBase 
{
    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Player")
        {
            soundManager.playGemSound();
            gameObject.SetActive(false);
			PlayerPrefs.SetInt ("coins", (PlayerPrefs.GetInt ("coins")+1)); 
        }
    }
}
