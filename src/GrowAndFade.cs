/*
 * Plays a grow-and-fade effect on the model of the selected role. Start hides every model and
 * gives the selected one its start scale and semi-transparent colour. While IsSwitching is set,
 * Update shows that model, grows it and moves its child colours; once the scale reaches a
 * threshold, it hides the model, restores the start state and clears IsSwitching. Role 0 uses
 * scales one hundred times those of the other roles, so each branch has its own start, target,
 * step and threshold. IsSwitching is only cleared here, so it has to be set from outside to start
 * each run.
 */
using UnityEngine;


public class GrowAndFade : MonoBehaviour
{
    public GameObject[] CharacterModels;
    public bool IsSwitching;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < CharacterModels.Length; i++)
        {
            // Only the selected model has its scale and colour reset, and it is deactivated too,
            // so every model starts hidden.
            if (i== GameManager.gameManager.SelectedRole)
            {
                if (i==0)
                {
                    CharacterModels[i].transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                }
                else
                {
                    CharacterModels[i].transform.localScale = new Vector3(0.0025f, 0.0025f, 0.0025f);
                }
                foreach (Transform item in CharacterModels[i].transform)
                {
                    if (item.transform.GetComponent<MeshRenderer>() != null)
                    {
                        // Only direct children with a MeshRenderer are tinted; reading .material
                        // gives each renderer its own material instance.
                        item.transform.GetComponent<MeshRenderer>().material.color = new Vector4(1, 1, 1, 0.7843137f);
                    }
                }
                CharacterModels[i].SetActive(false);
            }
            else
            {
                CharacterModels[i].SetActive(false);
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (IsSwitching)
        {
            CharacterModels[GameManager.gameManager.SelectedRole].SetActive(true);
            if (GameManager.gameManager.SelectedRole == 0)
            {
                // Vector3.MoveTowards limits the length of the move, so on a uniform scale each
                // axis grows by step/√3, about 0.0144 for role 0. Starting from 0.25, it crosses
                // the 0.49 threshold after about 17 frames, and the other roles take the same
                // number at one hundredth the size.
                CharacterModels[GameManager.gameManager.SelectedRole].transform.localScale = Vector3.MoveTowards(CharacterModels[GameManager.gameManager.SelectedRole].transform.localScale, new Vector3(1f,1f,1f), 0.025f);
            }
            else
            {
                CharacterModels[GameManager.gameManager.SelectedRole].transform.localScale = Vector3.MoveTowards(CharacterModels[GameManager.gameManager.SelectedRole].transform.localScale, new Vector3(0.01f, 0.01f, 0.01f), 0.00025f);
            }
            foreach (Transform item in CharacterModels[GameManager.gameManager.SelectedRole].transform)
            {
                if (item.transform.GetComponent<MeshRenderer>() != null)
                {
                    // A step of 3.3 is larger than any distance between RGBA colours in 0..1, so
                    // the colour reaches alpha 100/255 on the first frame.
                    item.transform.GetComponent<MeshRenderer>().material.color = Vector4.MoveTowards(item.transform.GetComponent<MeshRenderer>().material.color, new Vector4(1, 1, 1,100f/255), 3.3f);
                }
            }
            if (GameManager.gameManager.SelectedRole == 0)
            {
                // The thresholds sit just under twice the start scale. On crossing, the model is
                // snapped back to its start scale and colour and hidden, so the next run begins
                // from the same state.
                if (CharacterModels[GameManager.gameManager.SelectedRole].transform.localScale.y >= 0.490)
                {
                    CharacterModels[GameManager.gameManager.SelectedRole].transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                    CharacterModels[GameManager.gameManager.SelectedRole].SetActive(false);
                    foreach (Transform item in CharacterModels[GameManager.gameManager.SelectedRole].transform)
                    {
                        if (item.transform.GetComponent<MeshRenderer>() != null)
                        {
                            item.transform.GetComponent<MeshRenderer>().material.color = new Vector4(1, 1, 1, 0.7843137f);
                        }
                    }
                    IsSwitching = false;
                }
            }
            else
            {
                if (CharacterModels[GameManager.gameManager.SelectedRole].transform.localScale.y >= 0.00490)
                {
                    CharacterModels[GameManager.gameManager.SelectedRole].transform.localScale = new Vector3(0.0025f, 0.0025f, 0.0025f);
                    CharacterModels[GameManager.gameManager.SelectedRole].SetActive(false);
                    foreach (Transform item in CharacterModels[GameManager.gameManager.SelectedRole].transform)
                    {
                        if (item.transform.GetComponent<MeshRenderer>() != null)
                        {
                            item.transform.GetComponent<MeshRenderer>().material.color = new Vector4(1, 1, 1, 0.7843137f);
                        }
                    }
                    IsSwitching = false;
                }
            }
        }
    }
}
