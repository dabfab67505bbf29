using UnityEngine;

/// <summary>
/// Gives the scripts of the game scene its managers, found among the active objects.
/// </summary>
public class ManagerBase : MonoBehaviour
{
    protected GameManager gameManager { get { return FindObjectOfType<GameManager>(); } }
    protected PlayerManager playerManager { get { return FindObjectOfType<PlayerManager>(); } }
    protected ScoreManager scoreManager { get { return FindObjectOfType<ScoreManager>(); } }
    protected CameraManager cameraManager { get { return FindObjectOfType<CameraManager>(); } }
    protected CollisionManager collisionManager { get { return FindObjectOfType<CollisionManager>(); } }
    protected ColorManager colorManager { get { return FindObjectOfType<ColorManager>(); } }
    protected SoundManager soundManager { get { return FindObjectOfType<SoundManager>(); } }
}
