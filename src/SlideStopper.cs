using UnityEngine;

public class SlideStopper : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {

    }
    public void tuodonli()
    {
        Debug.Log(gameObject.GetComponent<Rigidbody>().velocity);
        // Horizontal speed is measured as |x| + |z|: (8, -3, 6) sums to 14 and is stopped, while
        // (10, 0, 6) sums to 16 and keeps moving. Vertical speed is kept, so falling continues.
        if (Mathf.Abs(gameObject.GetComponent<Rigidbody>().velocity.x) + Mathf.Abs(gameObject.GetComponent<Rigidbody>().velocity.z) < 15)
        {
            gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, gameObject.GetComponent<Rigidbody>().velocity.y, 0);
        }
    }
}
