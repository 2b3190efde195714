using UnityEngine;

public class OverheadCamera : MonoBehaviour
{
    public GameObject Player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies only the player's x and z, so the camera height stays at 80 whatever the player's
        // height.
        gameObject.transform.position = new Vector3(Player.transform.position.x, 80, Player.transform.position.z);
    }
}
