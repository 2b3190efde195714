using UnityEngine;

public class FloatUpward : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rises 7 local units per frame with no stop, so the speed follows the frame rate.
        gameObject.transform.localPosition += new Vector3(0, 7f, 0);
    }
}
