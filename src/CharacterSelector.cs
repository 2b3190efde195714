/*
 * Runs a skin carousel that loads saved state, lets the player browse, equip and buy skins, and
 * saves the result. Start loads the owned list and equipped index through GameManager.
 * MovePrevious and MoveNext step currentIndex and choose between the select button and the buy
 * button with its locked mark. Update animates every frame: it scales the viewed item up, slides
 * Carousel toward it and swaps the select sprite when the viewed item is equipped. Equip and
 * Purchase persist through SaveData, so LoadData must have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelector : MonoBehaviour
{
    public GameObject Carousel;
    public int currentIndex;
    public GameObject selectButton;
    public GameObject buyButton;
    public GameObject lockedMark;
    public GameObject[] items;
    public Sprite[] buttonSprites;
    public int selectedIndex;
    /// <summary>
    /// Holds skin indices, not flags. Zero doubles as an empty slot, so index 0 matches any unused
    /// entry and is always shown as owned.
    /// </summary>
    public int[] unlockedIds = new int[7];
void Start()
    {
        LoadData();
        // Opens on the equipped item, then shows the buttons that fit its ownership.
        currentIndex = selectedIndex;
        bool owned=false;
        // Linear search of the owned list; a duplicate entry only sets the flag again.
        for(int i=0;i<unlockedIds.Length;i++)
        {
            if(unlockedIds[i]==currentIndex)
            {
              owned=true;  
            }
        }
        if(owned==true)
        {
            selectButton.SetActive(true);
            buyButton.SetActive(false);
            lockedMark.SetActive(false);
        }
        else
        {
            selectButton.SetActive(false);
            buyButton.SetActive(true);
            lockedMark.SetActive(true);
        }
    }
    void Update()
    { 
        if(selectedIndex==currentIndex)
        {
            // buttonSprites needs at least two entries: [1] marks the viewed item as equipped and
            // [0] is the plain select look.
            selectButton.GetComponent<Image>().sprite=buttonSprites[1];
        }
        else
        {
            selectButton.GetComponent<Image>().sprite=buttonSprites[0];
        }
        
        for(int i=0;i<items.Length;i++)
        {
            if(i==currentIndex)
            {
                // MoveTowards limits the change to 0.1 in vector length per frame, so growing from
                // scale 1.0 to 1.7 on all axes (length about 1.21) takes 13 frames.
                items[i].gameObject.transform.localScale = Vector3.MoveTowards(items[i].gameObject.transform.localScale,new Vector3(1.7f,1.7f,1.7f),0.1f);
            }
            else
            {
                items[i].gameObject.transform.localScale = Vector3.MoveTowards(items[i].gameObject.transform.localScale,new Vector3(1.0f,1.0f,1.0f),0.1f);
            }
        }
        // Items sit 20 units apart, so index 3 targets x = -60. At up to 2 units per frame, one
        // step of 20 takes 10 frames once y and z have settled.
        Carousel.transform.position = Vector3.MoveTowards(Carousel.gameObject.transform.position,new Vector3(currentIndex*-20f, 3.5f, 18),2f);    
    }
    public void MovePrevious()
    {
        currentIndex=currentIndex-1;
        // Clamped at the first item; browsing does not wrap around.
        if(currentIndex<0)
        {
            currentIndex=0;
        }
        bool owned=false;
        for(int i=0;i<unlockedIds.Length;i++)
        {
            if(unlockedIds[i]==currentIndex)
            {
              owned=true;  
            }
        }
        if(owned==true)
        {
            selectButton.SetActive(true);
            buyButton.SetActive(false);
            lockedMark.SetActive(false);
        }
        else
        {
            selectButton.SetActive(false);
            buyButton.SetActive(true);
            lockedMark.SetActive(true);
        }
    }
    public void MoveNext()
    {
        currentIndex=currentIndex+1;
        // The upper bound of 6 matches the seven-slot default size of unlockedIds.
        if(currentIndex>6)
        {
            currentIndex=6;
        }
        bool owned=false;
        for(int i=0;i<unlockedIds.Length;i++)
        {
            if(unlockedIds[i]==currentIndex)
            {
              owned=true;  
            }
        }
        if(owned==true)
        {
            selectButton.SetActive(true);
            buyButton.SetActive(false);
            lockedMark.SetActive(false);
        }
        else
        {
            selectButton.SetActive(false);
            buyButton.SetActive(true);
            lockedMark.SetActive(true);
        }
    }
    /// <summary>
    /// Ownership is not checked here; the move methods hide the select button for unowned items.
    /// </summary>
    public void Equip()
    {
        selectedIndex=currentIndex;
        SaveData();
    }
    public void Purchase()
    {
        // A purchase costs 2000 jinbi; with less, nothing changes.
        if(GameManager.gameManager.jinbi>=2000)
        {
            GameManager.gameManager.jinbi=GameManager.gameManager.jinbi-2000;
            for(int i=0;i<unlockedIds.Length;i++)
            {
                // Slot 0 is skipped, and the first later zero slot takes the viewed index. For
                // example, with {0,2,0,0,0,0,0} and currentIndex 4, slot 2 becomes 4.
                if(i!=0&&unlockedIds[i]==0)
                {
                    unlockedIds[i]=currentIndex;
                    bool owned=false;
                    Debug.Log(unlockedIds.Length);
                    for(int n=0;n<unlockedIds.Length;n++)
                    {
                        if(unlockedIds[n]==currentIndex)
                        {
                    owned=true;  
                        }
                    }
                    if(owned==true)
                    {
                        selectButton.SetActive(true);
                        buyButton.SetActive(false);
                        lockedMark.SetActive(false);
                    }
                    else
                    {
                        selectButton.SetActive(false);
                        buyButton.SetActive(true);
                        lockedMark.SetActive(true);
                    }
                    // Buying also equips the item, and the break stops after one slot is filled.
                    selectedIndex=currentIndex;
                    SaveData();
                    break;
                }
            }
        }
    }
    public void LoadData()
    { 
      // LoadGame runs first so SelectedSkin and OwnedSkinIndices reflect the stored save before
      // they are read.
      GameManager.gameManager.LoadGame();
      selectedIndex=GameManager.gameManager.SelectedSkin;
      unlockedIds=GameManager.gameManager.OwnedSkinIndices;
    }

    public void SaveData()
    {
      // Both values are handed back before SaveGame, so the stored save holds the latest purchase
      // or equip.
      GameManager.gameManager.OwnedSkinIndices=unlockedIds;
      GameManager.gameManager.SelectedSkin=selectedIndex;

      GameManager.gameManager.SaveGame();
    }
}
