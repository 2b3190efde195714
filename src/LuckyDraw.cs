using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LuckyDraw : MonoBehaviour
{
    /// <summary>
    /// Number of frames the prize strip scrolls, between 30 and 79, since the int Range excludes
    /// 80.
    /// </summary>
    public int DrawCount;
    // Start is called before the first frame update
    void Start()
    {
        DrawCount = Random.Range(30, 80);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
