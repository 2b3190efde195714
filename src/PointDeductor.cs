/*
 * Subtracts one point from the GameManager score of a "wanjia"-tagged object every
 * DeductionInterval frames while IsInZone is true. For the object named Player, it also toggles
 * PenaltyEffect.
 */
using UnityEngine;

public class PointDeductor : MonoBehaviour
{
    public bool IsInZone;
    public int DeductionTimer;
    public int DeductionInterval = 10;
    public GameObject PenaltyEffect;
    // Start is called before the first frame update
    void Start()
    {
        IsInZone = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.tag == "wanjia")
        {
            // The count is in frames: an interval of 10 at 60 fps removes six points a second.
            // Being outside the zone resets it.
            DeductionTimer++;
            if (DeductionTimer>= DeductionInterval &&IsInZone)
            {
                DeductionTimer = 0;
                if (gameObject.name == "Player" &&PenaltyEffect != null)
                {
                    PenaltyEffect.SetActive(true);
                }
                GameManager.gameManager.AddScore(gameObject,-1);
            }
            if (!IsInZone)
            {
                DeductionTimer = 0;
                if (gameObject.name == "Player" && PenaltyEffect != null)
                {
                    PenaltyEffect.SetActive(false);
                }
            }

        }


    }
}
