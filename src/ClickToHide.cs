using UnityEngine;

public class ClickToHide : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // True on every frame the button is held, so this hides on its first active frame if the
        // button is already down.
        if (Input.GetMouseButton(0))
        {
            gameObject.SetActive(false);
        }
    }
}
