using UnityEngine;

public class ShrinkingZone : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Scale approaches (100, 100, 40) by 0.3 of vector length per physics step, then holds
        // there.
        gameObject.transform.localScale = Vector3.MoveTowards(gameObject.transform.localScale, new Vector3(100, 100, 40), 0.3f);
    }
}
