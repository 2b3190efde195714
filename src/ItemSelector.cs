/*
 * Lets the player pick one of several item buttons, moving a marker onto the pick and copying its
 * sprite into a preview image each frame. Start restores the saved index from GameManager and
 * unlocks owned buttons. SelectItem saves the newly chosen index back through GameManager.
 */
using UnityEngine;
using Tianti;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemSelector : MonoBehaviour
{
    public GameObject DetailPanel;
    public GameObject[] ItemButtons;
    public GameObject SelectionMarker;
    public GameObject PreviewImage;
    public int SelectedIndex;
    void Start()
    {
        SelectedIndex = GameManager.gameManager.SelectedIcon;
        SelectionMarker.transform.localPosition = ItemButtons[SelectedIndex].transform.localPosition;

        for (int i = 0; i < ItemButtons.Length; i++)
        {
            // Each owned index hides that button's "wjs" child and makes it clickable, so
            // OwnedRoleIndices needs at least as many entries as ItemButtons.
            ItemButtons[GameManager.gameManager.OwnedRoleIndices[i]].transform.Find("wjs").gameObject.SetActive(false);
            ItemButtons[GameManager.gameManager.OwnedRoleIndices[i]].gameObject.GetComponent<Button>().interactable = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        PreviewImage.GetComponent<Image>().sprite = ItemButtons[SelectedIndex].GetComponent<Image>().sprite;
    }

    public void OpenPanel()
    {
        DetailPanel.SetActive(true);
    }

    public void ClosePanel()
    {
        DetailPanel.SetActive(false);
    }

    public void SelectItem()
    {
        GameObject currentSelected = EventSystem.current.currentSelectedGameObject;
        SelectionMarker.transform.localPosition = currentSelected.transform.localPosition;
        for (int i = 0; i < ItemButtons.Length; i++)
        {
            // Matching is by reference, so selecting an object outside ItemButtons moves the
            // marker but saves nothing.
            if (currentSelected == ItemButtons[i])
            {
                SelectedIndex = i;
                GameManager.gameManager.SelectedIcon = SelectedIndex;
                GameManager.gameManager.SaveGame();
            }
        }
    }
}
