/*
 * Runs a weapon carousel with the same flow as the skin selector, keyed to SelectedWeapon and
 * OwnedWeaponIndices. Start loads state and shows select or buy for the equipped weapon. The move
 * methods step currentIndex within 0 to 18 and refresh those buttons. Update scales the viewed
 * weapon, slides Carousel and swaps the select sprite every frame. Equip and Purchase write back
 * through SaveData after LoadData has filled the fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSelector : MonoBehaviour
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
    /// Stores weapon indices; a zero entry marks a free slot, which also makes weapon 0 count as
    /// owned.
    /// </summary>
    public int[] unlockedIds = new int[19];
void Start()
    {
        LoadData();
        // Opens on the equipped weapon so the first frame shows it centred and enlarged.
        currentIndex = selectedIndex;
        bool owned=false;
        // Ownership is a plain membership test over all entries, in any order.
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
            // Sprite [1] marks the viewed weapon as already equipped; [0] is the normal select
            // look.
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
                // Each axis grows from 1.0 toward 1.7 in steps of at most 0.1 vector length, so
                // the change completes in 13 frames.
                items[i].gameObject.transform.localScale = Vector3.MoveTowards(items[i].gameObject.transform.localScale,new Vector3(1.7f,1.7f,1.7f),0.1f);
            }
            else
            {
                items[i].gameObject.transform.localScale = Vector3.MoveTowards(items[i].gameObject.transform.localScale,new Vector3(1.0f,1.0f,1.0f),0.1f);
            }
        }
        // The carousel targets x = currentIndex * -20, so weapon 18 sits at -360 and a one-step
        // move takes 10 frames at 2 units per frame.
        Carousel.transform.position = Vector3.MoveTowards(Carousel.gameObject.transform.position,new Vector3(currentIndex*-20f, 3.5f, 18),2f);    
    }
    public void MovePrevious()
    {
        currentIndex=currentIndex-1;
        // Clamped at the first weapon; no wrap-around.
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
        // 18 is the last index of the nineteen-slot owned array.
        if(currentIndex>18)
        {
            currentIndex=18;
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
    /// Equipping stores the viewed index and saves immediately.
    /// </summary>
    public void Equip()
    {
        selectedIndex=currentIndex;
        SaveData();
    }
    public void Purchase()
    {
        // Requires at least 2000 jinbi; otherwise the call does nothing.
        if(GameManager.gameManager.jinbi>=2000)
        {
            GameManager.gameManager.jinbi=GameManager.gameManager.jinbi-2000;
            for(int i=0;i<unlockedIds.Length;i++)
            {
                // Slot 0 never takes a purchase; the first later zero slot does. For example, with
                // {0,5,0,…} and currentIndex 7, slot 2 becomes 7.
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
                    // The bought weapon becomes the equipped one, and the save covers both
                    // changes.
                    selectedIndex=currentIndex;
                    SaveData();
                    break;
                }
            }
        }
    }
    public void LoadData()
    { 
      // GameManager reloads its save before the equipped weapon and owned list are read.
      GameManager.gameManager.LoadGame();
      selectedIndex=GameManager.gameManager.SelectedWeapon;
      unlockedIds=GameManager.gameManager.OwnedWeaponIndices;
    }

    public void SaveData()
    {
      // The owned list and equipped index are pushed back before SaveGame persists them.
      GameManager.gameManager.OwnedWeaponIndices=unlockedIds;
      GameManager.gameManager.SelectedWeapon=selectedIndex;

      GameManager.gameManager.SaveGame();
    }
}
