using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Scrolls one prize strip down each frame by DrawCount steps taken from the parent's LuckyDraw,
/// slowing to 10 for the last steps.
/// </summary>
public class PrizeScroll : MonoBehaviour
{
    public float speed = 40;
    public float RemainingSteps;
    // Start is called before the first frame update
    void Start()
    {
        // The parent's LuckyDraw must run Start first, otherwise DrawCount is still 0.
        RemainingSteps=gameObject.transform.parent.gameObject.GetComponent<LuckyDraw>().DrawCount;
    }

    // Update is called once per frame
    void Update()
    {
        if (RemainingSteps < 10)
        {
            speed = 10;
        }

        // Runs DrawCount + 1 frames in total because the check includes zero.
        if (RemainingSteps >= 0)
        {
            RemainingSteps--;
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y-speed, gameObject.transform.localPosition.z);
            // Past the world Y of -454, the item moves up 1363 to wrap around and keep the strip
            // looping.
            if(gameObject.transform.position.y<=-454f)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1363f, gameObject.transform.position.z);

            }
        }
        else
        {
            // After stopping, the item sitting in the local Y window 220–240 is the drawn prize
            // and only gets logged.
            if (gameObject.transform.localPosition.y > 220 && gameObject.transform.localPosition.y < 240)
            {
                Debug.Log(gameObject.name);
            }
        }

    }
}
