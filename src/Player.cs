/*
 * Replaces any placeholder "rw" child with an instance of the character that GameManager marks as
 * selected, placed with the same offsets ChaseAgent uses, and hands its hand bones to SwipeInput.
 * On each frame the joystick is hidden once GameEnded is set and shown otherwise.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public GameObject JoystickObject;
    // Start is called before the first frame update
    void Start()
    {

        foreach (Transform item in gameObject.transform)
        {
            if (item.name == "rw")
            {
                Debug.Log("aaaaa");
                Destroy(item.gameObject);
            }
        }
        // SelectedRole indexes Characters directly, so it has to lie in 0..Length-1.
        GameObject rw = Instantiate(GameManager.gameManager.Characters[GameManager.gameManager.SelectedRole], gameObject.transform.position, gameObject.transform.rotation);
        rw.transform.parent = gameObject.transform;
        rw.transform.localPosition = new Vector3(0.29f, -1.67f, 0);
        rw.transform.localEulerAngles = new Vector3(0, 0, 0);
        rw.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        // Every level of this bone path has to exist by name, because Find returns null on a miss.
        gameObject.GetComponent<SwipeInput>().LeftHandPosition = rw.transform.Find("Bip001").Find("Bip001 Pelvis").Find("Bip001 Spine").Find("Bip001 Spine1").Find("Bip001 Neck").Find("Bip001 L Clavicle").Find("Bip001 L UpperArm").Find("Bip001 L Forearm").Find("Bip001 L Hand").gameObject;
        gameObject.GetComponent<SwipeInput>().RightHandPosition = rw.transform.Find("Bip001").Find("Bip001 Pelvis").Find("Bip001 Spine").Find("Bip001 Spine1").Find("Bip001 Neck").Find("Bip001 R Clavicle").Find("Bip001 R UpperArm").Find("Bip001 R Forearm").Find("Bip001 R Hand").gameObject;

    }

    void Update()
    {
        if (GameManager.gameManager.GameEnded)
        {
            JoystickObject.SetActive(false);
        }
        else
        {
            JoystickObject.SetActive(true);
        }
    }
}
