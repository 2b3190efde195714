using UnityEngine;

public class AlphaPingPong : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // y runs from 0 to 200 and back each second, so alpha swings between 1 and 55/255 ≈ 0.22.
        float y = Mathf.PingPong(Time.time * 400, 200);
        gameObject.GetComponent<UnityEngine.UI.Image>().color = new Vector4(1, 1, 1, (255-y)/255);
    }
}
