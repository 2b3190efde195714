using UnityEngine;

public class destroyMe : MonoBehaviour
{
    public float deathtimer = 10;
    private float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Counts scaled game time, so pausing with timeScale also holds off the destroy; the
        // default is 10 seconds.
        if(timer>= deathtimer)
        {
            Destroy(gameObject);
        }
    }
}
