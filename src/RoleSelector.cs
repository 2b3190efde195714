/*
 * Browses roles 0 to 8 on a sliding track. It shows a select button for owned roles and a buy
 * button for the rest, and selecting or buying writes through GameManager to the save file.
 * Ownership means a role's index appears in OwnedRoleIndices, where 0 marks an empty slot from
 * index 1 on. Update animates scale, the active models and the track position toward CurrentIndex
 * every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class RoleSelector : MonoBehaviour
{
    public GameObject RoleTrack;
    public int CurrentIndex;
    public GameObject SelectButton;
    public GameObject BuyButton;
    public GameObject ssym;
    public GameObject[] RoleItems;
    public Sprite[] SelectSprites;
    public GameObject[] IdleRoles;
    public GameObject[] ActiveRoles;
    //角色购买情况
    public int[] OwnedRoleIndices;
    public int SelectedRole;
    private void Start()
    {
        // Reloads the save file first, so the browser starts on the saved role with the saved
        // ownership.
        LoadSelection();
        CurrentIndex = SelectedRole;
        bool owned = false;
        // Unused slots hold 0, so role 0 counts as owned while any slot is still empty.
        for (int i = 0; i < OwnedRoleIndices.Length; i++)
        {
            if (OwnedRoleIndices[i] == CurrentIndex)
            {
                owned = true;
            }
        }
        if (owned)
        {
            SelectButton.SetActive(true);
            BuyButton.SetActive(false);
            ssym.SetActive(false);
        }
        else
        {
            SelectButton.SetActive(false);
            BuyButton.SetActive(true);
            ssym.SetActive(true);
        }
    }
    private void Update()
    {
        // Sprite 1 marks the role that is already selected.
        if (SelectedRole == CurrentIndex)
        {
            SelectButton.GetComponent<Image>().sprite = SelectSprites[1];
        }
        else
        {
            SelectButton.GetComponent<Image>().sprite = SelectSprites[0];
        }
        for (int i = 0; i < RoleItems.Length; i++)
        {
            if (i == CurrentIndex)
            {
                // Scale moves at most 0.1 per frame toward 1.7 for the current item and toward 1
                // for the others. Only the current role's active model and its Animator run.
                RoleItems[i].gameObject.transform.localScale = Vector3.MoveTowards(RoleItems[i].gameObject.transform.localScale, new Vector3(1.7f, 1.7f, 1.7f), 0.1f);
                IdleRoles[i].SetActive(false);
                ActiveRoles[i].SetActive(true);
                ActiveRoles[i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
            }
            else
            {
                RoleItems[i].gameObject.transform.localScale = Vector3.MoveTowards(RoleItems[i].gameObject.transform.localScale, new Vector3(1f, 1f, 1f), 0.1f);
                IdleRoles[i].SetActive(true);
                ActiveRoles[i].SetActive(false);
                ActiveRoles[i].transform.GetChild(0).GetComponent<Animator>().enabled = false;
            }
        }
        // The track's x is CurrentIndex times -20, so index 3 heads for -60 at up to 2 units per
        // frame.
        RoleTrack.transform.position = Vector3.MoveTowards(RoleTrack.gameObject.transform.position, new Vector3(CurrentIndex * -20, 3.5f, 18f), 2f);
    }
    public void MoveLeft()
    {
        CurrentIndex--;
        // Clamped at 0. MoveRight clamps at 8, matching nine roles.
        if (CurrentIndex < 0)
        {
            CurrentIndex = 0;
        }
        bool owned = false;
        for (int i = 0; i < OwnedRoleIndices.Length; i++)
        {
            if (OwnedRoleIndices[i] == CurrentIndex)
            {
                owned = true;
            }
        }
        if (owned)
        {
            SelectButton.SetActive(true);
            BuyButton.SetActive(false);
            ssym.SetActive(false);
        }
        else
        {
            SelectButton.SetActive(false);
            BuyButton.SetActive(true);
            ssym.SetActive(true);
        }
    }
    public void MoveRight()
    {
        CurrentIndex++;
        if (CurrentIndex > 8)
        {
            CurrentIndex = 8;
        }
        bool owned = false;
        Debug.Log(OwnedRoleIndices.Length);
        for (int i = 0; i < OwnedRoleIndices.Length; i++)
        {
            if (OwnedRoleIndices[i] == CurrentIndex)
            {
                owned = true;
            }
        }
        if (owned)
        {
            SelectButton.SetActive(true);
            BuyButton.SetActive(false);
            ssym.SetActive(false);
        }
        else
        {
            SelectButton.SetActive(false);
            BuyButton.SetActive(true);
            ssym.SetActive(true);
        }
    }
    public void SelectRole()
    {
        SelectedRole = CurrentIndex;
        SaveSelection();
    }
    public void BuyRole()
    {
        // A role costs 1000 coins, taken straight from GameManager's total.
        if (GameManager.gameManager.jinbi >= 1000)
        {
            GameManager.gameManager.jinbi -= 1000;
            for (int i = 0; i < OwnedRoleIndices.Length; i++)
            {
                // Takes the first empty slot after slot 0, which is never written here. The bought
                // role is then selected at once, and saving stores both the new ownership and the
                // lowered coin total.
                if (i != 0 && OwnedRoleIndices[i] == 0)
                {
                    OwnedRoleIndices[i] = CurrentIndex;
                    bool owned = false;
                    Debug.Log(OwnedRoleIndices.Length);
                    for (int j = 0; j < OwnedRoleIndices.Length; j++)
                    {
                        if (OwnedRoleIndices[j] == CurrentIndex)
                        {
                            owned = true;
                        }
                    }
                    if (owned)
                    {
                        SelectButton.SetActive(true);
                        BuyButton.SetActive(false);
                        ssym.SetActive(false);
                    }
                    else
                    {
                        SelectButton.SetActive(false);
                        BuyButton.SetActive(true);
                        ssym.SetActive(true);
                    }
                    SelectedRole = CurrentIndex;
                    SaveSelection();

                    break;
                }
            }
        }
    }
    public void LoadSelection()
    {        
        // Reloads the save file so this browser reads what is on disk.
        GameManager.gameManager.LoadGame();
        SelectedRole = GameManager.gameManager.SelectedRole;
        OwnedRoleIndices = GameManager.gameManager.OwnedRoleIndices;
    }
    public void SaveSelection()
    {
        // Pushes the choice into GameManager before SaveGame, because SaveGame writes
        // GameManager's fields, not these.
        GameManager.gameManager.OwnedRoleIndices = OwnedRoleIndices;
        GameManager.gameManager.SelectedRole = SelectedRole;
        GameManager.gameManager.SaveGame();
    }

}
