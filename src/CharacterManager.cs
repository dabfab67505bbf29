/*
 * Runs the skin shop. On first launch it resets the coins and mode prefs. It then builds twelve
 * skins from fixed prices and their saved skinState prefs, and MakeItem sets the sprite, price
 * label and buttons for each one. Buy and play buttons turn their own numeric name into a skin
 * index. Buying takes coins from the "coins" pref and saves the skin as owned. Playing stores the
 * skin in "cube" and loads scene 2. The itemii, gameImage and priceText arrays must follow the
 * skins' index order and have at least twelve entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterManager : MonoBehaviour {

    public Sprite pic0;
    public Sprite pic1;
    public Sprite pic2;
    public Sprite pic3;
    public Sprite pic4;
    public Sprite pic5;
    public Sprite pic6;
    public Sprite pic7;
    public Sprite pic8;
    public Sprite pic9;
    public Sprite pic10;
    public Sprite pic11;
    public ItemItem[] itemii;
    public GameObject menu;
    public GameObject CreditsMenu;

    /// <summary>
    /// Copy of the "coins" pref, refreshed every frame in Update; BuyItem compares prices against
    /// it and writes it back.
    /// </summary>
    private int money;

    public AudioSource audioS;
    
    public Text coinAmount;
    
    public Image[] gameImage;
    public Text [] priceText;

    List<CubeSkinItem> skinItem = new List<CubeSkinItem>();

    void Start()
    {
        // An unset "setup" reads as 0, so only the first run, or a run after the prefs are
        // cleared, enters here; storing 3 skips it afterwards.
        if(PlayerPrefs.GetInt("setup") != 3)
        {
            PlayerPrefs.SetInt("setup", 3);
            RulesMode(true);
            PlayerPrefs.SetInt("coins", 0);
           
        }
        else
        {
            RulesMode(false);
        }


        // Skin 0 defaults to state 1, so it is owned from the start; every other skin defaults to
        // 0 (locked) until bought.
        skinItem.Add(new CubeSkinItem(pic0, 0, PlayerPrefs.GetInt("skinState0", 1), 0));
        skinItem.Add(new CubeSkinItem(pic1, 10, PlayerPrefs.GetInt("skinState1", 0), 1));
        skinItem.Add(new CubeSkinItem(pic2, 30, PlayerPrefs.GetInt("skinState2", 0), 2));
        skinItem.Add(new CubeSkinItem(pic3, 100, PlayerPrefs.GetInt("skinState3", 0), 3));
        skinItem.Add(new CubeSkinItem(pic4, 200, PlayerPrefs.GetInt("skinState4", 0), 4));
        skinItem.Add(new CubeSkinItem(pic5, 300, PlayerPrefs.GetInt("skinState5", 0), 5));
        skinItem.Add(new CubeSkinItem(pic6, 500, PlayerPrefs.GetInt("skinState6", 0), 6));
        skinItem.Add(new CubeSkinItem(pic7, 700, PlayerPrefs.GetInt("skinState7", 0), 7));
        skinItem.Add(new CubeSkinItem(pic8, 1000, PlayerPrefs.GetInt("skinState8", 0), 8));
        skinItem.Add(new CubeSkinItem(pic9, 2000, PlayerPrefs.GetInt("skinState9", 0), 9));
        skinItem.Add(new CubeSkinItem(pic10, 3500, PlayerPrefs.GetInt("skinState10", 0), 10));
        skinItem.Add(new CubeSkinItem(pic11, 5000, PlayerPrefs.GetInt("skinState11", 0), 11));

        MakeItem();
       
        
    }

    void Update()
    {
        money = PlayerPrefs.GetInt("coins");

        coinAmount.text = PlayerPrefs.GetInt("coins").ToString();
    }

    public void MakeItem()
    {
        foreach (CubeSkinItem p in skinItem)
        {
            // A state of 1 or more means owned: the sprite is shown, the price is blanked and the
            // buttons switch to the owned layout.
            if(p.boughtitem >= 1)
            {
                gameImage[p.number].sprite = p.image;
                priceText[p.number].text = string.Empty;
                // BuyButOnOff flips the layout based on the buy button's current state, so it
                // relies on each item starting with its buy button active.
                itemii[p.number].BuyButOnOff();
            }
            else
            {
                priceText[p.number].text = p.price.ToString();
            }
        }
    }

    public void PlayGame(GameObject button)
    {
        audioS.Play();
        // A button named "1" maps to skin index 0; a name that is not a number makes int.Parse
        // throw.
        int x = int.Parse(button.name) - 1;

        // Locked skins do nothing here: no sound check, scene load or pref change.
        if (skinItem[x].boughtitem >= 1)
        {
            Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
            SceneManager.LoadScene(2);
            PlayerPrefs.SetInt("cube", x);
        }

    }

    public void RulesMode(bool mode)
    {
        if (mode)
        {
            // First-run defaults: mode 1 and skin 0 selected.
            PlayerPrefs.SetInt("mode", 1);
            PlayerPrefs.SetInt("cube", 0);
        }
        else
        {
            PlayerPrefs.SetInt("mode", 0);
        }
    }

    public void BuyItem(GameObject button)
    {
        int x = int.Parse(button.name) - 1;

        // An equal amount is enough, e.g. 30 coins buys the price-30 skin and leaves 0.
        if (skinItem[x].price <= money)
        {
            // An already owned skin costs nothing and changes nothing.
            if (skinItem[x].boughtitem <= 0)
            {
                PlayerPrefs.SetInt("skinState" + x.ToString(), 1);

                money = money - skinItem[x].price;
                PlayerPrefs.SetInt("coins", money);

                priceText[x].text = string.Empty;
                itemii[x].BuyButOnOff();
                gameImage[x].sprite = skinItem[x].image;
                // Updating the in-memory item keeps PlayGame consistent without reloading the
                // prefs.
                skinItem[x].boughtitem = 1;

               
            }
        }
        else
        {
            // Not enough coins opens the CreditsMenu panel instead.
            SimpleUI.Instance.ScaleTo(CreditsMenu, Vector3.one, 0.5f);
        }
    }
}

/// <summary>
/// Data for one skin: its sprite, price, owned state (1 or more means owned) and its index into the
/// UI arrays.
/// </summary>
public class CubeSkinItem : MonoBehaviour {

    public Sprite image;
    public int price;
    public int boughtitem;
    public int number;

    public CubeSkinItem(Sprite newImage, int newPrice, int isBought, int thisNum)
    {
        image = newImage;
        price = newPrice;
        boughtitem = isBought;
        number = thisNum;
    }
}

public class ItemItem : MonoBehaviour
{
    public GameObject buyBut;
    public GameObject play;
    public GameObject lockPic;
    public GameObject useBut;
    /// <summary>
    /// Swaps four objects between the locked layout (buy button and lock picture) and the owned
    /// layout (use and play buttons), based on whether buyBut is active.
    /// </summary>
    public void BuyButOnOff()
    {
        if (buyBut.activeSelf)
        {
            useBut.SetActive(true);
            buyBut.SetActive(false);
            play.SetActive(true);
            lockPic.SetActive(false);
        }
        else
        {
            useBut.SetActive(false);
            buyBut.SetActive(true);
            play.SetActive(false);
            lockPic.SetActive(true);
        }
    }
}
