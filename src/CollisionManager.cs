using UnityEngine;

/// <summary>
/// Counts the path blocks the player stands on. Gems are not blocks and don't count.
/// </summary>
public class CollisionManager : ManagerBase
{
    private int enterExitCounter;

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<SquareManager>() != null)
        {
            enterExitCounter += 1;
            scoreManager.addScore();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<SquareManager>() != null)
        {
            enterExitCounter -= 1;
            if (gameManager.inGame())
            {
                // The block falls away and goes back into the pool.
                other.gameObject.SetActive(false);
                if (enterExitCounter == 0)
                {
                    gameManager.gameState = GameManager.GameState.gameOver;
                }
            }
        }
    }

    public void resetEnterExitCounter()
    {
        enterExitCounter = 0;
    }
}
