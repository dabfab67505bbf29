/*
 * Runs the whole scene as a per-frame state machine over menu, play, game over and tutorial. Each
 * change between them is animated by scaling a full-screen mask image over one second, timed by
 * the shared field t. Awake pools 20 path blocks, and resetGame lays down one start block. During
 * play, one block per frame is taken from the pool and placed above the last until 10 are active.
 * The button handlers only reset t and pick a fade-out state; Update carries out the rest. After
 * its seven automatic turns, the tutorial stores mode 7 and loads scene 2, and Start reads that
 * mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : ManagerBase 
{
    public enum GameState 
    {
        menuStartup,
        menuFadeIn,
        menu,
        menuFadeOutGame,
        menuFadeOutTutorial,
        gameFadeIn,
        game, 
        gameOver,
        gameOverFadeOut,
        tutorialFadeIn,
        tutorial,
        tutorialFadeOut
    };

    // Public objects
    public List<Sprite> cubeSprites = new List<Sprite>();
    /// <summary>
    /// Start gives it the sprite at index PlayerPrefs "cube", which is 0 when the key was never
    /// set.
    /// </summary>
    public SpriteRenderer playerSprite;

    public GameObject pathGO;

    /// <summary>
    /// Only the game value makes inGame return true.
    /// </summary>
    public GameManager.GameState gameState;

    // Panels
    public GameObject tutorialPanel;
    public GameObject menuPanel;

    public Text menuHiScoreText;
    public Text menuTotalGems;

    public Image maskImage;
    private float maskScale;

    // Path data
    private List<GameObject> pathList = new List<GameObject>();
    /// <summary>
    /// Position of the most recently placed block; spawnPath offsets the next block from it.
    /// </summary>
    private Vector3 pathPosition;
    /// <summary>
    /// Scale of the most recently placed block: 6 for the start block, then 8 for every spawned
    /// one.
    /// </summary>
    private float pathScale;
    private int spawnedTiles;

    // Gem Spawn Configuration
    [Header("Gem every nth tile")]
    public int spawnMod = 5;
    [Range(0, 100)]
    public int gemProbability = 20;
    [Header("Spawn gem randomly")]
    public bool gemRand = false;

    //Time variables
    private float t;
    /// <summary>
    /// Seconds between automatic tutorial turns, set to 1 when the tutorial starts.
    /// </summary>
    private float turnInterval;
    /// <summary>
    /// Automatic turns made so far in the tutorial; it stops at 7.
    /// </summary>
    private int tutcount;
    // Private methods
    
    void Awake()
    {
        // The mask starts fully grown and black.
        maskImage.transform.localScale = new Vector3(8, 8, 0);
        maskImage.color = Color.black;
        gameState = GameState.menuStartup;
        t = 0f;

        // Generate 20 game objects to be used as the path for the player
        for (int i = 0; i < 20; i++)
        {
            // Pooled blocks wait inactive far below the start position; getPathBlock hands out the
            // first inactive one.
            GameObject GO = Instantiate(pathGO, new Vector3(0, -40, 1), Quaternion.identity);
            GO.SetActive(false);
            pathList.Add(GO);
        }
    }
    void Start()
    {
        // Setup the for the main menu and the path, player, camera, etc
        playerSprite.sprite = cubeSprites[PlayerPrefs.GetInt("cube")];
        // Start runs before the first Update, so each branch below replaces the menuStartup state
        // set in Awake. The scene therefore opens with a fade-out into play or into the tutorial.
        resetGame();
        // Mode 7 is stored by tutorialFadeOut. It sends the player straight into play and is then
        // replaced by 2, which falls to the plain play branch on later loads.
        if(PlayerPrefs.GetInt("mode") == 1)
        {
            rulesClicked();
        } else if(PlayerPrefs.GetInt("mode") == 7)
        {
            playClicked();
            PlayerPrefs.SetInt("mode", 2);
        } else
        {
            playClicked();
        }
    }

    private void resetGame()
    {
        // Start game off in a good state
        spawnedTiles = 0;
        // These must be set before setupStartPath, which places the first block from them.
        pathPosition = new Vector3(0, 0, 1);
        pathScale = 6;
        playerManager.resetPlayer();
        scoreManager.clearScore();
        cameraManager.resetCamera();
        // Deactivating every block first means setupStartPath's getPathBlock returns the first
        // block in the list.
        clearPath();
        collisionManager.resetEnterExitCounter();
        setupStartPath();
    }

    private void clearPath()
    {
        foreach (GameObject GO in pathList)
        {
            GO.SetActive(false);
        }
    }

    /// <summary>
    /// This leaves exactly one active block, which spawnPath's count-of-1 check and
    /// menuFadeOutTutorial's search both rely on.
    /// </summary>
    private void setupStartPath()
    {
        // Create the first path to the player to start
        GameObject newPathBlock = getPathBlock();
        newPathBlock.GetComponent<SquareManager>().resetSquare();
        newPathBlock.transform.position = pathPosition;
        newPathBlock.transform.localScale = new Vector3(pathScale, pathScale, 1);
        newPathBlock.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // State machine to control the flow of the game
        menuHiScoreText.text = scoreManager.getHiScore().ToString();
        menuTotalGems.text = PlayerPrefs.GetInt("coins").ToString();
        switch (gameState)
        {
            case GameState.menuStartup:
                if (t < 1)
                {
                    t += Time.deltaTime;
                    // Brightness rises from 0 to 1 over one second, so the black mask fades to
                    // white.
                    float brightness = easyEasing.linearTween(t, 0, 1, 1);
                    maskImage.color = new Color(brightness, brightness, brightness, 1);
                }
                else
                {
                    gameState = GameState.menuFadeIn;
                    t = 0;
                }
                
                break;
            case GameState.menuFadeIn:
                if (t < 1)
                {
                    t += Time.deltaTime;
                    // With start 8 and change -8, the mask shrinks from scale 8 to 0 over one
                    // second.
                    float _maskScale = easyEasing.easeOutQuad(t, 8, -8, 1);
                    maskImage.transform.localScale = new Vector3(_maskScale, _maskScale, 1);
                }
                else
                {
                    menuPanel.SetActive(true);
                    // t is left at its end value here; playClicked and rulesClicked set it back to
                    // 0 before the next fade.
                    gameState = GameState.menu;
                }
                break;
            case GameState.menu:
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // Escape is only checked while the menu is showing.
                    exitClicked();
                }
                break;
            case GameState.menuFadeOutGame:
                if (t < 1)
                {
                    t += Time.deltaTime;
                    // With start 0 and change 8, the mask grows back to scale 8 and covers the
                    // screen.
                    float _maskScale = easyEasing.easeOutQuad(t, 0, 8, 1);
                    maskImage.transform.localScale = new Vector3(_maskScale, _maskScale, 1);
                }
                else
                {
                    t = 0;
                    menuPanel.SetActive(false);
                    gameState = GameState.gameFadeIn;
                    colorManager.resetColor();
                }
                break;
            case GameState.gameFadeIn:
                if (t < 1)
                {
                    t += Time.deltaTime;
                    float _maskScale = easyEasing.easeOutQuad(t, 8, -8, 1);
                    maskImage.transform.localScale = new Vector3(_maskScale, _maskScale, 1);
                } else
                {
                    gameState = GameState.game;
                    // The player starts moving only after the mask has fully shrunk.
                    playerManager.awakePlayer();
                    t = 0;
                }

                break;
            case GameState.game:
                
                // If there isn't enough tiles on the screen then spawn some more
                if (getPathCount() < 10)
                {
                    spawnPath();
                }
                // The mask is held at scale 0 every frame while playing.
                maskImage.transform.localScale = new Vector3(0, 0, 1);
                break;
            case GameState.gameOver:
                // The freeze is repeated every frame of the one-second pause.
                playerManager.freezePlayer();
                if (t < 1)
                {
                    t += Time.deltaTime;
                }
                else
                {
                    resetGame();

                    print("hereeeee");

                    gameState = GameState.gameOverFadeOut;
                    t = 0;

                    Advertisements.Instance.HideBanner();
                    // The "adam" counter goes 0, 1, 2 over game overs and this branch never
                    // changes it once it is 2. Starting from an unset key, the interstitial
                    // therefore appears from the third game over onward.
                    if(PlayerPrefs.GetInt("adam") == 2)
                    {
                        Advertisements.Instance.ShowInterstitial();
                    } else
                    {
                        PlayerPrefs.SetInt("adam", PlayerPrefs.GetInt("adam") + 1);
                    }
                }

                break;
            case GameState.gameOverFadeOut:
                if (t < 1)
                {
                    t += Time.deltaTime;
                    float _maskScale = easyEasing.easeOutQuad(t, 0, 8, 1);
                    maskImage.transform.localScale = new Vector3(_maskScale, _maskScale, 1);
                } else
                {
                    t = 0;
                    // The menu panel is shown before menuFadeIn shrinks the mask, so the menu is
                    // revealed under it.
                    resetGame();
                    menuPanel.SetActive(true);
                    gameState = GameState.menuFadeIn;
                }

                break;
            case GameState.menuFadeOutTutorial:
                if (t < 1)
                {
                    t += Time.deltaTime;
                    float _maskScale = easyEasing.easeOutQuad(t, 0, 8, 1);
                    maskImage.transform.localScale = new Vector3(_maskScale, _maskScale, 1);
                }
                else
                {
                    t = 0;
                    menuPanel.SetActive(false);
                    tutorialPanel.SetActive(true);
                    gameState = GameState.tutorialFadeIn;
                    colorManager.resetColor();
                    

                    // After resetGame the only active block is the start block, so that block is
                    // found and stretched to 10 by 17 for the tutorial. If no block were active,
                    // Find would return null.
                    GameObject cubePath = pathList.Find(o =>
                    {
                        return o.activeInHierarchy;
                    });
                    cubePath.transform.localScale = new Vector3(10, 17, 1);
                }
                break;
            case GameState.tutorialFadeIn:
                if (t < 1)
                {
                    t += Time.deltaTime;
                    float _maskScale = easyEasing.easeOutQuad(t, 8, -8, 1);
                    maskImage.transform.localScale = new Vector3(_maskScale, _maskScale, 1);
                }
                else
                {
                    // The speed must be set before resetPlayer, because resetPlayer builds the
                    // direction vector from it.
                    playerManager.setSpeed(3);
                    playerManager.resetPlayer();
                    playerManager.awakePlayer();
                  
                    tutcount = 0;
                    turnInterval = 1;
                    t = 0;
                    gameState = GameState.tutorial;
                }
                
                break;
            case GameState.tutorial:
                // Seven automatic turns, one per second (turnInterval = 1). Subtracting instead of
                // zeroing keeps leftover time, so turns stay one second apart.
                if(tutcount < 7)
                {
                    t += Time.deltaTime;
                    if (t >= turnInterval)
                    {
                        playerManager.turnPlayer();
                        tutcount += 1;
                        t -= turnInterval;
                    }
                } else
                {
                    
                    t = 0;
                    // Stopping the player here leaves it still while the mask grows over it.
                    playerManager.freezePlayer();
                    
                    gameState = GameState.tutorialFadeOut;
                }
                break;
            case GameState.tutorialFadeOut:
                if (t < 1)
                {
                    t += Time.deltaTime;
                    float _maskScale = easyEasing.easeOutQuad(t, 0, 8, 1);
                    maskImage.transform.localScale = new Vector3(_maskScale, _maskScale, 1);
                } else
                {
                    // Start checks mode 7 to go straight into play and then stores 2.
                    PlayerPrefs.SetInt("mode", 7);
                    SceneManager.LoadScene(2);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each new block has scale 8. With a previous scale of 6, maxShift = 6 and maxRise = 7; after
    /// that, maxShift = 7 and maxRise = 8. The block is raised by maxRise-1 to maxRise and shifted
    /// sideways by up to maxShift.
    /// </summary>
    private void spawnPath()
    {
        // Spawn the next path block above the previous one

        GameObject newPathBlock = getPathBlock();
        // Pooled blocks are reused, so each one is reset before its gems are added.
        newPathBlock.GetComponent<SquareManager>().resetSquare();

        int scale = 8;

        newPathBlock.transform.localScale = new Vector3(scale, scale, 1);
        
        float maxShift = ((pathScale + scale) / 2) - 1;
        float maxRise = ((pathScale + scale) / 2);
        // The first block after the start block always goes maxShift to the left. Later blocks pick
        // a side at random, since Range(0, 2) gives 0 or 1.
        if (getPathCount() == 1)
        {
            newPathBlock.transform.position = (pathPosition + new Vector3(-maxShift, Random.Range(maxRise - 1, maxRise), 0));
            
        }
        else
        {
            // A side is picked only after the first spawned block, because later blocks may go
            // either way.
            int side = Random.Range(0, 2);
            
            if (side == 1)
            {
                // Side 1 shifts left by 0 to maxShift; with maxShift 7, the x offset is between -7
                // and 0.
                newPathBlock.transform.position = (pathPosition + new Vector3(Random.Range(-maxShift, 0), Random.Range(maxRise - 1, maxRise), 0));
            } else
            {
                newPathBlock.transform.position = (pathPosition + new Vector3(Random.Range(0, maxShift), Random.Range(maxRise - 1, maxRise), 0));
            }          
        }

        // Counts blocks spawned since the last resetGame.
        spawnedTiles += 1;

        // Range(0, 6) gives 0 to 5, so a block carries extraGems + 1 gems. Each count from 1 to 6
        // has a chance of 1/6.
        int extraGems = UnityEngine.Random.Range(0, 6);

        if (extraGems == 5)
        {

            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
        }
        else if (extraGems == 4)
        {
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
        }
        else if (extraGems == 3)
        {
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
        }
        else if (extraGems == 2)
        {
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
        }
        else if (extraGems == 1)
        {
            newPathBlock.GetComponent<SquareManager>().spawnGem();
            newPathBlock.GetComponent<SquareManager>().spawnGem();
        }
        else
        {
            newPathBlock.GetComponent<SquareManager>().spawnGem();
        }


        // The block is activated last, so the getPathCount check above did not count it. A count
        // of 1 there therefore means only the start block was active.
        newPathBlock.SetActive(true);

        // Update previous path information
        pathPosition = newPathBlock.transform.position;
        pathScale = scale;
    }

    private int getPathCount()
    {
        // Counts blocks that are active in the hierarchy; the pool size caps this at 20.
        return pathList.FindAll(o =>
        {
            return o.activeInHierarchy;
        }).Count;
    }

    private GameObject getPathBlock()
    {
        // Returns null when all 20 blocks are active, and callers would then fail on GetComponent.
        return pathList.Find(o =>
        {
            return !o.activeInHierarchy;
        });

    }

    private void clearGems()
    {
        GameObject[] gems;
        // FindGameObjectsWithTag returns only active objects, so gems already hidden on pickup are
        // not destroyed here. Destroy takes effect at the end of the frame.
        gems = GameObject.FindGameObjectsWithTag("Gem");
        foreach(GameObject GO in gems)
        {
            Destroy(GO);
        }
    }

    // Public methods
    public bool inGame()
    {
        //If the game state is not the menu then you are in game
        if(gameState == GameState.game)
        {
            // Fades, game over and the tutorial all return false; only active play counts.
            return true;
        }
        else
        {
            return false;
        }
    }

    // Events
    public void playClicked()
    {
        // The fade-out timer must restart from 0, or the mask would jump to its end scale.
        t = 0;
        playerManager.resetPlayer();
        // Gems are removed here; the path itself is reset later by resetGame.
        clearGems();
        gameState = GameManager.GameState.menuFadeOutGame;
        
    }

    public void rulesClicked()
    {
        t = 0;
        playerManager.resetPlayer();
        gameState = GameManager.GameState.menuFadeOutTutorial;
    }

    public void exitClicked()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
}
