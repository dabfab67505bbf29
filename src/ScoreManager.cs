/*
 * Counts the current run's score and keeps the best score in PlayerPrefs under "HiScore". The best
 * score is rewritten whenever the run passes it.
 */
using UnityEngine;

public class ScoreManager : ManagerBase 
{

	// Use this for initialization
	void Start () 
    {
		if(!PlayerPrefs.HasKey("HiScore"))
        {
            PlayerPrefs.SetInt("HiScore", 0);
        }
        score = 0;
	}

    public void clearScore()
    {
        score = 0;
    }

    public int getHiScore()
    {
        return PlayerPrefs.GetInt("HiScore");
    }

    public int getScore()
    {
        return score;
    }
	
    public void addScore()
    {
        score += 1;
        // Checked on every point, so a new best is stored as it grows.
        if (score > PlayerPrefs.GetInt("HiScore"))
        {
            PlayerPrefs.SetInt("HiScore", score);
            
        }
    }

    private int score;
}
