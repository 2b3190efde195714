using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
    public GameObject followTarget;//跟随对象在场景中的角色模型
    public Vector3 offset;//UI界面的位置偏移

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Snaps to target plus offset every frame. followTarget must be assigned.
        gameObject.transform.position = followTarget.transform.position + offset;
    }
}
