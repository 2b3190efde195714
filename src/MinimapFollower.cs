using UnityEngine;

public class MinimapFollower : MonoBehaviour
{
    public GameObject Target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows Target on x and z only, with the height fixed at 60.
        gameObject.transform.position = new Vector3(Target.transform.position.x, 60, Target.transform.position.z);
    }
}
