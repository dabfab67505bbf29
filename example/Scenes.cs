/*
 * Builds each scene in code when Engine.Load calls buildScene, wiring every script's public fields
 * directly to the objects made for them. Make registers each object with the engine in creation
 * order. Engine holds back Wake while loading, so no Awake runs until the whole scene exists. In
 * the menu scene, twelve shop slots and three level buttons hang under LevelSelectMenu. The game
 * scene's Gem and Path are kept outside the scene as templates to clone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three scenes of the build, made in code with the fields the editor would set.
/// </summary>
public static class Scenes
{
    public static void Setup()
    {
        Engine.sceneNames = new[] { "AdScene", "MenuScene", "Game" };
        // The cast gives the conditional a delegate type. Index 0 builds the consent scene, 1 the
        // menu, and any other index the game, matching the order of sceneNames.
        Engine.buildScene = index => (index == 0 ? (System.Action)ConsentScene : index == 1 ? MenuScene : GameScene)();
    }

    static void ConsentScene()
    {
        AdScene consent = Make("AdScene").AddComponent<AdScene>();
        consent.panelQ = Make("panelQ");
        consent.rB = Make("rB", null, false);
    }

    static void MenuScene()
    {
        Make("SimpleUI").AddComponent<SimpleUI>();
        Image fade = Make("FadeScreen").AddComponent<Image>();
        fade.color = Color.black;

        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.FadeScreen = fade;
        // Panels start inactive at zero scale, so they appear only once something such as
        // SimpleUI.ScaleTo grows them.
        menu.LevelSelectMenu = Panel("LevelSelectMenu");
        menu.CreditsMenu = Panel("CreditsMenu");
        menu.warningBox = Panel("warningBox");
        menu.message = Make("message", menu.warningBox).AddComponent<Text>();
        menu.AdPanel = Make("AdPanel", null, false);
        menu.textAd = Make("textAd", menu.AdPanel);
        menu.leaderBut = Make("leaderBut", null, false);

        CharacterManager shop = Make("CharacterManager").AddComponent<CharacterManager>();
        shop.audioS = shop.gameObject.AddComponent<AudioSource>();
        shop.coinAmount = Make("coinAmount").AddComponent<Text>();
        shop.menu = menu.LevelSelectMenu;
        shop.CreditsMenu = menu.CreditsMenu;
        shop.itemii = new ItemItem[12];
        shop.gameImage = new Image[12];
        shop.priceText = new Text[12];
        for (int i = 0; i < 12; i++)
        {
            // Fills the public fields pic0 to pic11 by name. If one is missing, GetField returns
            // null and the scene build throws.
            typeof(CharacterManager).GetField("pic" + i).SetValue(shop, new Sprite { name = "cube" + i });
            // Slots are named "1" to "12", and each holds its buttons, lock picture and price text
            // as children.
            GameObject slot = Make((i + 1).ToString(), menu.LevelSelectMenu);
            ItemItem item = shop.itemii[i] = slot.AddComponent<ItemItem>();
            item.buyBut = Make("buyBut", slot);
            item.play = Make("play", slot, false);
            item.lockPic = Make("lockPic", slot);
            item.useBut = Make("useBut", slot, false);
            shop.gameImage[i] = slot.AddComponent<Image>();
            shop.priceText[i] = Make("price", slot).AddComponent<Text>();
        }

        LevelMenu levels = Make("LevelMenu").AddComponent<LevelMenu>();
        levels.FadeScreen = fade;
        levels.LevelButtons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            levels.LevelButtons[i] = Make("Level" + (i + 1), menu.LevelSelectMenu);
            Make("Lock", levels.LevelButtons[i]);
        }
    }

    static void GameScene()
    {
        // Gem and Path stay outside the scene, so only their Instantiate clones take part. The
        // clones copy the tag, the half-size scale and the components.
        GameObject gem = Prefab("Gem");
        gem.tag = "Gem";
        gem.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        gem.AddComponent<Collider>();
        gem.AddComponent<gemScript>();
        GameObject path = Prefab("Path");
        path.AddComponent<Collider>();
        path.AddComponent<SquareManager>().gem = gem;

        GameObject camera = Make("Main Camera");
        // CameraManager keeps this position as its offset from the player, so the camera stays 10
        // units behind it.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraManager>();
        camera.AddComponent<ColorManager>().colors = new List<Color> { new Color(0.4f, 0.7f, 0.9f, 1), new Color(0.9f, 0.6f, 0.4f, 1), new Color(0.5f, 0.8f, 0.5f, 1) };

        GameObject player = Make("Player");
        // The Rigidbody makes the Player the moving side of each overlap check, so its
        // CollisionManager gets OnTriggerEnter and OnTriggerExit for whatever it touches.
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<PlayerManager>();
        player.AddComponent<CollisionManager>();
        Make("Trail", player).AddComponent<TrailRenderer>();

        GameObject managers = Make("Managers");
        managers.AddComponent<ScoreManager>();
        SoundManager sound = managers.AddComponent<SoundManager>();
        sound.audioSource = managers.AddComponent<AudioSource>();
        // Clip lengths only set how long AudioSource.isPlaying stays true after Play.
        sound.turnSound = new AudioClip { length = 0.2f };
        sound.gemSound = new AudioClip { length = 0.3f };

        GameManager game = Make("GameManager").AddComponent<GameManager>();
        // These sprites have the same names, cube0 to cube11, as the menu's pic sprites.
        game.cubeSprites = Enumerable.Range(0, 12).Select(i => new Sprite { name = "cube" + i }).ToList();
        game.playerSprite = player.AddComponent<SpriteRenderer>();
        game.pathGO = path;
        game.tutorialPanel = Make("tutorialPanel", null, false);
        game.menuPanel = Make("menuPanel", null, false);
        game.menuPanel.AddComponent<AfterGame>();
        game.menuHiScoreText = Make("menuHiScoreText", game.menuPanel).AddComponent<Text>();
        game.menuTotalGems = Make("menuTotalGems", game.menuPanel).AddComponent<Text>();
        game.maskImage = Make("maskImage").AddComponent<Image>();
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        // A null parent leaves the object at the root. During a load, the Wake that
        // SetActive(true) triggers does nothing.
        made.transform.parent = parent?.transform;
        made.SetActive(active);
        return made;
    }

    static GameObject Panel(string name)
    {
        GameObject panel = Make(name, null, false);
        panel.transform.localScale = Vector3.zero;
        return panel;
    }

    // A prefab is an asset: it takes no part in the scene, only its clones do.
    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // The constructor registers every new object with the engine, so the template has to be
        // taken back out.
        Engine.objects.Remove(prefab);
        return prefab;
    }
}
