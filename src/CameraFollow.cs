/*
 * Moves its object toward the target's position plus an offset on every frame unless following is
 * paused, and logs the active scene's build index at start. Each Move call pauses following and
 * shifts the object half a unit along X or Z. ResumeFollow is the only shown way to restart
 * tracking.
 */
using Tianti;
using UnityEngine;
using UnityEngine.SceneManagement;
public class CameraFollow : MonoBehaviour
{
    public Transform target; // 追踪的目标
    public float smoothTime = 0.01f; // 平滑时间
    private Vector3 cameraVelocity = Vector3.zero;
    private Camera mainCamera; // 主摄像机

    public Vector3 offset;//在目标模型的基础上加上图象位置
    public bool isFollowPaused;
    void Awake()
    {
        // 获取主摄像机
        mainCamera = Camera.main;
    }


    void Start()
    {
        AppLogger.onSubStart(SceneManager.GetActiveScene().buildIndex.ToString());
        Debug.Log("开始"+SceneManager.GetActiveScene().buildIndex.ToString());
       
    }

    // Update is called once per frame
    void Update()
    {
        if (!isFollowPaused)
        {
            // cameraVelocity carries speed from one frame to the next. With the default smoothTime
            // of 0.01 seconds, SmoothDamp almost snaps to the goal position.
            transform.position = Vector3.SmoothDamp(transform.position, target.position + offset, ref cameraVelocity, smoothTime);
        }
       
    }
    public void PauseFollow()
    {
        isFollowPaused = true;
    }
    public void ResumeFollow()
    {
        isFollowPaused = false;
    }
    public void MoveForward()
    {
        isFollowPaused = true;
        transform.position += new Vector3(0, 0, 0.5f);
    }
    public void MoveBackward()
    {
        isFollowPaused = true;
        transform.position += new Vector3(0, 0, -0.5f);
    }
    public void MoveLeft()
    {
        isFollowPaused = true;
        transform.position += new Vector3(-0.5f, 0, 0);
    }
    public void MoveRight()
    {
        isFollowPaused = true;
        transform.position += new Vector3(0.5f, 0, 0);
    }
}
